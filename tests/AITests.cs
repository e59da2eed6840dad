/*
 * Builds each scene as a text of commands (object, add, set, run, trigger, collide) put together
 * by Loop, Body and RubberBand, hands it to Do, then reads the cars' fields, wheel angles and
 * Rigidbody state back through Get, Obj, Pos and Field. Within one test each further Do works on
 * the scene the last one left, so earlier settings (a waypoint, the player's place, a counter)
 * still hold when the next run steps it. Several expected velocities are traced by hand as one
 * push, force / mass × 0.02, then damped by 1 − drag × 0.02 as the stub's Rigidbody.Step does.
 */
using UnityEngine;
using Xunit;

// 002_part: the AI cars. Rubber-band cars on the waP loop, simple waypoint followers on their own
// loops, and the obstacle-avoiding cars on airW.
public class AITests : SceneTest
{
	// w1 (0,0,100) is the start, then w2 (0,0,300), w3 (0,0,500), w4 (200,0,500) and back.
	static string Loop(string type, string next = "next", string flag = "isStart")
	{
		string s = "";
		float[,] at = { { 0, 100 }, { 0, 300 }, { 0, 500 }, { 200, 500 } };
		for (int i = 1; i <= 4; i++)
			s += "object w" + i + "\nadd w" + i + " " + type + "\nset w" + i + ".Transform.position " + at[i - 1, 0] + ",0," + at[i - 1, 1] + "\n";
		// Each point's link field (next by default, next3 for waP3) names the following point; i %
		// 4 + 1 wraps, so w4 (i = 4) points back to w1 and the four form a closed loop.
		for (int i = 1; i <= 4; i++) s += "set w" + i + "." + type + "." + next + " @w" + (i % 4 + 1) + "\n";
		// Only w1 gets the flag set (isStart by default); the other three keep their default.
		return s + "set w1." + type + "." + flag + " true\n";
	}

	/// <summary>
	/// The player car, a gravity-free Rigidbody 20 units behind the origin; the boost and lead
	/// checks below move it and give it speed.
	/// </summary>
	const string Player = "object catamount\nadd catamount Rigidbody\nset catamount.Rigidbody.useGravity false\nset catamount.Transform.position 0,0,-20\n";
	/// <summary>
	/// The two milestones at z 50 and z 150 name each other as nextMileStone, so they alternate
	/// without end.
	/// </summary>
	const string Miles = "object mileA\nadd mileA milestoneScript\nset mileA.Transform.position 0,0,50\nobject mileB\nadd mileB milestoneScript\nset mileB.Transform.position 0,0,150\n" +
		"set mileA.milestoneScript.nextMileStone @mileB\nset mileB.milestoneScript.nextMileStone @mileA\n";

	// A car "car" with four wheels (each with its named part) and a Rigidbody without gravity.
	static string Body(string[] wheels, string[] parts)
	{
		string s = "object car\nadd car Rigidbody\nset car.Rigidbody.useGravity false\n";
		// Wheel offsets (x, z) in the car's space, in the order callers pass names: front left,
		// front right, rear left, rear right.
		int[,] off = { { -1, 1 }, { 1, 1 }, { -1, -1 }, { 1, -1 } };
		for (int i = 0; i < 4; i++)
		{
			// The third word of an object command names the parent, so each wheel is a child of
			// car and each part a child of its wheel; parts is null for the bare-wheeled simple
			// and obstacle cars.
			s += "object " + wheels[i] + " car\nset " + wheels[i] + ".Transform.localPosition " + off[i, 0] + ",0," + off[i, 1] + "\n";
			if (parts != null) s += "object " + parts[i] + " " + wheels[i] + "\n";
		}
		return s;
	}

	static string RubberBand(string script, string[] wheels, string[] parts, bool wired)
	{
		string s = Loop("waP") + Player + Miles + Body(wheels, parts) + "add car " + script + "\n";
		// Only when wired are the four wheel fields set, from the names in the order front left,
		// front right, back left, back right.
		if (wired)
			s += "set car." + script + ".frontLeftWheel @" + wheels[0] + "\nset car." + script + ".frontRightWheel @" + wheels[1] +
				"\nset car." + script + ".backLeftWheel @" + wheels[2] + "\nset car." + script + ".backRightWheel @" + wheels[3] + "\n";
		s += "set car." + script + ".adjustableWfor 0\n";
		// greenCar is the one script here given no milestone; the others start at mileA.
		return script == "greenCar" ? s : s + "set car." + script + ".mile @mileA\n";
	}

	static readonly string[] Car2Wheels = { "wfl", "wfr", "wrl", "wrr" }, Car2Parts = { "dfl", "dfr", "drl", "drr" };
	static readonly string Car2 = RubberBand("car2_scr", Car2Wheels, Car2Parts, false) + "set car.car2_scr.lapWap @w1\nset car.car2_scr.lapwapInit @w1\n";

	car2_scr C2 { get { return Get<car2_scr>("car"); } }

	[Fact]
	public void RubberBand_SteersPushesTakesWaypointsAndCountsThem()
	{
		// w1 at (0, 0, 100) lies ahead and a little left of a car at x 10, so the front-left
		// wheel's local yaw comes out just under 360 (356.9 is −3.1 wrapped).
		Do(Car2 + "set w1.waP.forceMultiplier 0.5\nset car.Transform.position 10,0,0\nrun 1");
		Near(356.9f, Obj("wfl").transform.localEulerAngles.y);
		// The 0.5 is w1's forceMultiplier set above, × 0.02 for one step of force on the unit
		// mass, × (1 − 0.038 × 0.02) for the drag damping in Rigidbody.Step.
		Near(28.78f * 0.5f * 0.02f * (1 - 0.038f * 0.02f), Get<Rigidbody>("car").velocity.z, 0.0005f);
		Assert.Equal(Obj("w1").GetComponent<waP>(), C2.activeWaP);
		// At z 30 the active point has already moved on to w2; past w1 at z 120 the waypoint count
		// awpc reaches 1.
		Do("set car.Transform.position 0,0,30\nrun 1");
		Assert.Equal(Obj("w2").GetComponent<waP>(), C2.activeWaP);
		Do("set car.Transform.position 0,0,120\nrun 1");
		Assert.Equal(1, C2.awpc);
		Assert.Equal(Obj("w2").GetComponent<waP>(), C2.positionWap);
	}

	[Fact]
	public void RubberBand_BoostByDistanceAndDisFacByThePlayersLead()
	{
		// Later lines keep what earlier ones set: awpcS changes while the player stays at z −300
		// until it is moved to −150, and the last case adds a player speed of 40 at z −60.
		Do(Car2 + "set car.car2_scr.awpcS 6\nset catamount.Transform.position 0,0,-300\nrun 1");
		Assert.Equal(1.45f, C2.boost);
		Near(1.3f, C2.disFac);
		Do("set car.car2_scr.awpcS 40\nrun 1");
		Assert.Equal(1.65f, C2.disFac);
		Do("set car.car2_scr.awpcS 0\nrun 1");
		Assert.Equal(0.57f, C2.boost);
		Assert.Equal(1, C2.disFac);
		Do("set catamount.Transform.position 0,0,-150\nrun 1");
		Assert.Equal(0.79f, C2.boost);
		Do("set car.car2_scr.awpcS 3\nrun 1");
		Assert.Equal(1.385f, C2.boost);
		Do("set catamount.Transform.position 0,0,-60\nset catamount.Rigidbody.velocity 0,0,40\nrun 1");
		Assert.Equal(1.3f, C2.boost);
	}

	[Fact]
	public void RubberBand_DragBandsUseUnitysClampOrder()
	{
		// wheelForce 0 keeps the car's own push out of the measure; velocity is set to 101 again
		// before the second run so that run also starts at that speed.
		Do(Car2 + "set car.car2_scr.wheelForce 0\nset car.Rigidbody.velocity 0,0,101\nrun 1\nset car.Rigidbody.velocity 0,0,101\nrun 1");
		Assert.InRange(Get<Rigidbody>("car").drag, 4f, 4.2f);
		Do("set catamount.Rigidbody.velocity 0,0,150\nset car.Rigidbody.velocity 0,0,101\nrun 1\nset car.Rigidbody.velocity 0,0,101\nrun 1");
		Assert.InRange(Get<Rigidbody>("car").drag, 0.055f, 0.065f);
		// With race true the script leaves drag as set, so 0.5 is still there after a step.
		Do("set car.car2_scr.race true\nset car.Rigidbody.drag 0.5\nrun 1");
		Assert.Equal(0.5f, Get<Rigidbody>("car").drag);
	}

	[Fact]
	public void RubberBand_ResetsWhenOnItsRoofStuckOrOutOfItsHeightBand()
	{
		// Flipped (z 180) with no push, the car is still flipped at 0.9 s and reset by 1.1 s,
		// level and 0.45 up.
		Do(Car2 + "set car.car2_scr.wheelForce 0\nset car.Transform.position 100,0,0\nset car.Transform.eulerAngles 0,0,180\nrun 0.9s");
		Near(180, Obj("car").transform.eulerAngles.z);
		Do("run 0.2s");
		Near(0, Obj("car").transform.eulerAngles.z);
		Near(341.57f, Obj("car").transform.eulerAngles.y, 0.01f);
		Near(0.45f, Pos("car").y);
		// After a short roll at speed 5 the car stands still; the stuck reset lands between 2.2 s
		// and 2.3 s of standing.
		Do("set car.Rigidbody.velocity 0,0,5\nrun 1\nset car.Rigidbody.velocity 0,0,0\nrun 2.2s");
		Assert.NotEqual(new Vector3(100, 0.45f, 300), Pos("car"));
		Do("run 0.1s");
		Assert.Equal(new Vector3(100, 0.45f, 300), Pos("car"));
		// Too high (y 400) and too low (y −10) are both reset, to different places: the high case
		// keeps its y, the low case goes to w4's position (200, 0, 500).
		Do("set car.Transform.position 5,400,0\nrun 1");
		Assert.Equal(new Vector3(100, 400, 300), Pos("car"));
		Do("set car.Transform.position 5,-10,0\nrun 1");
		Assert.Equal(new Vector3(200, 0, 500), Pos("car"));
	}

	[Fact]
	public void RubberBand_CountsALapPastTheMilestone()
	{
		// w1 sits at z 100: moving from 99 to 101 crosses it and counts a lap; a further step to
		// 102 stays past it and counts nothing more.
		Do(Car2 + "set car.car2_scr.wheelForce 0\nset car.Transform.position 0,0,99\nrun 1");
		Assert.Equal(0, C2.lapss);
		Do("set car.Transform.position 0,0,101\nrun 1");
		Assert.Equal(1, C2.lapss);
		Do("set car.Transform.position 0,0,102\nrun 1");
		Assert.Equal(1, C2.lapss);
	}

	// The other rubber-band cars: the push on their first physics step after Update has run,
	// (wheelForce - checkSped) x multiplier x boost x disFac, less their drag.
	[Theory]
	[InlineData("car45Sc", "fll,frr,rll,rrr", 0.048f, false)]
	[InlineData("donSc", "fl1,fr1,rl1,rr1", 0.038f, false)]
	[InlineData("sport2", "fls21,frs21,rls21,rrs21", 0.03f, false)]
	[InlineData("sports_car", "DiscBrakeFLAs,DiscBrakeFRAs,DiscBrakeRLAs,DiscBrakeRRAs", 0.0385f, true)]
	[InlineData("greenCar", "wfl2,wfr2,wrl2,wrr2", 0.04f, false)]
	public void RubberBandCars_PushTowardTheirWaypoint(string script, string parts, float drag, bool needsContact)
	{
		string[] wheels = script == "sports_car" ? new[] { "WheelFLAs", "WheelFRAs", "WheelRLAs", "WheelRrAs" } : new[] { "fl", "fr", "rl", "rr" };
		string s = RubberBand(script, wheels, parts.Split(','), script != "sports_car") + "set car." + script + ".wheelForce 30\nset car.Transform.position 50,0,0\n";
		if (script != "greenCar") s += "set car." + script + ".lapWap @w1\nset car." + script + ".lapwapInit @w1\n";
		if (script == "car45Sc") s += "set car.car45Sc.playerCarObj @catamount\n";
		if (needsContact) s += "object ground\ncollide car ground WheelFLAs\n";
		// The first run lets Update set the car up; velocity is zeroed so the second run measures
		// one push from rest.
		Do(s + "run 1\nset car.Rigidbody.velocity 0,0,0\nrun 1");
		// Worked for car45Sc: 30 × 0.02 = 0.6 on the unit mass, × (1 − 0.048 × 0.02) gives
		// 0.599424.
		Near(30 * 0.02f * (1 - drag * 0.02f), Get<Rigidbody>("car").velocity.z, 0.001f);
		// The car is at x 50 and w1 at x 0, so turning toward it gives a negative yaw, read here
		// as above 180.
		Assert.True(Obj(wheels[0]).transform.eulerAngles.y > 180, "the front wheel turns left toward w1");
		// With no push and activeWaP forced to w3, the flip reset puts the car on w3 (0, 0, 500)
		// at y 0.45, facing w4 at (200, 0, 500), that is +x, yaw 90.
		Do("set car." + script + ".wheelForce 0\nset car." + script + ".activeWaP @w3\nset car.Transform.eulerAngles 0,0,180\nrun 2.1s");
		Assert.Equal(new Vector3(0, 0.45f, 500), Pos("car"));
		Near(90, Obj("car").transform.eulerAngles.y);
	}

	[Fact]
	public void GreenCar_DisFacGrowsWithThePlayersLeadAndItKeepsLevel()
	{
		string s = RubberBand("greenCar", new[] { "fl", "fr", "rl", "rr" }, new[] { "wfl2", "wfr2", "wrl2", "wrr2" }, true);
		Do(s + "object stats\nadd stats carStatsG\nobject positD\nadd positD GUIText\nobject mileLast\nset car.greenCar.lapW @stats\nset car.greenCar.awpcS 2\nrun 1");
		Near(1.1f, Get<greenCar>("car").disFac);
		Do("set car.greenCar.awpcS 20\nrun 1");
		Assert.Equal(1.2f, Get<greenCar>("car").disFac);
		// Dropped 1 unit with a tilt of 20 about x and 10 about z, after a step the roll is gone
		// and the pitch is nearly level.
		Do("set car.Transform.position 0,1,0\nset car.Transform.eulerAngles 20,0,10\nrun 1");
		Near(0, Obj("car").transform.eulerAngles.z);
		Near(0.19f, Obj("car").transform.eulerAngles.x, 0.01f);
	}

	// The simple cars push only after a wheel contact, at wheelForce x the waypoint's multiplier.
	[Fact]
	public void SimpleAI_SteersClampedPushesOnlyOnWheelContactAndTakesItsWaypoint()
	{
		// At z 200 the car is past w1 (z 100), which lies behind it; the steer is clamped, so the
		// wheel's local yaw stops at 60.
		Do(Loop("waP") + Body(new[] { "WheelFLAf", "WheelFRAf", "WheelRLAf", "WheelRrAf" }, null) +
			"add car AICarF\nset car.Rigidbody.mass 1000\nset w1.waP.forceMultiplier 0.5\nset car.Transform.position 0,0,200\nobject ground\nrun 2");
		Assert.Equal(60, Obj("WheelFLAf").transform.localEulerAngles.y, 3);
		// No wheel contact yet, so two runs leave the car still.
		Assert.Equal(Vector3.zero, Get<Rigidbody>("car").velocity);
		Do("collide car ground WheelRrAf\nrun 2\nuncollide car ground");
		// The 1000 is the mass set above: force × 0.02 / 1000, then × (1 − 0.04 × 0.02) for drag.
		Near(3006 * 0.02f / 1000 * (1 - 0.04f * 0.02f), Get<Rigidbody>("car").velocity.z, 0.0001f);
		Do("trigger car w1\nrun 1");
		Assert.Equal(Obj("w2").GetComponent<waP>(), Field(Get<AICarF>("car"), "activeWaP"));
		// Repeating w1's trigger does not move the car on to w3.
		Do("trigger car w1\nrun 1");
		Assert.Equal(Obj("w2").GetComponent<waP>(), Field(Get<AICarF>("car"), "activeWaP"));
		Do("set car.Transform.position 100,0,300\nset car.Rigidbody.velocity 0,0,20\ncollide car ground WheelFLAf\nrun 2");
		Assert.Equal(2, Get<Rigidbody>("car").drag);
	}

	[Theory]
	[InlineData("AICarM", "waP", "next", "WheelFLAm,WheelFRAm,WheelRLAm,WheelRrAm")]
	[InlineData("moster14_3", "waP", "next", "WheelFLAm,WheelFRAm,WheelRLAm,WheelRrAm")]
	[InlineData("AICar2", "waP2", "next", "WheelFLA2,WheelFRA2,WheelRLA2,WheelRrA22")]
	[InlineData("AICarFoppo", "waPopp", "next", "WheelFLAfop,WheelFRAfop,WheelRLAfop,WheelRrAfop")]
	[InlineData("car3_scr", "waP3", "next3", "wfl3,wfr3,wrl3,wrr3")]
	public void SimpleAICars_FollowTheirOwnLoops(string script, string waypoint, string next, string wheels)
	{
		string[] w = wheels.Split(',');
		// car3_scr alone gets the four dfl3-style parts under its wheels and the player object.
		string parts = script == "car3_scr" ? "object dfl3 wfl3\nobject dfr3 wfr3\nobject drl3 wrl3\nobject drr3 wrr3\n" + Player : "";
		// From x 50, w1 (0, 0, 100) is ahead and to the left; from (−50, 0, 200) after w1's
		// trigger, w2 (0, 0, 300) is ahead and to the right, hence a wrapped left yaw above 300
		// and then a right yaw under 60.
		Do(Loop(waypoint, next) + Body(w, null) + parts + "add car " + script + "\nset car.Transform.position 50,0,0\nobject ground\nrun 1");
		Assert.True(Obj(w[0]).transform.localEulerAngles.y > 300, "steers left toward w1");
		Assert.Equal(Vector3.zero, Get<Rigidbody>("car").velocity);
		Do("collide car ground " + w[1] + "\nrun 2");
		Assert.True(Get<Rigidbody>("car").velocity.z > 0);
		Do("uncollide car ground\ntrigger car w1\nset car.Transform.position -50,0,200\nrun 1");
		Assert.True(Obj(w[0]).transform.localEulerAngles.y < 60, "steers right toward w2");
	}

	[Fact]
	public void Car3_BoostByThePlayersDistanceAndResetWhenFlipped()
	{
		Do(Loop("waP3", "next3") + Body(new[] { "wfl3", "wfr3", "wrl3", "wrr3" }, new[] { "dfl3", "dfr3", "drl3", "drr3" }) + Player +
			"add car car3_scr\nset catamount.Transform.position 0,0,200\nrun 1");
		Assert.Equal(1.35f, Field(Get<car3_scr>("car"), "boost3"));
		Do("set catamount.Transform.position 0,0,300\nrun 1");
		Assert.Equal(1.6f, Field(Get<car3_scr>("car"), "boost3"));
		Do("set catamount.Transform.position 0,0,80\nset catamount.Rigidbody.velocity 0,0,20\nrun 1");
		Assert.Equal(1.45f, Field(Get<car3_scr>("car"), "boost3"));
		// Turned onto its side (z 90), the car is reset within 2.1 s onto its start point w1 (0,
		// 0, 100) at y 0.45.
		Do("set car.Transform.eulerAngles 0,0,90\nrun 2.1s");
		Assert.Equal(new Vector3(0, 0.45f, 100), Pos("car"));
		Near(0, Obj("car").transform.eulerAngles.z);
		Do("object ground\ncollide car ground wfl3\nrun 2");
		// The expected push is 22 × 1.35 × 0.02 on the unit mass, then × (1 − 0.04 × 0.02) for
		// drag.
		Near(22 * 1.35f * 0.02f * (1 - 0.04f * 0.02f), Get<Rigidbody>("car").velocity.z);
	}

	const string Obstacle = "object 0cwall1\nobject carAI2\nadd carAI2 MeshRenderer\n";

	[Theory]
	[InlineData("AIR")]
	[InlineData("AIRnew")]
	public void ObstacleAI_BrakesAndSteersForSomethingAheadElseDrivesOn(string script)
	{
		Do(Loop("airW") + Obstacle + Body(new[] { "WheelFLAr", "WheelFRA2r", "WheelRLA2r", "WheelRrA22r" }, null) +
			"set car.Rigidbody.mass 1000\nadd car " + script + "\nrun 1");
		// With nothing ahead, one step gives 6230 × 0.02 / 1000 on the 1000 mass.
		Near(6230 * 0.02f / 1000, Get<Rigidbody>("car").velocity.z, 0.001f);
		Assert.False((bool)Field(Get<MonoBehaviour>("car").GetComponent(script), "collide"));
		// The block's bounds in the stub are axis-aligned, x −5 to 5, y −1 to 1, z 19 to 21, right
		// across the car's path.
		Do("object block\nadd block BoxCollider\nset block.Transform.position 0,0,20\nset block.Transform.localScale 10,2,2\nset car.Rigidbody.velocity 0,0,5\nrun 2");
		Assert.True((bool)Field(Get<MonoBehaviour>("car").GetComponent(script), "collide"));
		float before = Get<Rigidbody>("car").velocity.z;
		Do("run 1");
		// far is the speed lost in one run with the block 20 ahead; moved to z 5, the block must
		// make the loss bigger.
		float far = before - Get<Rigidbody>("car").velocity.z;
		Assert.True(far > 0);
		Assert.True(Obj("WheelFLAr").transform.localEulerAngles.y > 0);
		Do("set block.Transform.position 0,0,5\nrun 1");
		before = Get<Rigidbody>("car").velocity.z;
		Do("run 1");
		Assert.True(before - Get<Rigidbody>("car").velocity.z > far, "brakes harder when the block is nearer");
		Do("destroy block\nrun 1");
		Assert.False((bool)Field(Get<MonoBehaviour>("car").GetComponent(script), "collide"));
	}

	[Fact]
	public void ObstacleAIRnew_TurnsLeftForANearerLeftHitAndRollsOnPastAOneSidedHit()
	{
		// The block's bounds run x −3.5 to −0.5 and z 8.5 to 11.5, so only the left of the car's
		// path is blocked.
		Do(Loop("airW") + Obstacle + Body(new[] { "WheelFLAr", "WheelFRA2r", "WheelRLA2r", "WheelRrA22r" }, null) +
			"set car.Rigidbody.mass 1000\nadd car AIRnew\nobject block\nadd block BoxCollider\nset block.Transform.position -2,0,10\n" +
			"set block.Transform.localScale 3,2,3\nset car.Rigidbody.velocity 0,0,5\nrun 3");
		Assert.Equal(-1, Field(Get<AIRnew>("car"), "direction2Turn"));
		Assert.True(Get<Rigidbody>("car").velocity.z > 5, "rolls on");
		Do("run 5");
		// Later the front-left wheel's yaw sits between 300 and 359.8, a left turn read as a
		// wrapped negative angle.
		Assert.InRange(Obj("WheelFLAr").transform.localEulerAngles.y, 300, 359.8f);
	}
}
