/*
 * Checks race scripts in scripted scenes: AI lap counters and stored finish times, the green car's
 * lap display, ordered waypoint counting, the player's race to its result, slow motion, the
 * player's car and camera, the race position count and the direction arrow. Round, Records, Player
 * and Position build shared starting scenes. Laps drives the player past the two milestones by
 * turning it in place. Results are read back as fields, some by name through Field, GUIText text,
 * positions, timeScale and printed output, and one test runs the full example race scene with
 * ScenePlayer.
 */
using System.IO;
using UnityEngine;
using Xunit;

// 002_part: the race. Lap and time keeping, the player's race to the result, the race position and
// the direction arrow.
public class RaceTests : SceneTest
{
	// Four waypoints round the origin, N (start), E, S, W. A car at the origin passes one each time
	// it turns a quarter to the right: facing 135, 225, 315, then 45 degrees.
	const string Round = @"object wN
add wN waP
set wN.Transform.position 0,0,10
object wE
add wE waP
set wE.Transform.position 10,0,0
object wS
add wS waP
set wS.Transform.position 0,0,-10
object wW
add wW waP
set wW.Transform.position -10,0,0
set wN.waP.next @wE
set wE.waP.next @wS
set wS.waP.next @wW
set wW.waP.next @wN
set wN.waP.isStart true
";
	static readonly int[] Quarter = { 135, 225, 315, 45 };

	/// <summary>
	/// The record holder is persistj on dontdestroy. The countdown script is disabled and given a
	/// raceStrtTime of 2, and stored times are expected to equal the level time minus 2, rounded.
	/// </summary>
	const string Records = "object dontdestroy\nadd dontdestroy persistj\nobject CountD\nadd CountD starrt7wt\nset CountD.starrt7wt.enabled false\nset CountD.starrt7wt.raceStrtTime 2\n";

	[Theory]
	[InlineData("CarStats", "car2_scr", "x", "race", "car1Time", 0.09f, 2f, 5f)]
	[InlineData("Carstats45", "car45Sc", "xs", "raceS", "car2Time", 0.05f, 12f, 0.5f)]
	[InlineData("sport2stats", "sport2", "xs", "raceS", "car3Time", 0.01f, 3f, 0.1f)]
	[InlineData("carStatsS", "sports_car", "xs", "raceS", "car4Time", 0.09f, 8f, 1f)]
	[InlineData("CarStatsD", "donSc", "xs", "raceS", "car5Time", 0.09f, 8f, 1f)]
	public void AIStats_AtTheLastLapSlowTheCarAndStoreItsTimeOnce(string stats, string car, string link, string finished, string time, float drag, float force, float later)
	{
		// The car script is disabled, so only its stats script reacts. That script reads lapss,
		// which starts at 2, one below the final lap.
		Do(Round + Records + "object ai\nadd ai Rigidbody " + car + " " + stats + "\nset ai." + car + ".enabled false\nset ai." + stats + "." + link + " @ai\n" +
			"set ai." + car + ".lapss 2\nrun 5s");
		object script = Obj("ai").GetComponent(car);
		// CarStats names its lap counter laps, while the other stats scripts use lap.
		Assert.Equal(2, (int)Field(Obj("ai").GetComponent(stats), stats == "CarStats" ? "laps" : "lap"));
		Assert.False((bool)Field(script, finished));
		// Raising lapss to 3 marks the finish. About 5.02 s have passed, and 5.02 minus 2 rounds
		// to the stored time of 3.
		Do("set ai." + car + ".lapss 3\nrun 1");
		Assert.Equal(drag, Get<Rigidbody>("ai").drag);
		Assert.True((bool)Field(script, finished));
		Assert.Equal(force, (float)Field(script, "wheelForce"));
		Assert.Equal(3f, (float)Field(Get<persistj>("dontdestroy"), time));
		// After 10.1 s more, the stored time must still be 3, so the time is written once.
		// wheelForce must have moved to its later value.
		Do("run 10.1s");
		Assert.Equal(3f, (float)Field(Get<persistj>("dontdestroy"), time));
		Assert.Equal(later, (float)Field(script, "wheelForce"));
	}

	[Fact]
	public void GreenCarStats_ShowsLapsAndRemovesTheCarAfterTheFinish()
	{
		Do(Round + "object positD\nadd positD GUIText\nobject mileLast\nadd mileLast BoxCollider\nobject green\nadd green Rigidbody greenCar carStatsG\n" +
			"set green.greenCar.enabled false\nset green.carStatsG.xs @green\nrun 1");
		// Before any lap is counted, the display shows -1 of 3.
		Assert.Equal("-1/3", Get<GUIText>("positD").text);
		// Three passes of mileLast must not change the display, and the fourth must show 0/3.
		Do("trigger green mileLast\ntrigger green mileLast\ntrigger green mileLast");
		Assert.Equal("-1/3", Get<GUIText>("positD").text);
		Do("trigger green mileLast");
		Assert.Equal("0/3", Get<GUIText>("positD").text);
		// With lap set to 2, four more passes reach 3/3. The finish sets raceS and a wheelForce of
		// 10.
		Do("set green.carStatsG.lap 2\ntrigger green mileLast\ntrigger green mileLast\ntrigger green mileLast\ntrigger green mileLast\nrun 1");
		Assert.Equal("3/3", Get<GUIText>("positD").text);
		Assert.True(Get<greenCar>("green").raceS);
		Assert.Equal(10, Get<greenCar>("green").wheelForce);
		// The green car must still exist at 9.8 s and be gone by 10.1 s.
		Do("run 9.8s");
		Assert.NotNull(Obj("green"));
		Do("run 0.3s");
		Assert.Null(Obj("green"));
	}

	[Fact]
	public void Car3Stats_CountsWaypointsInOrderOnly()
	{
		// Car3 uses its own waypoint script, waP3, whose link field is next3. The Replace renames
		// both in the Round setup.
		Do(Round.Replace("waP", "waP3").Replace(".next @", ".next3 @") + "object c3\nadd c3 Rigidbody CarStats_c3\nrun 1");
		string lap = "trigger c3 wE\ntrigger c3 wS\ntrigger c3 wW\ntrigger c3 wN\n";
		// The extra pass of wS between the two laps is out of order and must add nothing, so two
		// laps are counted, not more.
		Do(lap + "trigger c3 wS\n" + lap);
		Assert.Equal(2, Get<CarStats_c3>("c3").lap);
		Assert.Equal(0, Get<Rigidbody>("c3").drag);
		Do(lap);
		// A third lap is expected to raise the drag to 15.
		Assert.Equal(15, Get<Rigidbody>("c3").drag);
	}

	[Fact]
	public void PlayersRace_TheSceneRunsToTheResultTheTimeAndShowTime()
	{
		var output = new StringWriter();
		ScenePlayer.Run(File.ReadAllLines(RepoFile("example/race.scene")), output);
		string o = output.ToString();
		// Carriage returns are removed first so that the check for a trailing newline does not
		// depend on the platform's line endings.
		Assert.Contains("catamount.Car.velo = 0\n", o.Replace("\r", ""));
		Assert.Contains("CountD.GUIText.text = \"Go\"", o);
		Assert.Contains("catamount.Car.starrt = True", o);
		Assert.Contains("catamount.CarStatsP.publicLap = 3", o);
		Assert.Contains("finalResult.GUIText.text = \"You Won!\"", o);
		Assert.Contains("catamount.Car.chal = False", o);
		Assert.Contains("axzz.GUIText.text = \"Time taken by you 10 Seconds\"", o);
		Assert.Contains("dontdestroy.persistj.carPTime = 10", o);
		Assert.Contains("dontdestroy.GUIText.text = \"Your time 10 Seconds\\nCar 1 0", o);
		Assert.DoesNotContain("error:", o);
	}

	// The player at the origin between two milestones: facing +z passes A (start and end of a
	// lap), facing -z passes B.
	static string Player(string rivalsLaps)
	{
		// The player faces 180 degrees at the start. A is both the starting and the last
		// milestone, so each pass of A ends a lap. Every rival script sits on one object named
		// rivals.
		return Round + Records + @"object position
add position GUIText
object finalResult
add finalResult GUIText
object MainCamera
add MainCamera CarCamera20junn
object A
add A milestoneScript
set A.Transform.position 0,0,10
object B
add B milestoneScript
set B.Transform.position 0,0,-10
set A.milestoneScript.nextMileStone @B
set B.milestoneScript.nextMileStone @A
set A.milestoneScript.isStartingMileStone true
set A.milestoneScript.isLastMileStone true
object xl1
object rivals
add rivals car2_scr car45Sc sport2 sports_car donSc CarStats Carstats45 sport2stats carStatsS CarStatsD
set rivals.car2_scr.enabled false
set rivals.car45Sc.enabled false
set rivals.sport2.enabled false
set rivals.sports_car.enabled false
set rivals.donSc.enabled false
set rivals.CarStats.x @rivals
set rivals.Carstats45.xs @rivals
set rivals.sport2stats.xs @rivals
set rivals.carStatsS.xs @rivals
set rivals.CarStatsD.xs @rivals
set rivals.car2_scr.lapss L
set rivals.car45Sc.lapss L
set rivals.sport2.lapss L
set rivals.sports_car.lapss L
set rivals.donSc.lapss 0
object catamount
add catamount Rigidbody Car CarStatsP
set catamount.Transform.eulerAngles 0,180,0
set catamount.CarStatsP.xx @catamount
set catamount.CarStatsP.compCar2 @rivals
set catamount.CarStatsP.compCar45 @rivals
set catamount.CarStatsP.compCar4 @rivals
set catamount.CarStatsP.compCar3 @rivals
set catamount.CarStatsP.compCar22 @rivals
set catamount.CarStatsP.xl1 @xl1
run 1
".Replace(" L\n", " " + rivalsLaps + "\n");
	}

	void Laps(int laps)
	{
		// Facing 0 for one frame passes A and facing 180 passes B, so each loop makes one lap.
		for (int i = 0; i < laps; i++) Do("set catamount.Transform.eulerAngles 0,0,0\nrun 1\nset catamount.Transform.eulerAngles 0,180,0\nrun 1");
	}

	[Fact]
	public void PlayersRace_LapsAtTheEndMilestoneRaiseTheMarkersAndTheResultIsStored()
	{
		Do(Player("0"));
		Laps(1);
		Assert.Equal(1, Get<CarStatsP>("catamount").lapp);
		// After one lap, xl1 is expected to be raised to y 0.13.
		Near(0.13f, Pos("xl1").y);
		Laps(2);
		Assert.Equal("You Won!", Get<GUIText>("finalResult").text);
		Assert.False(Get<Car>("catamount").chal);
		Do("run 3s");
		// Three seconds after the finish, the shown and stored time is the level time minus the
		// start time of 2, rounded.
		Assert.Equal("Time taken by you " + Mathf.RoundToInt(Time.timeSinceLevelLoad - 2) + " Seconds", Get<GUIText>("axzz").text);
		Assert.Equal(Mathf.RoundToInt(Time.timeSinceLevelLoad - 2), Get<persistj>("dontdestroy").carPTime);
		Do("run 6s");
		Assert.StartsWith("Your time ", Get<GUIText>("dontdestroy").text);
	}

	[Fact]
	public void PlayersRace_LostWhenARivalHasFinished()
	{
		// Four rivals have lapss 4 and donSc has 0, so some rivals have finished but not all. The
		// result is a loss that, after 1.3 s, adds "You are not last though".
		Do(Player("4"));
		Laps(3);
		Assert.Equal("You Lost the race", Get<GUIText>("finalResult").text);
		Assert.Equal(Color.black, RenderSettings.ambientLight);
		Assert.True((bool)Field(Get<CarCamera20junn>("MainCamera"), "over"));
		Do("run 1.3s");
		Assert.Equal("You are not last though", Get<GUIText>("finalResult").text);
	}

	[Fact]
	public void PlayersRace_LastWhenEveryRivalHasFinished()
	{
		// Giving donSc 4 as well means that every rival has finished, so the result must become
		// "You are last."
		Do(Player("4").Replace("set rivals.donSc.lapss 0", "set rivals.donSc.lapss 4"));
		Laps(3);
		Do("run 1.3s");
		Assert.Equal("You are last.", Get<GUIText>("finalResult").text);
	}

	[Fact]
	public void PlayersRace_SlowMotionEndsAfterRtt()
	{
		// rTt is shortened to 0.1. Slow motion must still hold after 9 frames and be over, with
		// timeScale back at 1, after 2 more.
		Do(Player("0") + "set catamount.CarStatsP.rTt 0.1\nset catamount.CarStatsP.timSlow true");
		Time.timeScale = 0.5f;
		Do("run 9");
		Assert.Equal(0.5f, Time.timeScale);
		Do("run 2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<CarStatsP>("catamount").timSlow);
	}

	[Fact]
	public void PlayersCar_DrivesFromTheAxesOnlyAfterGoAndWithinItsTopSpeeds()
	{
		Do("object catamount\nadd catamount Rigidbody Car\nset catamount.Rigidbody.useGravity false\naxis Vertical 1\naxis Horizontal 1\nrun 10");
		// Without starrt, held axes must neither move nor turn the car.
		Assert.Equal(0, Get<Car>("catamount").velo);
		Assert.Equal(0, Obj("catamount").transform.eulerAngles.y);
		Do("set catamount.Car.starrt true\nrun 10");
		Assert.True(Get<Car>("catamount").velo > 0);
		// After starrt, 10 frames with Horizontal at 1 turn the car 12 degrees.
		Near(12, Obj("catamount").transform.eulerAngles.y, 0.01f);
		// With topSpeedS at 1 and a speed of 2, steering keeps velo at 2. Once the steering is
		// released, the speed rises past 2.
		Do("set catamount.Car.topSpeedS 1\nset catamount.Rigidbody.velocity 0,0,2\nrun 1");
		Assert.Equal(2, Get<Car>("catamount").velo, 3);
		Do("axis Horizontal 0\nrun 2");
		Assert.True(Get<Car>("catamount").velo > 2);
		// With chal cleared, the car must stay still even with Vertical held.
		Do("set catamount.Car.chal false\nset catamount.Rigidbody.velocity 0,0,0\nrun 5");
		Assert.Equal(0, Get<Car>("catamount").velo);
	}

	[Fact]
	public void RaceCamera_ComesBehindTheCarByThirdsThenFollowsUntilRaceOver()
	{
		Do("object car\nobject cam\nadd cam CarCamera20junn\nset cam.CarCamera20junn.target @car\nset cam.Transform.position 0,12,-8\nrun 1");
		Assert.Equal(new Vector3(0, 12, -8), Pos("cam"));
		// applyscript alone must not move the camera. Each of tar1 and tar2 lowers it by 3, from
		// 12 to 9 and then to 6.
		Do("set cam.CarCamera20junn.applyscript true\nrun 1");
		Assert.Equal(new Vector3(0, 12, -8), Pos("cam"));
		Do("set cam.CarCamera20junn.tar1 true\nrun 1");
		Assert.Equal(new Vector3(0, 9, -8), Pos("cam"));
		Do("set cam.CarCamera20junn.tar2 true\nrun 1");
		Assert.Equal(new Vector3(0, 6, -8), Pos("cam"));
		// With tar3 set, the camera follows the car at 3 above and 8 behind, so a car at z 50 puts
		// it at 0,3,42, looking along 0,-3,8.
		Do("set cam.CarCamera20junn.tar3 true\nset car.Transform.position 0,0,50\nrun 1");
		Assert.Equal(new Vector3(0, 3, 42), Pos("cam"));
		Assert.Equal(new Vector3(0, -3, 8).normalized, Obj("cam").transform.forward);
		// After raceOver the camera must stay put while the car moves on.
		Do("send cam raceOver\nset car.Transform.position 0,0,90\nrun 1");
		Assert.Equal(new Vector3(0, 3, 42), Pos("cam"));
	}

	/// <summary>
	/// One object carries all five AI car scripts, so every rival field of calculateAwpc points at
	/// it. The player starts facing 45 degrees.
	/// </summary>
	static readonly string Position = Round + @"object ai
add ai car2_scr car45Sc sport2 sports_car donSc
set ai.car2_scr.enabled false
set ai.car45Sc.enabled false
set ai.sport2.enabled false
set ai.sports_car.enabled false
set ai.donSc.enabled false
object catamount
add catamount Rigidbody Car calculateAwpc
set catamount.Rigidbody.useGravity false
set catamount.Transform.eulerAngles 0,45,0
set catamount.calculateAwpc.carr @catamount
set catamount.calculateAwpc.car2 @ai
set catamount.calculateAwpc.car45 @ai
set catamount.calculateAwpc.sports_car @ai
set catamount.calculateAwpc.spor2 @ai
set catamount.calculateAwpc.don @ai
run 1
";

	[Fact]
	public void RacePosition_CountsWaypointsAgainstTheFiveAICars()
	{
		// Facing 135 degrees passes one waypoint, which leaves the player first of six.
		Do(Position.Replace("0,45,0", "0,135,0"));
		Assert.Equal(1, Get<calculateAwpc>("catamount").awpcS);
		Assert.Equal("1/6", Get<GUIText>("showPOS2").text);
		// car2_scr is ahead at 2 waypoints. car45Sc and sport2 tie the player at 1, so their
		// disPosWap values decide the tie. The expected result is third.
		Do("set ai.car2_scr.awpc 2\nset ai.car45Sc.awpc 1\nset ai.car45Sc.disPosWap 3\nset ai.sport2.awpc 1\nset ai.sport2.disPosWap 20\nrun 1");
		Assert.Equal(1, Get<calculateAwpc>("catamount").awpcS);
		Assert.Equal("3/6", Get<GUIText>("showPOS2").text);
		// Once all three are at 1 waypoint, the new disPosWap values of 50 and 15 must put the
		// player back to first.
		Do("set ai.car2_scr.awpc 1\nset ai.car2_scr.disPosWap 50\nset ai.car45Sc.disPosWap 15\nrun 1");
		Assert.Equal("1/6", Get<GUIText>("showPOS2").text);
	}

	[Fact]
	public void RacePosition_AWaypointGivesAtMostThreeCreditsAndNotBackwards()
	{
		// Turning back to 315 degrees passes a waypoint in reverse, which must not count.
		Do(Position + "set catamount.Transform.eulerAngles 0,315,0\nrun 1");
		Assert.Equal(0, Get<calculateAwpc>("catamount").awpcS);
		// Sixteen quarter turns pass each of the four waypoints four times, yet only 12 are
		// credited: three per waypoint.
		for (int i = 0; i < 16; i++) Do("set catamount.Transform.eulerAngles 0," + Quarter[i % 4] + ",0\nrun 1");
		Assert.Equal(12, Get<calculateAwpc>("catamount").awpcS);
	}

	[Fact]
	public void RacePosition_PushesDownWhenPitched()
	{
		// A pitch of 20 degrees is expected to push the car down faster than 0.9. A pitch of 5
		// degrees must add no downward speed.
		Do(Position + "set catamount.Rigidbody.velocity 0,0,5\nrun 1\nset catamount.Transform.eulerAngles 20,45,0\nset catamount.Rigidbody.velocity 0,0,5\nrun 1\nrun 1");
		Assert.True(Get<Rigidbody>("catamount").velocity.y < -0.9f);
		Do("set catamount.Transform.eulerAngles 5,45,0\nrun 1\nset catamount.Rigidbody.velocity 0,0,5\nrun 1");
		Assert.Equal(0, Get<Rigidbody>("catamount").velocity.y, 3);
	}

	[Theory]
	[InlineData("0,0,10", 10, 270, false)]
	[InlineData("10,0,0", 10, 180, true)]
	[InlineData("10,0,0", 30, 180, false)]
	[InlineData("-10,0,0", 10, 0, true)]
	[InlineData("0,0,-10", 30, 90, true)]
	public void DirectionArrow_SnapsAndHides(string mile, float speed, float angle, bool shown)
	{
		// Each case sets the milestone position and the car's forward speed. The arrow is expected
		// to snap to the given angle and to be shown or hidden by both of these.
		Do("object position\nadd position GUIText\nobject m\nadd m milestoneScript\nset m.Transform.position " + mile +
			"\nobject car\nadd car Rigidbody CarStatsP\nset car.CarStatsP.enabled false\nset car.CarStatsP.activeM @m\nset car.Rigidbody.useGravity false\n" +
			"set car.Rigidbody.velocity 0,0," + speed + "\nobject arrow\nadd arrow MeshRenderer\nobject arr\nadd arr carArr\nset arr.carArr.hostSs @car\nset arr.carArr.rot @arrow\nrun 2");
		Near(angle, Obj("arrow").transform.localEulerAngles.z);
		Assert.Equal(shown, Get<Renderer>("arrow").isVisible);
	}
}
