/*
 * Each test builds the race scene from Rig with one countdown script on CountD, runs it for set
 * times and checks the shown text, the camera flags and the five AI cars' wheel forces. All five
 * AI scripts sit on the one object ai, each with its own wheelForce (10 to 50), so in Forces 0
 * shows a car held, a value under its own a handicap, and the full value a release. Clicks on the
 * bottom row at y 560 pause, restart or quit, seen through Time.timeScale and the printed level
 * loads.
 */
using UnityEngine;
using Xunit;

// 002_part: the race countdowns (starrt7wt, starrt20, starrt, starrt3d) that hold the cars, count
// down and release them with a short handicap.
public class CountdownTests : SceneTest
{
	// The AI scripts are turned off: the countdown only reads and writes their forces and flags.
	static string Rig(string type)
	{
		// Every TYPE in the text is replaced by the script name, so the same lines set fields on
		// whichever countdown is added.
		return @"object position
add position GUIText
object ai
add ai car2_scr donSc sport2 car45Sc sports_car
set ai.car2_scr.enabled false
set ai.donSc.enabled false
set ai.sport2.enabled false
set ai.car45Sc.enabled false
set ai.sports_car.enabled false
set ai.car2_scr.wheelForce 10
set ai.donSc.wheelForce 20
set ai.sport2.wheelForce 30
set ai.car45Sc.wheelForce 40
set ai.sports_car.wheelForce 50
object catamount
add catamount Rigidbody Car CarStatsP
set catamount.CarStatsP.enabled false
object cam
add cam CarCamera20junn
set cam.CarCamera20junn.target @catamount
object countDcam
object img2
add img2 GUITexture
object img3
add img3 GUITexture
object CountD
add CountD GUIText TextMesh " + type + @"
set CountD.TYPE.cr2 @ai
set CountD.TYPE.don @ai
set CountD.TYPE.sp2 @ai
set CountD.TYPE.c45 @ai
set CountD.TYPE.sport @ai
set CountD.TYPE.xx2 @catamount
".Replace("TYPE", type);
	}

	/// <summary>
	/// Used only with starrt7wt and starrt20, which wait on countDcam; the caller replaces its
	/// TYPE.
	/// </summary>
	static readonly string Waiting = "set CountD.TYPE.countDcam @countDcam\nset CountD.TYPE.carcamscrpt @cam\n";

	float[] Forces()
	{
		// Order car2_scr, donSc, sport2, car45Sc, sports_car, matching the forces 10 to 50 set in
		// Rig.
		return new[] { Get<car2_scr>("ai").wheelForce, Get<donSc>("ai").wheelForce, Get<sport2>("ai").wheelForce, Get<car45Sc>("ai").wheelForce, Get<sports_car>("ai").wheelForce };
	}

	[Fact]
	public void Countdown_HoldsTheCarsCountsThreeTwoOneGoAndReleasesThem()
	{
		// While countDcam exists the count does not start: forces are held at 0 and the text stays
		// empty.
		Do(Rig("starrt7wt") + Waiting.Replace("TYPE", "starrt7wt") + "set CountD.starrt7wt.c1 @catamount\nrun 1s");
		Assert.Equal(new float[] { 0, 0, 0, 0, 0 }, Forces());
		Assert.Equal("", Get<GUIText>("CountD").text);
		Do("destroy countDcam\nrun 2");
		Assert.Equal("3", Get<GUIText>("CountD").text);
		Assert.True(Get<CarCamera20junn>("cam").applyscript);
		// From 3 the steps take 2.5 s to 2, 2.3 s to 1 and 1 s to Go, and each sets the camera's
		// next target flag.
		Do("run 2.5s");
		Assert.Equal("2", Get<GUIText>("CountD").text);
		Assert.True(Get<CarCamera20junn>("cam").tar1);
		Do("run 2.3s");
		Assert.Equal("1", Get<GUIText>("CountD").text);
		Assert.True(Get<CarCamera20junn>("cam").tar2);
		Do("run 1s");
		Assert.Equal("Go", Get<GUIText>("CountD").text);
		Assert.True(Get<CarCamera20junn>("cam").tar3);
		Assert.False(Get<Car>("catamount").starrt);
		// Release comes 0.45 s after Go: the cars are marked started and the start time recorded
		// while the forces are still 0 for that step.
		Do("run 0.45s");
		Assert.True(Get<Car>("catamount").starrt);
		Assert.True(Get<donSc>("ai").raceStart && Get<sport2>("ai").raceStart && Get<sports_car>("ai").raceStart);
		Near(Time.timeSinceLevelLoad, Get<starrt7wt>("CountD").raceStrtTime, 0.05f);
		Assert.Equal(Get<starrt7wt>("CountD").raceStrtTime, Get<CarStatsP>("catamount").startTime);
		Assert.Equal(new float[] { 0, 0, 0, 0, 0 }, Forces());
		Do("run 0.1s");
		float[] handicap = Forces();
		float[] full = { 10, 20, 30, 40, 50 };
		// Within 0.1 s each force lies between its full value / 4.75 and its full value; after 1 s
		// more all are full.
		for (int i = 0; i < 5; i++) Assert.InRange(handicap[i], full[i] / 4.75f, full[i]);
		Do("run 1s");
		Assert.Equal(full, Forces());
	}

	[Fact]
	public void Starrt20_WaitsForTheCountdownCameraToGo()
	{
		Do(Rig("starrt20") + Waiting.Replace("TYPE", "starrt20") + "run 10s");
		Assert.Equal(new float[] { 0, 0, 0, 0, 0 }, Forces());
		Assert.False(Get<starrt20>("CountD").boolVar);
		Do("destroy countDcam\nrun 7.9s");
		Assert.True(Get<Car>("catamount").starrt);
		Assert.Equal(new float[] { 10, 20, 30, 40, 50 }, Forces());
		// Clicking x 300 pauses without loading level 3; x 50 loads level 0 and puts timeScale
		// back to 1.
		Do("click 300 560\nrun 1");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Printed("level 3"));
		Do("click 50 560\nrun 1");
		Assert.True(Printed("level 0"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Starrt_GetSetGoWithItsFixedHandicap()
	{
		Do(Rig("starrt") + "run 0.1s");
		Assert.Equal("Get", Get<GUIText>("CountD").text);
		Do("run 2.5s");
		Assert.Equal("Set", Get<GUIText>("CountD").text);
		Do("run 2.3s");
		Assert.Equal("Go", Get<GUIText>("CountD").text);
		// Release comes about 1.03 s after Go; 0.05 s later the handicaps are 1/8, 1/3, 1/3, 1/3
		// and full in Forces order.
		Do("run 1.03s");
		Assert.True(Get<Car>("catamount").starrt);
		Do("run 0.05s");
		Assert.Equal(new float[] { 10f / 8, 20f / 3, 30f / 3, 40f / 3, 50 }, Forces());
		Do("run 1s");
		Assert.Equal(new float[] { 10, 20, 30, 40, 50 }, Forces());
	}

	[Fact]
	public void Starrt3d_CountsOnItsTextMeshAndHidesTheImages()
	{
		// threeDText points back at CountD's own TextMesh; at the start img3 is disabled and img2
		// destroyed.
		Do(Rig("starrt3d") + "set CountD.starrt3d.threeDText @CountD\nset CountD.starrt3d.imagegui2 @img2\nset CountD.starrt3d.imagegui3 @img3\nrun 0.1s");
		Assert.Equal("3", Get<TextMesh>("CountD").text);
		Assert.False(Obj("img3").GetComponent<GUITexture>().enabled);
		Assert.Null(Obj("img2"));
		Do("run 2.5s");
		Assert.Equal("2", Get<TextMesh>("CountD").text);
		Do("run 3.4s");
		Assert.Equal("Go", Get<TextMesh>("CountD").text);
		Do("run 0.6s");
		Assert.Equal(new float[] { 10f / 8, 20f / 5, 30f / 7, 40f / 7, 50 }, Forces());
	}

	[Fact]
	public void CountdownButtons_PauseFromGoRestartAndQuit()
	{
		// One second after countDcam goes, before Go, the x 250 button leaves timeScale at 1;
		// about 6 s in, past Go, the same button pauses and then resumes.
		Do(Rig("starrt7wt") + Waiting.Replace("TYPE", "starrt7wt") + "set CountD.starrt7wt.c1 @catamount\ndestroy countDcam\nrun 1s\nclick 250 560\nrun 1");
		Assert.Equal(1, Time.timeScale);
		Do("run 5s\nclick 250 560\nrun 1");
		Assert.Equal(0, Time.timeScale);
		Do("click 250 560\nrun 1");
		Assert.Equal(1, Time.timeScale);
		// While paused, x 150 loads level 3 and sets timeScale back to 1.
		Do("click 250 560\nrun 1\nclick 150 560\nrun 1");
		Assert.True(Printed("level 3"));
		Assert.Equal(1, Time.timeScale);
		Restart();
		Do(Rig("starrt") + "run 1\nclick 50 560\nrun 1");
		Assert.True(Printed("level 0"));
	}
}
