/*
 * Each test builds a scene, either directly with GameScene.Build or through Play.Settled, and
 * advances it with Frames or Host.RunFrame. The game is driven only through the engine's static
 * state: the Screen size, Application.platform, Input's mouse, touches and keys, and
 * Time.timeScale. Results are read from the scene's fields, CustomController's public fields, the
 * audio log and GUI.drawn, and once, through reflection, from the controller's private gameState.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// One test for each thing the game does, through the scene that the example builds and the engine's frames.
public class GameTests
{
	[Theory]
	[InlineData(1024, 768, 21.69896f)]
	[InlineData(768, 1024, 63.09757f)]
	public void StartingAMatchSetsTheTableUp(int width, int height, float cameraY)
	{
		// The screen size is set between Build and Host.Wake, and the camera height asserted right
		// after the wake already depends on it: 21.699 in landscape, 63.098 in portrait.
		GameScene s = GameScene.Build(false);
		Screen.width = width;
		Screen.height = height;
		Host.Wake();
		Assert.Equal(cameraY, s.Camera.transform.position.y, 3);
		Assert.Equal("Score: \n You: 0", s.Controller.Scoreboard_Text.text);
		Assert.StartsWith("      -Menu-\nOption 1", s.Controller.MenuText.text);
		// Vector3 assertions go through Vector3.Equals, which accepts differences under 1e-5.
		Assert.Equal(new Vector3(0.13f, 0.79f, -0.67f), s.UserPaddle.localPosition);
		Assert.Equal(new Vector3(-0.13f, 0.79f, 0.67f), s.ComputerPaddle.localPosition);
		Assert.Equal(new Vector3(-8.8f, 0f, -22f), s.Puck.transform.position);
		Assert.Equal("AirHockey_Playing_Long", s.Lara.animation.playing);
		// Exactly these three sounds, in this order, are logged during the wake.
		Assert.Equal(new[] { "damn-it", "seriously-right", "puck_wobble" }, s.Audio.played);
	}

	[Fact]
	public void DraggingTheMouseLeadsThePaddleWithinTheTableAndReleaseSettlesIt()
	{
		GameScene s = Play.Settled();
		Play.Sweep(s, -10f, 0f, 2.5f);
		Assert.True(s.UserPaddle.localPosition.x > 0.001f);
		Input.mouseHeld = false;
		s.Frames(1);
		// After release, the paddle settles at local (0, 0.7868, -0.485).
		Play.Near(new Vector3(0f, 0.7868f, -0.5f + 0.015f), s.UserPaddle.localPosition);
		// The pointer goes to world x 10, 20, 30 and 40, and the paddle's local x stops at 0.365,
		// which is world 0.365 × 44 ≈ 16.06.
		for (float x = 10f; x <= 40f; x += 10f)
		{
			Play.Mouse(new Vector3(x, 0f, -20f));
			s.Frames(1);
			Assert.True(s.UserPaddle.localPosition.x <= 0.365f);
		}
		Assert.Equal(0.365f, s.UserPaddle.localPosition.x, 4);
	}

	[Fact]
	public void ATouchMovesThePaddleOnAPhoneAndTheExitSignQuits()
	{
		GameScene s = Play.Settled();
		// On Android the touch list, not the mouse, moves the paddle; the touch at world x 8.8
		// gives local x 8.8 / 44 = 0.2.
		Application.platform = RuntimePlatform.Android;
		Vector3 p = GameScene.PixelOf(new Vector3(8.8f, 0f, -20f));
		Input.touches = new Touch[] { new Touch { position = new Vector2(p.x, p.y) } };
		s.Frames(1);
		Play.Near(new Vector3(0.2f, 0.7868f, -0.5f + 0.015f), s.UserPaddle.localPosition);
		// A finger held on the menu sign as the camera turns opens the menu once.
		for (int frame = 0; frame < 12; frame++)
		{
			p = GameScene.PixelOf(s.MenuSign.transform.position);
			Input.touches = new Touch[] { new Touch { position = new Vector2(p.x, p.y) } };
			s.Frames(1);
			// Lara_mode stays -1 for all 12 frames, so the held finger opened the menu once and
			// did not toggle it closed.
			Assert.Equal(-1, s.Controller.Lara_mode);
		}
		p = GameScene.PixelOf(s.ExitSign.transform.position);
		Input.touches = new Touch[] { new Touch { position = new Vector2(p.x, p.y) } };
		s.Frames(1);
		Assert.True(Application.quit);
	}

	[Fact]
	public void TheComputerGoalieStrikesAtThePuckAndLarasArmReachesItsPaddle()
	{
		GameScene s = Play.Settled();
		Play.SendPuck(s, 0f, -10f, 0f, 150f);
		s.Frames(7);
		// The wrist must end within 0.01 of a fixed offset from the computer paddle, which shows
		// that the IK arm reached that paddle.
		Assert.True(s.ComputerPaddle.position.z < 28f);
		Assert.Equal(0f, s.ComputerPaddle.position.x, 1);
		Vector3 hand = s.ComputerPaddle.position + new Vector3(-1.25f, 4.4f, 2.75f);
		Assert.True((s.LaraWrist.position - hand).magnitude < 0.01f);
		Assert.True(s.Lara.transform.position.x > -2f);
	}

	[Theory]
	[InlineData(39f, 60f, "Score: \n You: 1", "yesYouGotIt")]
	[InlineData(-38f, -60f, "Score: \n You: 0", "Bow")]
	public void AGoalScoresPlaysAReactionAndPlayResumes(float z, float vz, string score, string reaction)
	{
		// The far goal (z 39, moving at +60) scores 1 and plays yesYouGotIt, while the near goal
		// (z -38, moving at -60) leaves 0 and plays Bow. Lara_mode is still 1 after 22 frames, and
		// by frame 32 play has resumed with a fresh puck at (-8.8, 0, -22).
		GameScene s = Play.Settled();
		Play.SendPuck(s, 0f, z, 0f, vz);
		s.Frames(2);
		Assert.Equal(score, s.Controller.Scoreboard_Text.text);
		Assert.Equal(reaction, s.Lara.animation.playing);
		Assert.Equal(1, s.Controller.Lara_mode);
		Assert.Null(s.Puck);
		Assert.Contains("puck_hit_goal2", s.Audio.played);
		s.Frames(20);
		Assert.True(s.Camera.transform.position.z > -20f);
		Assert.Equal(1, s.Controller.Lara_mode);
		s.Frames(10);
		Assert.Equal(0, s.Controller.Lara_mode);
		Assert.Equal("AirHockey_Playing_Long", s.Lara.animation.playing);
		Assert.Equal(new Vector3(-8.8f, 0f, -22f), s.Puck.transform.position);
	}

	[Fact]
	public void TheMenuSignOpensTheMenuWhoseResetClearsTheScore()
	{
		GameScene s = Play.Settled();
		Play.SendPuck(s, 0f, 39f, 0f, 60f);
		// Forty frames let the goal reaction run out before the menu sign is pressed.
		s.Frames(40);
		// The button held, the pointer follows the sign as the camera turns: the menu opens once.
		for (int frame = 0; frame < 12; frame++)
		{
			Play.Mouse(s.MenuSign.transform.position);
			s.Frames(1);
			Assert.Equal(-1, s.Controller.Lara_mode);
		}
		s.Frames(28);
		Assert.Null(s.Puck);
		Assert.Equal(-13f, s.Camera.transform.position.x, 0);
		Assert.Contains("[Reset]", GUI.drawn);
		Assert.Contains(GUI.drawn, label => label.StartsWith("  Job Contender Game (c)2013"));
		Input.mouseHeld = false;
		s.Frames(1);
		Play.Mouse(s.MenuSign.transform.position);
		s.Frames(1);
		Assert.Equal(0, s.Controller.Lara_mode);
		Assert.NotNull(s.Puck);
		Input.mouseHeld = false;
		s.Frames(40);
		Play.Mouse(s.MenuSign.transform.position);
		s.Frames(40);
		Input.mouseHeld = false;
		s.Frames(1);
		// The pixel is 34 below the top edge, because Input.mousePosition counts y from the
		// bottom; the asserts show that this press left play running and cleared the score to 0.
		Input.mousePosition = new Vector3(270f, Screen.height - 34f, 0f);
		Input.mouseHeld = true;
		s.Frames(3);
		Assert.Equal(0, s.Controller.Lara_mode);
		Assert.Equal("Score: \n You: 0", s.Controller.Scoreboard_Text.text);
		Assert.NotNull(s.Puck);
	}

	[Theory]
	[InlineData(1024, 768)]
	[InlineData(768, 1024)]
	public void TheCameraCalibratesToTheScreen(int width, int height)
	{
		GameScene s = GameScene.Build(false);
		Screen.width = width;
		Screen.height = height;
		Host.Wake();
		Vector3 start = s.Camera.transform.position;
		// 1500 frames at 1/30 s make 50 seconds of calibration.
		s.Frames(1500);
		Assert.NotEqual(start, s.Camera.transform.position);
		Camera camera = Camera.main;
		Vector3 cube1 = camera.WorldToViewportPoint(s.Controller.Cube1Transform.position);
		Vector3 cube3 = camera.WorldToViewportPoint(s.Controller.Cube3Transform.position);
		Assert.InRange(cube1.x, -0.011f, 0.011f);
		Assert.InRange(cube1.y, -0.003f, 0.003f);
		Assert.InRange(cube3.y, 0.999f, 1.006f);
		// The score mask is shown only on a portrait screen.
		Assert.Equal(width < height, s.Controller.ScoreMask.active);
	}

	[Fact]
	public void LarasEyesFollowThePuckThenYourStillPaddleThenTheCamera()
	{
		GameScene s = Play.Settled();
		Play.SendPuck(s, 0f, -20f, 0f, 30f);
		s.Frames(5);
		Assert.Same(s.Puck.transform, s.Controller.lookTargetTransform);
		Vector3 look = (s.Puck.transform.position - s.LaraEye.position).normalized;
		// A dot product above 0.9999 puts the eye's forward within about 0.8 degrees of the
		// direction to the puck.
		Assert.True(Vector3.Dot(s.LaraEye.rotation * new Vector3(0f, 0f, 1f), look) > 0.9999f);
		s.Puck.rigidbody.velocity = new Vector3(0f, 0f, 0f);
		Play.Sweep(s, -15f, 14f, 1f);
		Assert.Same(s.UserPaddle, s.Controller.lookTargetTransform);
		Input.mouseHeld = false;
		s.Frames(40);
		Assert.Same(s.Camera.transform, s.Controller.lookTargetTransform);
	}

	[Fact]
	public void TheCatHoldsTheComputerPaddle()
	{
		GameScene s = Play.Settled(true);
		Assert.Equal("playingcombo_animeeple", s.Cat.animation.playing);
		Assert.Equal(WrapMode.PingPong, s.Cat.animation["playingcombo_animeeple"].wrapMode);
		Assert.Equal(WrapMode.Loop, s.Cat.animation["swiping_animeeple"].wrapMode);
		Vector3 hand = s.CatHand.position;
		Play.SendPuck(s, 8f, -10f, 0f, 150f);
		s.Frames(5);
		Assert.True(s.ComputerPaddle.position.x > 0f);
		Assert.NotEqual(hand, s.CatHand.position);
		Assert.True(s.Cat.transform.position.x > -2f);
		Assert.NotEqual(new Vector3(0f, 0f, 0f), s.Controller.CatHeadTransform.eulerAngles);
		Play.Mouse(s.MenuSign.transform.position);
		s.Frames(1);
		Assert.Equal("swiping_animeeple", s.Cat.animation.playing);
	}

	[Fact]
	public void ParticleEffectsSpawnAndSwitch()
	{
		GameScene s = Play.Settled();
		ParticleManager p = s.Particles;
		p.CreateParticleEffect(0, 1f, 2f, 3f);
		Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("Sparks").transform.position);
		Assert.Equal(new Vector3(20f, 20f, 20f), p.moveThis.transform.localScale);
		p.cooldown = 0f;
		Play.Mouse(new Vector3(20.5f, 0.005f, 5f));
		// Space selects effect 1, UpArrow goes back to 0 and DownArrow to 1 again, with None
		// frames in between; oldUpdate is called by hand after each frame.
		foreach (KeyCode key in new[] { KeyCode.Space, KeyCode.None, KeyCode.None, KeyCode.None, KeyCode.UpArrow, KeyCode.None, KeyCode.None, KeyCode.None, KeyCode.DownArrow })
		{
			Input.keysHeld.Clear();
			Input.keysHeld.Add(key);
			s.Frames(1);
			p.oldUpdate();
			if (key == KeyCode.Space) Assert.Equal(1, p.selected);
			if (key == KeyCode.UpArrow) Assert.Equal(0, p.selected);
		}
		Assert.Equal(1, p.selected);
		Play.Near(new Vector3(20.5f, 0.005f, 5f), p.moveThis.transform.position);
		// More than two in-scene Sparks or Smoke objects means the key presses spawned effects
		// beyond the one created above.
		Assert.True(System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Sparks" || g.name == "Smoke").Length > 2);
	}

	[Fact]
	public void SoundPlaysOnceLoopsAndTurnsOffAndOn()
	{
		GameScene s = Play.Settled();
		SoundManager.playLoopedSound("puck_wobble");
		Assert.True(s.Audio.loop);
		SoundManager.disableSound();
		SoundManager.playSoundOnce("damn-it");
		Assert.False(s.Audio.enabled);
		SoundManager.enableSound();
		SoundManager.playSoundOnce("goalie_hit_side");
		// The sound played while disabled is not logged, and the looped one carries the "(loop)"
		// suffix.
		Assert.Equal(new[] { "puck_wobble (loop)", "goalie_hit_side" }, s.Audio.played);
	}

	class Probe : ExecutionOrderBehaviour
	{
		public List<string> log;
		public override void UpdateCustom() { log.Add("update " + priority); }
		public override void LateUpdateCustom() { log.Add("late " + priority); }
	}

	[Fact]
	public void OrderedUpdatesRunByPriorityAndNotWhilePaused()
	{
		GameScene.Build(false);
		GameObject g = new GameObject("ordered");
		g.AddComponent<ExecutionOrderController>();
		List<string> log = new List<string>();
		// The probes are added with priority 2 before 1, so the log shows sorting by priority
		// rather than by adding order, with every update running before any late update.
		foreach (int priority in new[] { 2, 1 })
		{
			Probe probe = g.AddComponent<Probe>();
			probe.priority = priority;
			probe.log = log;
		}
		Host.Wake();
		Host.RunFrame(GameScene.FrameTime);
		Assert.Equal(new[] { "update 1", "update 2", "late 1", "late 2" }, log);
		// With timeScale 0 the next frame logs nothing.
		Time.timeScale = 0f;
		Host.RunFrame(GameScene.FrameTime);
		Assert.Equal(4, log.Count);
	}

	/// <summary>
	/// Reads a private field by name through reflection, so renaming gameState breaks this helper.
	/// </summary>
	static object State(GameScene s)
	{
		return typeof(CustomController).GetField("gameState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s.Controller);
	}

	[Fact]
	public void WinningOrLosingTheLastPuckEndsAndPausesTheGame()
	{
		GameScene s = Play.Settled();
		s.Controller.WonGame();
		Assert.Equal(GameState.won, State(s));
		Assert.Equal(0f, Time.timeScale);
		s = Play.Settled();
		// With a second puck in the scene, losing one leaves the game playing. Destroy takes
		// effect only at the end of a frame, so one frame runs before the last LostBall ends the
		// game.
		Object.Instantiate(s.PuckPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		s.Controller.LostBall();
		Assert.Equal(GameState.playing, State(s));
		Object.Destroy(s.Puck);
		s.Frames(1);
		s.Controller.LostBall();
		Assert.Equal(GameState.lost, State(s));
		Assert.Equal(0f, Time.timeScale);
	}
}
