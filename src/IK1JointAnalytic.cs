using UnityEngine;

/// <summary>
/// Analytic IK for a chain with one joint: bones[0] is the root joint, bones[1] the one joint and
/// bones[2] the end. Only world rotations are written, so the bone lengths stay and the children
/// follow.
/// </summary>
public class IK1JointAnalytic {
	
	public void Solve(Transform[] bones, Vector3 target){
		Vector3 root = bones[0].position;
		Vector3 joint = bones[1].position;
		Vector3 upper = joint - root;
		Vector3 lower = bones[2].position - joint;
		float a = upper.magnitude;
		float b = lower.magnitude;
		// Out of reach the chain straightens; too close it folds as far as the lengths allow.
		float c = Mathf.Clamp((target - root).magnitude, Mathf.Abs(a - b), a + b);
		
		// The joint bends in the chain's current plane; a straight chain bends toward the target.
		Vector3 bendAxis = Vector3.Cross(-upper, lower);
		if(bendAxis.sqrMagnitude < 1e-8f) bendAxis = Vector3.Cross(upper, target - root);
		if(bendAxis.sqrMagnitude < 1e-8f) bendAxis = Vector3.Cross(upper, Mathf.Abs(upper.normalized.y) < 0.9f ? Vector3.up : new Vector3(1f, 0f, 0f));
		
		// Law of cosines: the angle at the joint between the two bones that puts the end c from the root.
		float currentAngle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(-upper.normalized, lower.normalized), -1f, 1f));
		float wantedAngle = Mathf.Acos(Mathf.Clamp((a*a + b*b - c*c) / (2f*a*b), -1f, 1f));
		bones[1].rotation = Quaternion.AngleAxis((wantedAngle - currentAngle) * Mathf.Rad2Deg, bendAxis) * bones[1].rotation;
		
		// Then the whole chain turns at the root so that the end points at the target.
		bones[0].rotation = Quaternion.FromToRotation(bones[2].position - root, target - root) * bones[0].rotation;
	}
	
}
