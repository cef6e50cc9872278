/*
 * Builds a three-bone arm and checks the analytic solver on two targets: one it can reach, where
 * the wrist must land within 0.001, and one it can't, where the arm must straighten toward it with
 * each bone's length kept.
 */
using UnityEngine;
using Xunit;

public class IKTests
{
	static Transform[] Chain()
	{
		Host.NewScene();
		GameObject shoulder = new GameObject("shoulder"), elbow = new GameObject("elbow"), wrist = new GameObject("wrist");
		elbow.transform.parent = shoulder.transform;
		wrist.transform.parent = elbow.transform;
		shoulder.transform.position = new Vector3(0f, 10f, 0f);
		// Parents are unrotated, so these local offsets are world offsets: each bone is sqrt(50),
		// about 7.07, for a reach of about 14.14.
		elbow.transform.localPosition = new Vector3(0f, -5f, -5f);
		wrist.transform.localPosition = new Vector3(0f, 1f, -7f);
		return new Transform[] { shoulder.transform, elbow.transform, wrist.transform };
	}

	static float Length(Transform from, Transform to) { return (to.position - from.position).magnitude; }

	[Fact]
	public void ReachesATargetWithinReach()
	{
		Transform[] bones = Chain();
		// About 10.44 from the shoulder, inside that reach.
		Vector3 target = new Vector3(3f, 2f, -6f);
		new IK1JointAnalytic().Solve(bones, target);
		Assert.True((bones[2].position - target).magnitude < 1e-3f);
	}

	[Fact]
	public void PointsAtATargetOutOfReachWithTheBoneLengthsKept()
	{
		Transform[] bones = Chain();
		float upper = Length(bones[0], bones[1]), lower = Length(bones[1], bones[2]);
		// About 22.36 from the shoulder, so out of reach.
		Vector3 target = new Vector3(20f, 0f, 0f);
		new IK1JointAnalytic().Solve(bones, target);
		Assert.Equal(upper, Length(bones[0], bones[1]), 3);
		Assert.Equal(lower, Length(bones[1], bones[2]), 3);
		Vector3 toEnd = (bones[2].position - bones[0].position).normalized, toTarget = (target - bones[0].position).normalized;
		Assert.True(Vector3.Dot(toEnd, toTarget) > 0.9999f);
		Assert.Equal(upper + lower, Length(bones[0], bones[2]), 3);
	}
}
