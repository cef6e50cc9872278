/*
 * Moves the computer goalie each frame from the puck's motion, then poses the character after it.
 * LateUpdateCustom, run by the execution order controller, builds a target in position, lerps it
 * into GoalieComputerVector3_Interpolated, clamps that to the goal area and writes it to
 * GoalieComputerTransform. The body then eases after the goalie, and a one-joint IK solve aims the
 * first arm at a point offset from the goalie. pre_PuckVector3 carries the puck position from one
 * frame to the next.
 */
using UnityEngine;

/// <summary>
/// Bone chain for one arm; the wrist is the end of the IK chain.
/// </summary>
[System.Serializable]
public class AimArm {
	public Transform shoulder;
	public Transform elbow;
	public Transform wrist;
}

public class ArmIK:ExecutionOrderBehaviour{
	
	private CustomController CC;
	public Transform characterTransform;
	public Transform GoalieComputerTransform;
	public Transform PuckTransform;
    public AimArm[] arms;
	private Vector3 characterPositionOriginal = new Vector3(0f,0f,0f);
	private Vector3 characterPositionAdjusted = new Vector3(0f,0f,0f);
	
	private Vector3 origWristVector3 = new Vector3(0f,0f,0f);
	private Vector3 GoalieComputerVector3_Interpolated = new Vector3(0f,0f,0f);
	/// <summary>
	/// Previous puck position; a rising z compared with it marks an attack frame.
	/// </summary>
	private Vector3 pre_PuckVector3 = new Vector3(0f,0f,0f);
	
	public float arm0adjustment = 1;
	public float arm1adjustment = 1;

	private Vector3 position = new Vector3(0f,0f,0f);
	private Vector3 relativePos = new Vector3(0f,0f,0f);
	private Quaternion rotation = new Quaternion(0f,0f,0f,0f);
	
	
	private Quaternion handRotation = new Quaternion(0f,1.0f,0f,0.7f);
	//  simple 1 joint IK solver
	IK1JointAnalytic ikSolver = new IK1JointAnalytic();
	
	float push = MAX_PUSH;
	private int typeOfHit;
	/// <summary>
	/// Counts consecutive frames with rising puck z; it is reset to 0 when the z stops rising.
	/// </summary>
	private int ongoingHit;

	private float puckDistance;
	/// <summary>
	/// Goalie z minus the raw puck z, taken before the clamp below.
	/// </summary>
	private float puckDistanceZ;
	
	void Awake(){
		GameObject mainCamera = GameObject.Find("Main Camera");
		CC = (CustomController)mainCamera.GetComponent("CustomController");
	}
	
	private static float GOALIE_Z_MIN = 17.2f;
	private static float GOALIE_Z_MAX = 36.4f;
	
	void SetGoalieToStartPosition(){
		position = GoalieComputerTransform.position;
		position.x = -2f;
		position.z = 28f;
		// Seeding the interpolated vector as well keeps the first lerp from pulling the goalie
		// toward the origin.
		GoalieComputerTransform.position = GoalieComputerVector3_Interpolated = position;
	}
	
	void Start(){
		characterPositionOriginal = characterTransform.position;
		characterPositionAdjusted = characterPositionOriginal;
		SetGoalieToStartPosition();
	}

	private const float MAX_PUSH = 5.5f;
	
	void Set_typeOfHit(){
		// Acts only on an attack's first frame, so the type holds for the whole attack. Example:
		// user goalie x = 2 gives 1; x = 6 gives 2, or 0 while puck x is within (-4, 4); x = 0
		// gives -1.
		if(ongoingHit == 1){
			typeOfHit = 0;
			if(CC.goalieUserTransform.position.x > 0f){
				if(CC.goalieUserTransform.position.x < 4f){
					typeOfHit = 1;
				}else{
					typeOfHit = 2;
					if(PuckTransform.position.x > -4f){
						if(PuckTransform.position.x < 4f){
							typeOfHit = 0;
						}
					}
				}
			}else if( CC.goalieUserTransform.position.x > -4f ){
				typeOfHit = -1;
			}else{
				typeOfHit = -2;
				if(PuckTransform.position.x > -4f){
					if(PuckTransform.position.x < 4f){
						typeOfHit = 0;
					}
				}
			}
		}
	}
	
	public override void LateUpdateCustom(){
		if(!CC.initialized) return;
		if(CC.Lara_mode != 0) return;
		
		position = GoalieComputerTransform.position;
		puckDistance = PuckTransform.position.z;
		puckDistanceZ = position.z - puckDistance;
		if( puckDistance < -22 ) puckDistance = -22;
		if( puckDistance > 6 ) puckDistance = 6;
		// Maps puck z from [-22, 6] to [0, 1]; for example, z = -8 gives 14 / 28 = 0.5.
		puckDistance = (puckDistance + 22)/28;
		
		// 攻撃中
		if(PuckTransform.position.z > pre_PuckVector3.z){
			ongoingHit++;
			if(PuckTransform.position.z < position.z-1){
				Set_typeOfHit();
				if(PuckTransform.position.z > -16f){
					if(PuckTransform.position.z < GOALIE_Z_MIN){
						position.z += 0.94f;
					}else{
						position.z -= push;
						CC.goalieComputerMovement.z = push;
					}
					if(typeOfHit == 0){
						position.x = PuckTransform.position.x;
						// Puck x = 8 at z = -8 gives 8 * 0.5 = 4, so a far puck is met nearer the
						// centre.
						position.x *= puckDistance;
					}
					if(typeOfHit == 1){
						if( puckDistanceZ > 14 ) puckDistanceZ = 14;
						// The z gap is above 1 here, so the offset leans toward the user goalie's
						// side, up to 14 * 0.2 = 2.8.
						position.x = PuckTransform.position.x + puckDistanceZ*0.2f;
					}
					if(typeOfHit == 2){
						if( puckDistanceZ > 22 ) puckDistanceZ = 22;
						position.x = PuckTransform.position.x + puckDistanceZ*0.4f;
					}
					if(typeOfHit == -1){
						if( puckDistanceZ > 14 ) puckDistanceZ = 14;
						position.x = PuckTransform.position.x + -puckDistanceZ*0.2f;
					}
					if(typeOfHit == -2){
						if( puckDistanceZ > 22 ) puckDistanceZ = 22;
						position.x = PuckTransform.position.x + -puckDistanceZ*0.4f;
					}
				}
			}else{
				// The puck has reached the goalie's depth, so the goalie backs off and steps
				// against the puck's sideways motion.
				position.z += 2;
				if(PuckTransform.position.x > pre_PuckVector3.x){
					position.x -= 1;
				}else{
					position.x += 1;
				}
			}
		}
		// 攻撃中じゃない
		else{
			ongoingHit = 0;
			if(position.x > 4.1f){
				position.x -= 0.7f;
			}else if(position.x < -4.1f){
				position.x += 0.7f;
			}
			if(position.z < GOALIE_Z_MAX-10){
				position.z += 0.94f;
			}
		}

		if(PuckTransform.position.z > -6f){
			// The rate is puckDistance times 0.7 or 0.25; puck z = 6 gives 0.7, and z = -22 gives
			// 0, so the goalie holds still.
			GoalieComputerVector3_Interpolated = Vector3.Lerp(GoalieComputerVector3_Interpolated,position,puckDistance*0.7f);
		}else{
			GoalieComputerVector3_Interpolated = Vector3.Lerp(GoalieComputerVector3_Interpolated,position,puckDistance*0.25f);
		}
		
		GoalieComputerVector3_Interpolated.y = -1f;
		// range limites = ±16.6
		if(GoalieComputerVector3_Interpolated.x > 16.6f) GoalieComputerVector3_Interpolated.x = 16.6f;
		if(GoalieComputerVector3_Interpolated.x < -16.6f) GoalieComputerVector3_Interpolated.x = -16.6f;
		
		// ゴールキーパーの前後移動の設定
		if(GoalieComputerVector3_Interpolated.z < GOALIE_Z_MIN) GoalieComputerVector3_Interpolated.z = GOALIE_Z_MIN;
		if(GoalieComputerVector3_Interpolated.z > GOALIE_Z_MAX) GoalieComputerVector3_Interpolated.z = GOALIE_Z_MAX;
		
		GoalieComputerTransform.position = GoalieComputerVector3_Interpolated;
		// Saved after the comparison so the next frame tests against this one.
		pre_PuckVector3 = PuckTransform.position;
		
		
		position = characterPositionAdjusted;
		position.x = GoalieComputerTransform.position.x;
		
		// position still holds the adjusted z, so only x moves, covering 9% of the gap each frame.
		characterPositionAdjusted = Vector3.Lerp(characterPositionAdjusted,position,0.09f);
		
		// Goalie z 17.2 gives 49, and 36.4 gives 62.44, which is clamped to 62.
		position.z = 49f + (GoalieComputerTransform.position.z - GOALIE_Z_MIN)*0.7f;
		if(position.z < 49f) position.z = 49f;
		if(position.z > 62f) position.z = 62f;
		
		characterPositionAdjusted.z = characterPositionAdjusted.z*0.5f + position.z*0.5f;
		characterTransform.position = characterPositionAdjusted;
		
		
        // Update solver chain
		int no = 0;
		origWristVector3 = arms[no].wrist.transform.position;
		Vector3 destination = GoalieComputerTransform.position;
		destination.x -= 1.25f;
		destination.y += 4.4f;
		destination.z += 2.75f;
		
        // Only arms[0] is solved, so the array needs at least one entry.
        ikSolver.Solve(new Transform[]{arms[no].shoulder, arms[no].elbow, arms[no].wrist}, destination);
		arms[no].wrist.rotation = Quaternion.Lerp(arms[no].wrist.rotation, handRotation, 0.825f);
		
	}
	
}
