/*
 * Builds small scenes with the scripted commands passed to Do and checks gauges, weapons, forces,
 * camera helpers, spinners, the plane, the wheel-off lift and the diagnostics by their effects on
 * transforms, rigidbodies, GUI elements, the log and written files. Each test creates objects,
 * wires fields with set, holds keys or axes, advances frames with run, and then reads state back
 * through Get, Obj, Pos and Printed. Many expected values are a script constant times the factor
 * 0.02 that the tests use for one frame, so a changed constant appears as a plain mismatch. Count
 * is the only local helper and measures clone spawns.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// 002_part: speed gauges, weapons and forces, camera helpers, spinners, the plane, the wheel-off
// recovery and the diagnostics.
public class ExtrasTests : SceneTest
{
	/// <summary>
	/// Counts live objects whose name matches exactly, so a spawned copy is counted under its
	/// "(Clone)" name and never under the source's name.
	/// </summary>
	static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in Host.Objects) if (go.name == name) n++;
		return n;
	}

	[Fact]
	public void SpeedGauges_BarHeightAndWidthFollowTheSpeed()
	{
		// The bar starts 10 high. The width object's scale starts at 0.5 and is later expected to
		// be driven from the speed.
		Do("object bar\nadd bar GUITexture\nset bar.GUITexture.pixelInset 0,0,20,10\nobject catamount\nadd catamount Rigidbody speedoMeter\n" +
			"set catamount.Rigidbody.useGravity false\nset catamount.speedoMeter.meter @bar\nobject width\nadd width GUITexture testguitexture\n" +
			"set width.Transform.localScale 0.5,1,1\nset catamount.Rigidbody.velocity 0,0,13\nrun 1");
		Near(30, Get<GUITexture>("bar").pixelInset.height);
		// With a speed of 13, the expected width scale is -0.1 + 13 / 850, about -0.0847.
		Near(-0.1f + 13f / 850, Obj("width").transform.localScale.x);
		// Doubling the speed to 26 while Vertical is held back still leaves the bar at 30, so its
		// height does not grow with speed past this point.
		Do("axis Vertical -1\nset catamount.Rigidbody.velocity 0,0,26\nrun 1");
		Near(30, Get<GUITexture>("bar").pixelInset.height);
		// A scale reset to 1 is expected to come back as exactly 0, not as a value derived from
		// the speed.
		Do("set width.Transform.localScale 1,1,1\nrun 1");
		Assert.Equal(0, Obj("width").transform.localScale.x);
	}

	[Fact]
	public void Fire_CopiesTheBulletEveryOtherFrameAndTriggersAddRounds()
	{
		// Holding f for three frames with total at 1 is expected to leave two copies and drop
		// total to 0.
		Do("object catamount\nobject bulletSource\nset bulletSource.Transform.localScale 1,2,1\nobject gun\nadd gun Rigidbody fireScriptOther\n" +
			"set gun.Rigidbody.useGravity false\nset gun.fireScriptOther.bulletSource @bulletSource\nset gun.fireScriptOther.total 1\nrun 1\nkey f\nrun 3\nrelease f");
		Assert.Equal(2, Count("bulletSource(Clone)"));
		Assert.Equal(0, Get<fireScriptOther>("gun").total);
		GameObject copy = GameObject.Find("bulletSource(Clone)");
		// The source's scale of 1,2,1 is not what the copy ends up with, so the assertion catches
		// a copy that only clones the source's transform.
		Assert.Equal(new Vector3(4.5f, 10, 4.5f), copy.transform.localScale);
		Assert.Equal(2.6f, copy.rigidbody.mass);
		Assert.NotNull(copy.GetComponent<BoxCollider>());
		// A trigger contact with any object is expected to raise total from 0 to 3.
		Do("object crate\ntrigger gun crate");
		Assert.Equal(3, Get<fireScriptOther>("gun").total);
		// The gun is expected to take the catamount's position each frame, so moving the catamount
		// moves the gun to 3,0,4.
		Do("set catamount.Transform.position 3,0,4\nrun 2");
		Assert.Equal(new Vector3(3, 0, 4), Pos("gun"));
	}

	[Fact]
	public void FireBullet_FlashesTheLaserForAShotThenReloads()
	{
		// The laser's field x points at the gun, so the laser's renderer reports the gun's firing
		// state. The gun sits at 0,0,5, which is where the first shell must spawn.
		Do("object shell\nadd shell Rigidbody\nset shell.Rigidbody.useGravity false\nobject gun\nadd gun FireBullet\nset gun.FireBullet.bullet @shell\n" +
			"set gun.FireBullet.total 2\nset gun.Transform.position 0,0,5\nobject laser\nadd laser MeshRenderer laserEffectOnFireF\nset laser.laserEffectOnFireF.x @gun\nrun 1\nkey f\nrun 1");
		Assert.True(Get<Renderer>("laser").enabled);
		Assert.Equal(1, Get<FireBullet>("gun").total);
		Assert.True(Get<FireBullet>("gun").strtticking);
		Assert.Equal(new Vector3(0, 0, 5), Pos("shell(Clone)"));
		// Three more frames are expected to turn the laser off without spawning a second shell.
		// The shell must also be moving forward along z.
		Do("run 3");
		Assert.False(Get<Renderer>("laser").enabled);
		Assert.Equal(1, Count("shell(Clone)"));
		Assert.True(GameObject.Find("shell(Clone)").rigidbody.velocity.z > 0);
		// The loop waits up to 30 single frames for the reload to spend the second round. The
		// bound makes a missing reload fail at the next assertion instead of looping forever.
		for (int i = 0; i < 30 && Get<FireBullet>("gun").total == 1; i++) Do("run 1");
		Assert.Equal(0, Get<FireBullet>("gun").total);
		Assert.True(Get<Renderer>("laser").enabled);
		Assert.Equal(2, Count("shell(Clone)"));
		// With total at 0, a further second is expected to spawn nothing and to leave the laser
		// off.
		Do("run 1s");
		Assert.Equal(2, Count("shell(Clone)"));
		Assert.False(Get<Renderer>("laser").enabled);
	}

	[Fact]
	public void Spread_GSpreadsScaledClones()
	{
		// Holding g for two frames with total at 1 is expected to give two scaled copies and to
		// spend total down to 0.
		Do("object source\nadd source Rigidbody MeshRenderer\nobject thrower\nadd thrower spreadGre\nset thrower.spreadGre.source @source\nset thrower.spreadGre.total 1\nrun 1\nkey g\nrun 2");
		Assert.Equal(2, Count("source(Clone)"));
		Assert.Equal(0, Get<spreadGre>("thrower").total);
		Assert.Equal(new Vector3(40.5f, 50, 40.5f), GameObject.Find("source(Clone)").transform.localScale);
		Assert.Equal(3, GameObject.Find("source(Clone)").rigidbody.mass);
		// Releasing g and then touching any object is expected to add two to total.
		Do("release g\nobject crate\ntrigger thrower crate\nrun 1");
		Assert.Equal(2, Get<spreadGre>("thrower").total);
	}

	/// <summary>
	/// Shared setup for the projectile tests. CarStatsP is disabled so that its own update does not
	/// reset the slow-motion flag and timeScale that a hit sets.
	/// </summary>
	const string Projectile = "object position\nadd position GUIText\nobject catamount\nadd catamount CarStatsP\nset catamount.CarStatsP.enabled false\n" +
		"object boom\nobject shot\nadd shot SphereCollider capSc\nset shot.capSc.explosion @boom\nset shot.capSc.cccc @catamount\n";

	[Fact]
	public void Projectile_HitOnAnAICarExplodesFlingsItAndHalvesTime()
	{
		// The target has a mass of 1000, so a z velocity above 10 shows that a large force is
		// applied, not a small push.
		Do(Projectile + "object ai\nadd ai Rigidbody\nset ai.tag AICar\nset ai.Rigidbody.useGravity false\nset ai.Rigidbody.mass 1000\nset ai.Transform.position 0,0,10\nrun 1\ncollide shot ai\nrun 2");
		Assert.True(Get<Rigidbody>("ai").velocity.z > 10);
		Assert.Equal(new Vector3(0, 0, 10), Pos("boom(Clone)"));
		Assert.True(Get<CarStatsP>("catamount").timSlow);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(Obj("shot"));
		// A hit on an object tagged road, and not on an AI car, is expected to destroy the shot
		// and to spawn a second explosion where the shot was.
		Do("object road\nset road.tag road\nset shot.Transform.position 5,0,0\ncollide shot road\nrun 1");
		Assert.Null(Obj("shot"));
		Assert.Equal(2, Count("boom(Clone)"));
	}

	[Fact]
	public void Forces_ExplosionsImpulseBoostAndDownforce()
	{
		Do("object car2\nadd car2 Rigidbody\nobject car45\nadd car45 Rigidbody\nobject near\nadd near Rigidbody BoxCollider\nset near.tag AICar\nset near.Transform.position 50,0,0\n" +
			"object far\nadd far Rigidbody BoxCollider\nset far.tag AICar\nset far.Transform.position 150,0,0\nset car2.Rigidbody.useGravity false\nset car45.Rigidbody.useGravity false\n" +
			"set near.Rigidbody.useGravity false\nset far.Rigidbody.useGravity false\nobject bomb\nadd bomb BoxCollider exposiveforce\nrun 1\nkey e\nrun 1\nrelease e\nrun 1");
		// Over one frame of e, the expected upward speed is 15000 times 0.02, which is 300.
		Near(15000 * 0.02f, Get<Rigidbody>("car2").velocity.y);
		Near(15000 * 0.02f, Get<Rigidbody>("car45").velocity.y);
		// The car at distance 50 is expected to reach 99000 times 0.5 times 0.02, which is 990
		// within 1. The car at 150 must not move.
		Near(99000 * 0.5f * 0.02f, Get<Rigidbody>("near").velocity.x, 1);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("far").velocity);

		// far is yawed 90 degrees before m fires at it. A z velocity of -10 therefore shows that
		// the push is given in world space, not along far's own forward.
		Do("object m\nadd m explodeAI1\nset m.explodeAI1.target2 @far\nset far.Transform.eulerAngles 0,90,0\nkey m\nrun 1\nrelease m\nrun 1");
		Near(-10, Get<Rigidbody>("far").velocity.z);

		Do("object booster\nadd booster Rigidbody tempboostScript\nset booster.Rigidbody.useGravity false\nkey a\nrun 5\nrelease a\nrun 5");
		// Five frames of a at 20 times 0.02 each give a speed of 2. The five frames after release
		// must keep it there, so no force is applied once the key is up.
		Near(20 * 0.02f * 5, Get<Rigidbody>("booster").velocity.z);

		Do("object heavy\nadd heavy Rigidbody xyz\nset heavy.Rigidbody.useGravity false\nset heavy.Rigidbody.mass 25000\nrun 2");
		// The centre of mass is expected at 0,0,-2.5. The downward speed after two frames is
		// expected to be -0.04, with gravity off.
		Assert.Equal(new Vector3(0, 0, -2.5f), Get<Rigidbody>("heavy").centerOfMass);
		Near(-0.04f, Get<Rigidbody>("heavy").velocity.y);
		Assert.True(Printed("log: aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa (1.0, 1.0, 1.0)"));
	}

	[Fact]
	public void CameraHelpers_LookFollowRaiseSwitchAndLight()
	{
		// Every helper aims at or follows target at 10,0,10. teller is given a new skybox material
		// so that the test can compare it against RenderSettings.
		Do("object target\nset target.Transform.position 10,0,10\nobject side\nadd side CamSidePlane\nset side.CamSidePlane.tar @target\n" +
			"object lamp\nadd lamp lightDirec\nset lamp.lightDirec.target @target\nobject over\nadd over camMark\nset over.camMark.mark @target\n" +
			"object mover\nadd mover cammove\nset mover.Transform.eulerAngles 0,90,0\nobject trick\nadd trick camtricksMainCam\nset trick.camtricksMainCam.targetTran @target\n" +
			"object teller\nadd teller tellPOsToCam\nset teller.tellPOsToCam.camTar @target\nset teller.tellPOsToCam.skyMat new\nobject lighter\nadd lighter AddLight\nrun 3");
		// From the origin to 10,0,10 the yaw is atan2(10, 10), which is 45 degrees. side must turn
		// to face the target without moving.
		Near(45, Obj("side").transform.eulerAngles.y);
		Assert.Equal(Vector3.zero, Pos("side"));
		Near(45, Obj("lamp").transform.eulerAngles.y);
		Assert.Equal(new Vector3(10, 20, 10), Pos("over"));
		// mover is yawed 90 degrees yet is expected to end at 0,0,-3, so its offset is applied
		// along world z.
		Assert.Equal(new Vector3(0, 0, -3), Pos("mover"));
		Assert.Equal(Get<tellPOsToCam>("teller").skyMat, RenderSettings.skybox);
		// AddLight is expected to create an object named The Light with a spot light of range 40
		// and intensity 8, placed at 0,0.75,1.2.
		Assert.Equal(LightType.Spot, Get<Light>("The Light").type);
		Assert.Equal(40, Get<Light>("The Light").range);
		Assert.Equal(8, Get<Light>("The Light").intensity);
		Assert.Equal(new Vector3(0, 0.75f, 1.2f), Pos("The Light"));
		// The host reports an AddComponent call for a class that does not exist as an error line,
		// and the test expects that line.
		Assert.True(Printed("error: AddComponent: the class named lightGameObject does not exist"));
		// A click at 50,45 followed by eleven frames is expected to raise the target to y 0.2.
		Do("click 50 45\nrun 1\nrun 10");
		Near(0.2f, Pos("target").y);
		// Moving the target behind the origin must not change the skybox that teller set.
		Do("set target.Transform.position 0,0,-10\nrun 1");
		Assert.Equal(Get<tellPOsToCam>("teller").skyMat, RenderSettings.skybox);
	}

	[Fact]
	public void Spinners_SpinOrPushAsTheyShould()
	{
		Do("object spin\nadd spin car2_spin\nobject turn\nadd turn rot\nobject cube\nadd cube Rigidbody cubeRotate\nset cube.Rigidbody.useGravity false\n" +
			"set cube.cubeRotate.rot 5\nobject show\nadd show Rigidbody carShowSc\nset show.Rigidbody.useGravity false\nset show.carShowSc.rot 2\n" +
			"object label\nadd label GUIText\nobject block\nadd block cubb\nset block.cubb.go @label\nrun 50");
		// After 50 frames, spin is expected at 10 degrees (0.2 per frame) and turn at 25 degrees
		// (0.5 per frame).
		Near(10, Obj("spin").transform.eulerAngles.y, 0.05f);
		Near(25, Obj("turn").transform.eulerAngles.y);
		Assert.True(Get<Rigidbody>("cube").angularVelocity.y > 0);
		Assert.True(Get<Rigidbody>("show").angularVelocity.z > 0);
		Assert.Equal(" ha ha ha (0.0, 0.0, 0.0)", Get<GUIText>("label").text);
		Assert.False(Get<Rigidbody>("block").useGravity);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("block").velocity);
		Do("key f\nrun 1\nrelease f\nrun 1");
		// One press of f gives the block 2.5 times 0.02 of z speed, which is 0.05. After a second
		// press it is expected to be three times that, 0.15.
		Near(2.5f * 0.02f, Get<Rigidbody>("block").velocity.z);
		Do("key f\nrun 1\nrelease f\nrun 1");
		Near(3 * 2.5f * 0.02f, Get<Rigidbody>("block").velocity.z);
		// show's spin is expected to slow from about 4.6 s on, so its angular speed one second
		// later must be lower.
		Do("run 4.6s");
		float spun = Get<Rigidbody>("show").angularVelocity.z;
		Do("run 1s");
		Assert.True(Get<Rigidbody>("show").angularVelocity.z < spun);
		// A touch at 10,10 for two frames takes the block to 5 units of 0.05.
		Do("touch 10 10\nrun 1\nrun 1");
		Near(5 * 2.5f * 0.02f, Get<Rigidbody>("block").velocity.z);
		// timeScale is halved directly before the next touch. The expected 7 units fix how much
		// that touch adds at half time scale.
		Time.timeScale = 0.5f;
		Do("untouch\nrun 1\ntouch 10 10\nrun 3");
		Near(7 * 2.5f * 0.02f, Get<Rigidbody>("block").velocity.z);
		// The cube is stopped and yawed to 90 degrees. It is then expected to spin back the other
		// way.
		Do("set cube.Rigidbody.angularVelocity 0,0,0\nset cube.Transform.eulerAngles 0,90,0\nrun 2");
		Assert.True(Get<Rigidbody>("cube").angularVelocity.y < 0, "turns back past 70 degrees");
	}

	[Fact]
	public void Plane_ThrottlePitchAndRollWithinLimitsNeverBelowItsStart()
	{
		// rotFac is raised to 300 so that pitch and roll reach their limits within a few hundred
		// frames. Vertical at 1 is the throttle.
		Do("object plane\nadd plane hawaiJ\nset plane.Transform.position 0,5,0\nset plane.hawaiJ.rotFac 300\naxis Vertical 1\nrun 20");
		Assert.True(Pos("plane").z > 0);
		Do("key w\nrun 200");
		// Holding w for 200 frames is expected to settle the pitch at 330, which is -30 degrees in
		// Unity's 0 to 360 Euler range, while the plane climbs.
		Assert.InRange(Obj("plane").transform.eulerAngles.x, 329.9f, 330.1f);
		Assert.True(Pos("plane").y > 5);
		Do("release w\nkey a\nrun 100\nrelease a");
		// a rolls to 30 degrees and d to 330, which is -30. Each limit is checked to within 0.1.
		Near(30, Obj("plane").transform.eulerAngles.z, 0.1f);
		Do("key d\nrun 100\nrelease d");
		Near(330, Obj("plane").transform.eulerAngles.z, 0.1f);
		// Holding q for 300 frames must bring the pitch back into 0 to 30.1 without the plane
		// dropping below its starting height of 5.
		Do("key q\nrun 300");
		Assert.InRange(Obj("plane").transform.eulerAngles.x, 0, 30.1f);
		Assert.True(Pos("plane").y >= 5);
		// Restarts with the plane at height 1 to check that rolling is held back near the start
		// height.
		Restart();
		Do("object plane\nadd plane hawaiJ\nset plane.Transform.position 0,1,0\nset plane.hawaiJ.rotFac 300\nkey a\nrun 20");
		float roll = Obj("plane").transform.eulerAngles.z;
		// Checking the smaller of roll and 360 minus roll handles the wrap at 0. For example, a
		// roll of 359.5 counts as 0.5 degrees.
		Assert.True(Math.Min(roll, 360 - roll) < 1);
	}

	[Fact]
	public void WheelOff_AfterAllFourWheelsTouchAHitOnFewerLiftsTheCar()
	{
		// fl, fr, rl and rr are made children of car. Their names are passed after collide to say
		// which wheels touch.
		Do("object floor\nobject wall\nobject car\nobject fl car\nobject fr car\nobject rl car\nobject rr car\nadd car handleExceptionalCondition\n" +
			"set car.handleExceptionalCondition.floor @floor\nset car.handleExceptionalCondition.fl @fl\nset car.handleExceptionalCondition.fr @fr\n" +
			"set car.handleExceptionalCondition.rl @rl\nset car.handleExceptionalCondition.rr @rr\nrun 1\ncollide car wall fl\nrun 1");
		Assert.Equal(0, Pos("car").y);
		// Touching the floor with all four wheels sets onceOnGround, which enables the lift.
		Do("uncollide car wall\ncollide car floor fl fr rl rr\nrun 1");
		Assert.True(Get<handleExceptionalCondition>("car").onceOnGround);
		Assert.Equal(0, Pos("car").y);
		// A wall hit with all four wheels touching is expected to leave the car on the ground.
		Do("collide car wall fl fr rl rr\nrun 1");
		Assert.Equal(0, Pos("car").y);
		// After grounding, a wall hit with only two wheels is expected to lift the car to y 120.
		Do("uncollide car wall\ncollide car wall fl fr\nrun 1");
		Assert.Equal(120, Pos("car").y);
	}

	[Fact]
	public void Diagnostics_VisibleRenderersScreenshotsTriggerLogAndLoopingSound()
	{
		// Screenshots are written under the current directory. The test therefore switches to a
		// fresh temporary directory and restores the old one and deletes it in finally, even when
		// an assertion fails.
		string dir = Path.Combine(Path.GetTempPath(), "shots-" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		string cwd = Environment.CurrentDirectory;
		Environment.CurrentDirectory = dir;
		try
		{
			Do("object seen\nadd seen MeshRenderer\nobject hidden\nadd hidden MeshRenderer\nset hidden.MeshRenderer.enabled false\nobject counter\nadd counter drawcallss\n" +
				"object shooter\nadd shooter fou\nobject sensor\nadd sensor obsL\nobject visitor\nobject radio\nadd radio sou\nset radio.sou.clp new\nrun 1\nkey c\nrun 1\nrelease c\nrun 2");
			// Only renderers that are enabled are expected in the log. The line for seen ends with
			// the number 7.
			Assert.True(Printed("log:  here calculate seen,7"));
			Assert.DoesNotContain(Lines, l => l.Contains("calculate hidden"));
			// Holding c is expected to write Screensh2 and Screensh4 into the sc folder, but not
			// Screensh3.
			Assert.True(File.Exists(Path.Combine(dir, "sc", "Screensh2.png")));
			Assert.True(File.Exists(Path.Combine(dir, "sc", "Screensh4.png")));
			Assert.False(File.Exists(Path.Combine(dir, "sc", "Screensh3.png")));
			byte[] png = File.ReadAllBytes(Path.Combine(dir, "sc", "Screensh2.png"));
			// The first four bytes of the PNG signature are 137, 80, 78, 71.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
			// In a PNG, bytes 16 to 19 hold the image width as a big-endian integer in the IHDR
			// chunk. The width is expected to equal the screen width of 1000.
			Assert.Equal(1000, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
			Do("trigger sensor visitor\nuntrigger sensor visitor");
			Assert.True(Printed("log: objL OnCollEntvisitor"));
			Assert.True(Printed("log: post OnCollEnt ends"));
			// The sound script is expected to loop its assigned clip and to start it exactly once.
			AudioSource radio = Get<AudioSource>("radio");
			Assert.True(radio.loop);
			Assert.Equal(1, radio.timesPlayed);
			Assert.Equal(Get<sou>("radio").clp, radio.clip);
		}
		finally
		{
			Environment.CurrentDirectory = cwd;
			Directory.Delete(dir, true);
		}
	}
}
