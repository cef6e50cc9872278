/*
 * Each test builds the scene, drives it with input or a placed object, steps frames and checks one
 * observable result: a paddle position, the camera pitch, a collider's size, a spawned effect, the
 * overlay text or the look target.
 */
using UnityEngine;
using Xunit;

// Faults the game's code once had, each through the example's scene.
public class RegressionTests
{
	[Fact]
	public void TheCatsGoalieStartsAtItsStartPoint()
	{
		GameScene s = GameScene.Build(true);
		Host.Wake();
		s.Frames(1);
		Play.Near(new Vector3(-2f, -1f, 28f), s.ComputerPaddle.position);
	}

	[Fact]
	public void AFarOvershootOfTheFarMarkerTiltsTheCameraByOneStep()
	{
		GameScene s = GameScene.Build(false);
		Host.Wake();
		Transform camera = s.Camera.transform;
		float pitch = camera.eulerAngles.x;
		// Puts the marker 50 up and only 1 ahead in the camera's frame, far outside the view; one
		// frame must still change the pitch by a single 0.8 step, however far the overshoot.
		s.Controller.Cube3Transform.position = camera.position + camera.rotation * new Vector3(0f, 50f, 1f);
		s.Frames(1);
		Assert.Equal(pitch - 0.8f, camera.eulerAngles.x, 3);
	}

	[Fact]
	public void AFastDragGrowsYourPaddlesCapsule()
	{
		GameScene s = Play.Settled();
		Play.Sweep(s, -15f, 15f, 5f);
		Assert.Equal(0.4f, s.Controller.goalieUserCapsuleCollider.height, 4);
		Assert.InRange(s.Controller.goalieUserCapsuleCollider.radius, 0.051f, 0.1f);
	}

	[Fact]
	public void AParticleEffectIsTheOneAskedFor()
	{
		GameScene s = Play.Settled();
		s.Particles.CreateParticleEffect(1, 1f, 2f, 3f);
		Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("Smoke").transform.position);
		// Index 1 must make only the smoke effect, at the given point.
		Assert.Null(GameObject.Find("Sparks"));
	}

	[Fact]
	public void TheOverlayShowsTheFrameRateAndInputDebug()
	{
		GameScene s = Play.Settled();
		Play.Mouse(new Vector3(0f, 0f, -20f));
		s.Frames(2);
		Assert.StartsWith("30.00 fps\nmouse->goalie\n", s.Controller.guiText.text);
	}

	[Fact]
	public void LarasEyesStayOnAPuckFlyingAtYou()
	{
		GameScene s = Play.Settled();
		Play.SendPuck(s, 0f, 30f, -1f, -30f);
		s.Frames(30);
		Assert.Same(s.Puck.transform, s.Controller.lookTargetTransform);
	}
}
