/*
 * Each test builds the brick-breaker scene from the Rig command text (or a lone ArcFlipper), then
 * drives it with triggers, floor exits, key presses, touches and tilt, and checks the ball's tiles
 * script, the GUIText labels, layers, positions and the prefs file. A later Do works on the scene
 * the earlier one left; Restart starts a fresh scene while the prefs file keeps its lines, which
 * the high-score test relies on.
 */
using System.IO;
using UnityEngine;
using Xunit;

// 001_part: the arc flipper and the brick breaker (tiles with its racket, back wall and controls).
public class BrickBreakerTests : SceneTest
{
	static string Bricks()
	{
		string s = "";
		// Sixteen bricks b1 to b16, each a child of wall on layer 9; the wave test counts 32
		// children once a new row of 16 is added.
		for (int i = 1; i <= 16; i++) s += "object b" + i + " wall\nset b" + i + ".layer 9\n";
		return s;
	}

	// The ball at rest, then held still (cz2 0) so each test gives it its own velocity.
	static readonly string Rig = @"object cam
add cam Camera
set cam.tag MainCamera
object gamecontrollerobject
add gamecontrollerobject gamecontrollerrobj
object score
add score GUIText
object lives
add lives GUIText
object floor
set floor.layer 19
object wall
add wall backwall
object brick
set brick.Transform.position -8,2,30
set wall.backwall.brick @brick
" + Bricks() + @"object hitt
add hitt RacketController Touch
object tilt
add tilt TiltControl
set tilt.TiltControl.racket @hitt
object paddle
set paddle.Transform.localScale 2,2,2
object ball
add ball Rigidbody SphereCollider AudioSource tiles
set ball.Rigidbody.useGravity false
set ball.AudioSource.clip new
set ball.tiles.Speed 20
set ball.tiles.Speaker @ball
set ball.tiles.ScoreText @score
set ball.tiles.LivesText @lives
set ball.tiles.racket @hitt
set ball.tiles.BackWallObject @wall
set ball.tiles.tilesparent @wall
set ball.tiles.TiltControlObject @tilt
set ball.tiles.Paddle @paddle
set hitt.RacketController.ball @ball
set hitt.RacketController.cz 20
run 1
set ball.Rigidbody.velocity 1,0,20";

	tiles Ball { get { return Get<tiles>("ball"); } }

	[Fact]
	public void ArcFlip_RisesOnTheArcAndEndsInAZFlip()
	{
		// progress 45 lifts the object from y 1 to 3.5.
		Do("object arc\nadd arc ArcFlipper\nset arc.Transform.position 0,1,0\nset arc.ArcFlipper.progress 45\nrun 1");
		Near(3.5f, Pos("arc").y);
		// A progress past 90 is held at 90, where the object is back at y 1 and turned 180 about
		// z.
		Do("set arc.ArcFlipper.progress 120\nrun 1");
		Assert.Equal(90, Get<ArcFlipper>("arc").progress);
		Near(1, Pos("arc").y);
		Near(180, Obj("arc").transform.eulerAngles.z);
	}

	[Fact]
	public void BrickHit_BouncesPlaysScoresAndSendsTheBrickAway()
	{
		// loose is a layer-9 brick outside the wall, so it is sent away, unlike the wall bricks in
		// the next test, which stay on layer 9.
		Do(Rig + "\nobject loose\nset loose.layer 9\ntrigger ball loose");
		Assert.Equal(new Vector3(1, 0, -20), Get<Rigidbody>("ball").velocity);
		Assert.Equal(1, Get<AudioSource>("ball").timesPlayed);
		Assert.Equal(Get<AudioSource>("ball").clip, Get<AudioSource>("ball").lastPlayed);
		Assert.Equal(new Vector3(100000, 100000, 100000), Pos("loose"));
		Assert.Equal(21, Obj("loose").layer);
		Assert.Equal("Score: 1", Get<GUIText>("score").text);
		Assert.Equal(1, Get<gamecontrollerrobj>("gamecontrollerobject").scoreLast);
	}

	[Fact]
	public void BackWallBricks_SixteenCountedAddTenAndExtraLivesComeAt25And70()
	{
		Do(Rig);
		// Fifteen wall bricks add 1 each; the sixteenth adds 1 plus 10, so 15 + 11 = 26, which
		// passes 25 and gives the fourth life.
		for (int i = 1; i <= 15; i++) Do("trigger ball b" + i);
		Assert.Equal(15, Ball.score);
		Assert.Equal(9, Obj("b15").layer);
		Do("trigger ball b16\nrun 1");
		Assert.Equal(26, Ball.score);
		Assert.Equal(4, Ball.lives);
		// From 68 the next brick gives 69, no life; the one after reaches 70 and gives the fifth.
		Do("set ball.tiles.score 68\ntrigger ball b1\nrun 1");
		Assert.Equal(4, Ball.lives);
		Do("trigger ball b2\nrun 2");
		Assert.Equal(5, Ball.lives);
		// The label shows lives − 1: five lives read "Lives Left: 4", as two read "Lives Left: 1"
		// after the first lost ball below.
		Assert.Equal("Lives Left: 4", Get<GUIText>("lives").text);
	}

	[Fact]
	public void LostBall_TakesALifePausesAndALeftTouchResumes()
	{
		Do(Rig);
		Assert.Equal("Lives 2", Get<GUIText>("lives").text);
		Do("set ball.Transform.position 3,0,-40\nuntrigger ball floor");
		Assert.Equal("Lives Left: 1", Get<GUIText>("lives").text);
		Assert.True(Ball.gamepaused);
		Assert.False(Get<RacketController>("hitt").enabled);
		Assert.False(Get<TiltControl>("tilt").enabled);
		Do("run 2.1s");
		Assert.Equal(Ball.initpos, Pos("ball"));
		Assert.Equal(Vector3.zero, Get<Rigidbody>("ball").velocity);
		// A touch at x 720 does not resume; 719 does, so the left area ends just below 720.
		Do("touch 720 300\nrun 1\nuntouch\nrun 1");
		Assert.True(Ball.AwaitingResume);
		Do("touch 719 300\nrun 1\nuntouch");
		Assert.False(Ball.AwaitingResume);
		Assert.False(Ball.gamepaused);
		Assert.True(Get<RacketController>("hitt").enabled);
		Assert.True(Get<TiltControl>("tilt").enabled);
	}

	[Fact]
	public void LastLife_SaysAllLivesLostAndLoadsTheNextLevelAfterFourSeconds()
	{
		// Three floor exits use up all three starting lives.
		Do(Rig + "\nuntrigger ball floor\nuntrigger ball floor\nuntrigger ball floor");
		Assert.Equal(0, Ball.lives);
		Assert.Equal("You have lost all lives", Get<GUIText>("lives").text);
		// The level load comes between 3.9 s and 4.1 s; the ball is gone then while the game
		// controller stays.
		Do("run 3.9s");
		Assert.False(Printed("level 1"));
		Do("run 0.2s");
		Assert.True(Printed("level 1"));
		Assert.Null(Obj("ball"));
		Assert.NotNull(Obj("gamecontrollerobject"));
	}

	[Fact]
	public void Wave_CountsDownThenAddsARowAndRaisesTheSpeed()
	{
		Do(Rig + "\nkey f\nrun 0.5s");
		Assert.Equal("19", Get<GUIText>("tmrr").text);
		Do("run 19.5s");
		// 20.58 is 20 × 1.029, as 20.2 is 20 × 1.01 with multiplyInit set to 1.01 in the next
		// test.
		Near(20.58f, Ball.Speed);
		Near(20.58f, Get<Rigidbody>("ball").velocity.z);
		Assert.Equal(32, Obj("wall").transform.childCount);
		Assert.Equal(32, Obj("wall").GetComponentsInChildren<Transform>().Length - 1);
		// A second spawnNewTiles leaves the count at 32.
		Do("send wall spawnNewTiles");
		Assert.Equal(32, Obj("wall").transform.childCount);
		Assert.Equal(Ball.Speed, Get<RacketController>("hitt").cz);
		Assert.Equal(Ball.Speed, Get<RacketController>("hitt").cz2);
	}

	[Fact]
	public void WaveRules_FactorFloorSpeedCapAndIdleFreeze()
	{
		Do(Rig + "\nset ball.tiles.multiplyInit 1.01\nrun 20s");
		Near(1.01f, Ball.multiplyInit, 0.00001f);
		Near(20.2f, Ball.Speed);
		Assert.Equal(1, Time.timeScale);
		// A speed of 42 is not raised further; with no key pressed, time still runs at 40.1 s but
		// stands at 0 by 60.1 s, and key f sets it back to 1.
		Do("set ball.tiles.Speed 42\nrun 20.1s");
		Assert.Equal(42, Ball.Speed);
		Assert.Equal(1, Time.timeScale);
		Do("run 20s");
		Assert.Equal(0, Time.timeScale);
		Do("key f\nrun 1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Paddle_ScaleFollowsBallXWithinItsClamp()
	{
		// x 50 gives 2.4; x 200 and x −100 lie past the clamp's ends and give its limits, 2.86 and
		// 1.64.
		Do(Rig + "\nset ball.Transform.position 50,0,0\nrun 1");
		Near(2.4f, Obj("paddle").transform.localScale.x);
		Do("set ball.Transform.position 200,0,0\nrun 1");
		Near(2.86f, Obj("paddle").transform.localScale.x);
		Do("set ball.Transform.position -100,0,0\nrun 1");
		Near(1.64f, Obj("paddle").transform.localScale.x);
	}

	[Fact]
	public void HighScore_RaisedWhenBeatenAndSavedWithTheLastScore()
	{
		// Disabling tiles is what writes the score keys to the prefs file.
		Do(Rig + "\nset ball.tiles.score 30\nset ball.tiles.enabled false");
		Assert.Contains("HighScore=30", File.ReadAllLines(Host.PrefsFile));
		Assert.Contains("beatbestt=1", File.ReadAllLines(Host.PrefsFile));
		Assert.Contains("LastGameScore=30", File.ReadAllLines(Host.PrefsFile));
		// The prefs file survives Restart, so the second game starts with a high score of 30 that
		// its 12 does not beat.
		Restart();
		Do(Rig + "\nset ball.tiles.score 12\nset ball.tiles.enabled false");
		Assert.Equal(30, Ball.highScore);
		Assert.Contains("HighScore=30", File.ReadAllLines(Host.PrefsFile));
		Assert.Contains("beatbestt=0", File.ReadAllLines(Host.PrefsFile));
		Assert.Contains("LastGameScore=12", File.ReadAllLines(Host.PrefsFile));
	}

	[Fact]
	public void Racket_FollowsTiltAndTouchReturnsTheBallAndServesAfterPause()
	{
		Do(Rig + "\ntilt 0.5,0,0\nrun 10\ntilt 0,0,0");
		Near(2, Pos("hitt").x);
		Do("touch 750 100\nrun 1\nuntouch");
		Near(5, Pos("hitt").x);
		// The racket's trigger sends a ball moving at −20 back at +20.
		Do("set ball.Rigidbody.velocity 0,0,-20\ntrigger hitt ball");
		Assert.Equal(20, Get<Rigidbody>("ball").velocity.z);
		// After the ball is lost, tilt no longer moves the racket and the ball waits at rest; the
		// left touch at x 100 serves it at 20 again.
		Do("set hitt.RacketController.cz2 20\nuntrigger ball floor\ntilt 0.5,0,0\nrun 2.1s");
		Near(5, Pos("hitt").x);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("ball").velocity);
		Do("touch 100 100\nrun 2");
		Assert.Equal(20, Get<Rigidbody>("ball").velocity.z);
	}
}
