using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// A woken scene whose camera has finished calibrating, so screen pixels stay put.
	public static GameScene Settled(bool cat = false)
	{
		GameScene s = GameScene.Build(cat);
		Host.Wake();
		s.Frames(700);
		s.Audio.played.Clear();
		return s;
	}

	public static void Mouse(Vector3 world)
	{
		Vector3 p = GameScene.PixelOf(world);
		Input.mousePosition = new Vector3(p.x, p.y, 0f);
		Input.mouseHeld = true;
	}

	// Drags the pointer across the table at z -20, from x to x, a step a frame, the button held.
	public static void Sweep(GameScene s, float fromX, float toX, float step)
	{
		for (float x = fromX; x <= toX; x += step)
		{
			Mouse(new Vector3(x, 0f, -20f));
			s.Frames(1);
		}
	}

	// Drags your paddle to a point of the table and lets go.
	public static void DragTo(GameScene s, Vector3 world)
	{
		Mouse(world);
		s.Frames(1);
		Input.mouseHeld = false;
		s.Frames(1);
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
	}

	public static void SendPuck(GameScene s, float x, float z, float vx, float vz)
	{
		s.Puck.transform.position = new Vector3(x, 0f, z);
		s.Puck.rigidbody.velocity = new Vector3(vx, 0f, vz);
	}
}
