/*
 * Checks two rules of play in the settled scene, each by dragging the mouse and stepping frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that play rests on.
public class RuleTests
{
	/// <summary>
	/// With the puck at x 8, moving your paddle from 2 to 10 moves the goalie from 10.8 to 16.6;
	/// the last row expects about 1.57.
	/// </summary>
	[Theory]
	[InlineData(2f, 8f, 10.8f)]
	[InlineData(10f, 8f, 16.6f)]
	[InlineData(-2f, 8f, 5.2f)]
	[InlineData(-10f, 8f, -0.8f)]
	[InlineData(10f, 2f, 2f * 22f / 28f)]
	public void TheGoalieLeadsToTheSideOfYourPaddle(float yourX, float puckX, float goalieX)
	{
		GameScene s = Play.Settled();
		Play.DragTo(s, new Vector3(yourX, 0f, -20f));
		Play.SendPuck(s, puckX, -2f, 0f, 3f);
		s.Frames(20);
		Assert.Equal(goalieX, s.ComputerPaddle.position.x, 1);
	}

	[Fact]
	public void TheSideHitSoundPlaysOncePerDrag()
	{
		GameScene s = Play.Settled();
		for (int drag = 1; drag <= 2; drag++)
		{
			Play.Sweep(s, 0f, 30f, 5f);
			Input.mouseHeld = false;
			s.Frames(1);
			Assert.Equal(drag, s.Audio.played.Count(name => name == "goalie_hit_side"));
		}
	}
}
