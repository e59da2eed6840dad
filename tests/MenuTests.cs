/*
 * Runs the menu, loading and showroom scripts through scripted scenes and checks their screen
 * text, camera and object positions, and the level-load or quit lines they print. A level command
 * sets a level number and its stream progress, click presses the mouse at screen pixels, and send
 * calls a named message on an object. Controller, Menu and Showroom build shared starting scenes
 * that several tests extend. Results are read back as GUIText and TextMesh text, component fields,
 * positions and printed lines.
 */
using UnityEngine;
using Xunit;

// 002_part's menus: loading screens, menu buttons, terrain and car menus and the showroom camera,
// on a 1000 x 600 screen.
public class MenuTests : SceneTest
{
	[Fact]
	public void LoadingScreens_ShowStreamProgressThenLoadTheirLevel()
	{
		// At half of level 1 streamed, the text must read Loading. . . and the level must not load
		// yet.
		Do("object gc\nadd gc GUIText gamecontroller\nset gc.gamecontroller.guiT @gc\nlevel 1 0.5\nrun 2");
		Assert.Equal("Loading. . .", Get<GUIText>("gc").text);
		Assert.False(Printed("level 1"));
		Do("level 1 1\nrun 1");
		Assert.True(Printed("level 1"));

		Do("object menu\nadd menu GUIText initmenu\nset menu.initmenu.guiTex @menu\nlevel 3 0.437\nrun 1");
		// At 0.437 streamed, (1 - 0.437) times 100 is 56.3, which is shown as 56.
		Assert.Equal("56 % remaining", Get<GUIText>("menu").text);
		Do("level 3 1\nrun 1");
		Assert.True(Printed("level 3"));

		Do("object ls\nadd ls GUIText loadS\nset ls.loadS.guiTex @ls\nlevel 4 0.437\nrun 1");
		// At the same 0.437, loadS shows the completed share: 43.7 is rounded to 44.
		Assert.Equal("44% completed", Get<GUIText>("ls").text);
		// So far only the level 1 and level 3 loads are expected to have printed.
		Assert.Equal(2, Lines.Length);
		Do("level 4 1\nrun 1");
		// When level 4 has finished streaming, loadS is expected to load level 3, not level 4.
		Assert.Equal("level 3", Lines[2]);

		// After a click at 150,70, ddmm is expected to show the raw stream progress of level 9.
		Do("object dd\nadd dd GUIText ddmm\nset dd.ddmm.guitextt @dd\nlevel 9 0.25\nrun 1\nclick 150 70\nrun 1");
		Assert.Equal("0.25", Get<GUIText>("dd").text);
	}

	/// <summary>
	/// Marks level 1 as not streamed at all, so the controller does not load anything on its own
	/// during these tests.
	/// </summary>
	const string Controller = "level 1 0\nobject gc\nadd gc GUIText gamecontroller\nset gc.gamecontroller.guiT @gc\n";

	[Fact]
	public void MenuButton_HoverColoursAndClickSendsItsAction()
	{
		// Fifty frames run before any message is sent. mute has no AudioSource, so hovering it has
		// only the colour to change.
		Do(Controller + "object btn\nadd btn GUIText AudioSource Button\nset btn.Button.action CompletedRace\nobject mute\nadd mute GUIText Button\nrun 50");
		Do("send btn OnMouseEnter\nsend mute OnMouseEnter");
		Assert.Equal(Color.green, Get<GUIText>("btn").material.color);
		Assert.Equal(1, Get<AudioSource>("btn").timesPlayed);
		Assert.Equal(Color.green, Get<GUIText>("mute").material.color);
		Do("send btn OnMouseExit");
		Assert.Equal(Color.white, Get<GUIText>("btn").material.color);
		Do("send btn OnMouseDown");
		// CompletedRace is expected to set finishTime to three quarters of a second before the
		// current level time.
		Near(Time.timeSinceLevelLoad - 0.75f, Get<gamecontroller>("gc").finishTime);
		Do("run 1");
		Assert.True(Printed("level 0"));
	}

	[Theory]
	[InlineData("NewGame", "level 1")]
	[InlineData("Quit", "quit")]
	public void MenuButton_NewGameAndQuit(string action, string heard)
	{
		Do(Controller + "object btn\nadd btn GUIText Button\nset btn.Button.action " + action + "\nrun 1\nsend btn OnMouseDown\nrun 1");
		// Passing the whole output as the failure message shows what was printed when the expected
		// line is missing.
		Assert.True(Printed(heard), Out.ToString());
	}

	[Fact]
	public void DisplayHighscore_WaitsForKeysUpThenAPress()
	{
		// x is already held when the button is clicked. Releasing it must not count as a press;
		// only a later fresh press of y loads level 0.
		Do(Controller + "object btn\nadd btn GUIText Button\nset btn.Button.action DisplayHighscore\nkey x\nrun 1\nsend btn OnMouseDown\nrun 5\nrelease x\nrun 5");
		Assert.False(Printed("level 0"));
		Do("key y\nrun 1");
		Assert.True(Printed("level 0"));
	}

	const string Cars = "object txt\nadd txt TextMesh GUIText\nobject car1\nobject car2\nobject car3\n";

	/// <summary>
	/// Builds a car menu of the given type. One txt object carries both TextMesh and GUIText, and
	/// both guiTex and text2 point at it, so each assertion reads the component it needs. The menu
	/// ends with one frame run.
	/// </summary>
	static string Menu(string type)
	{
		return Cars + "object menu\nadd menu " + type + "\nset menu." + type + ".guiTex @txt\nset menu." + type + ".text2 @txt\n" +
			"set menu." + type + ".car1 @car1\nset menu." + type + ".car2 @car2\nset menu." + type + ".car3 @car3\nrun 1\n";
	}

	[Fact]
	public void TerrainMenu_HillyContessaStreamsThenLoadsLevel4()
	{
		// The terrain menu gets no car fields, so the Replace removes those three set lines.
		Do(Menu("chooseScen").Replace("set menu.chooseScen.car1 @car1\nset menu.chooseScen.car2 @car2\nset menu.chooseScen.car3 @car3\n", "") +
			"level 4 0.374\nclick 750 160\nrun 1");
		// The first click at 750,160 is expected to switch the TextMesh to Difficulty and to clear
		// the GUIText.
		Assert.Equal("Difficulty", Get<TextMesh>("txt").text);
		Assert.Equal("", Get<GUIText>("txt").text);
		Do("click 750 160\nrun 2");
		// The second click starts the load. At 0.374 streamed, (1 - 0.374) times 100 is 62.6,
		// shown as 63.
		Assert.Equal("63 % remaining", Get<GUIText>("txt").text);
		Do("level 4 1\nrun 1");
		Assert.True(Printed("level 4"));
	}

	[Fact]
	public void CarMenu_PrevNextShowAndHideCarsWithinBoundsAndPlayPicksTheLevel()
	{
		Do(Menu("chooseScenCar") + "click 750 160\nrun 1");
		// The shown car sits at 0,-2,17 and hidden cars are moved to 1000,1000,1000.
		Assert.Equal(new Vector3(0, -2, 17), Pos("car1"));
		Do("click 300 430\nrun 1");
		// Prev at car 0 must stay at 0, and three Next clicks must stop at 2. The index is clamped
		// at both ends.
		Assert.Equal(0, Get<chooseScenCar>("menu").carNUm);
		Do("click 600 430\nrun 1\nclick 600 430\nrun 1\nclick 600 430\nrun 1");
		Assert.Equal(2, Get<chooseScenCar>("menu").carNUm);
		Assert.Equal(new Vector3(1000, 1000, 1000), Pos("car1"));
		Assert.Equal(new Vector3(1000, 1000, 1000), Pos("car2"));
		Assert.Equal(new Vector3(0, -2, 17), Pos("car3"));
		// Play on the third car must print no level load.
		Do("click 450 500\nrun 1");
		Assert.DoesNotContain(Lines, l => l.StartsWith("level"));
		Do("click 300 430\nrun 1");
		Assert.Equal(new Vector3(0, -2, 17), Pos("car2"));
		Do("click 450 500\nrun 1");
		Assert.True(Printed("level 5"));
	}

	[Fact]
	public void CarMenu2_CityWithCar1LoadsLevel7()
	{
		Do(Menu("chooseScenCar2") + "click 750 250\nrun 1");
		Assert.Equal("Car", Get<TextMesh>("txt").text);
		Do("click 600 430\nrun 1\nclick 450 500\nrun 1");
		Assert.True(Printed("level 7"));
	}

	[Fact]
	public void CarMenuNew_NamesEachCar()
	{
		// chooseScenCarNew takes its second text field as text22, so the Replace renames it in the
		// shared setup.
		Do(Menu("chooseScenCarNew").Replace("text2", "text22") + "click 650 280\nrun 1");
		Assert.Equal("Smooth and easy to steer", Get<GUIText>("txt").text);
		Do("click 600 460\nrun 1");
		Assert.Equal("Fast and stable, difficult to steer", Get<GUIText>("txt").text);
		Do("click 600 460\nrun 1");
		Assert.Equal("Locked", Get<GUIText>("txt").text);
		Do("click 450 520\nrun 1");
		Assert.DoesNotContain(Lines, l => l.StartsWith("level"));
		// Two Prev clicks return to the first car, whose Play loads level 4.
		Do("click 300 460\nrun 1\nclick 300 460\nrun 1\nclick 450 520\nrun 1");
		Assert.True(Printed("level 4"));
	}

	/// <summary>
	/// Four markers on a square of side 30 around the origin. The final click at 650,70 opens the
	/// showroom before each test uses the Next, Prev and Play buttons.
	/// </summary>
	const string Showroom = @"object txt
add txt GUIText
object m1
object m2
set m2.Transform.position 30,0,0
object m3
set m3.Transform.position 30,0,30
object m4
set m4.Transform.position 0,0,30
object cam
add cam Camera CarSelCam
set cam.tag MainCamera
set cam.CarSelCam.startMarker @m1
set cam.CarSelCam.secMarker @m2
set cam.CarSelCam.ThirdMarker @m3
set cam.CarSelCam.FourthMarker @m4
set cam.CarSelCam.guiTex @txt
run 1
click 650 70
run 1
";

	[Fact]
	public void ShowroomCamera_GlidesToTheNextMarkerAndPlaysThere()
	{
		Do(Showroom + "click 850 550\nrun 1s");
		// Halfway through the glide from m1 to m2 the camera is expected near x 15, to within 0.4.
		// By 2.1 s it must rest exactly on m2 with NEXT cleared.
		Near(15, Pos("cam").x, 0.4f);
		Do("run 1.1s");
		Assert.Equal(new Vector3(30, 0, 0), Pos("cam"));
		Assert.False(Get<CarSelCam>("cam").NEXT);
		Do("click 600 560\nrun 1");
		Assert.True(Printed("level 5"));
	}

	[Fact]
	public void ShowroomCamera_PrevGlidesBackAndPlayIsIdleAtTheThirdMarker()
	{
		// Two Next glides bring the camera to the third marker, where Play must print no level
		// load.
		Do(Showroom + "click 850 550\nrun 2.1s\nclick 850 550\nrun 2.1s");
		Assert.Equal(new Vector3(30, 0, 30), Pos("cam"));
		Do("click 600 560\nrun 2");
		Assert.DoesNotContain(Lines, l => l.StartsWith("level"));
		Do("click 150 550\nrun 2.1s");
		Assert.Equal(new Vector3(30, 0, 0), Pos("cam"));
		// Going back to the second marker and then clicking 350,560 and 650,120 changes what Play
		// loads, which is expected to be level 7 instead of 5.
		Do("click 350 560\nrun 1\nclick 650 120\nrun 1\nclick 600 560\nrun 1");
		Assert.True(Printed("level 7"));
	}
}
