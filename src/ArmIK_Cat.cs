/*
 * Runs the same goalie logic as ArmIK: LateUpdateCustom turns puck movement into a smoothed,
 * clamped goalie position and eases the character body after it. The rig differs: the IK chain is
 * elbow, wrist and hand, aimed 8.4 units below the goalie, and the elbow's solved rotation then
 * gets fixed Euler offsets. Start must run before the first frame so the smoothed position begins
 * at the spawn point.
 */
using UnityEngine;

[System.Serializable]
public class AimArm_Cat {
	public Transform shoulder;
	public Transform elbow;
	public Transform wrist;
	/// <summary>
	/// End of this chain; the shoulder is not passed to the solver.
	/// </summary>
	public Transform hand;
}

/// <summary>
/// Same goalie AI as ArmIK but with a cat rig.
/// </summary>
public class ArmIK_Cat:ExecutionOrderBehaviour{
	
	private CustomController CC;
	public Transform characterTransform;
	public Transform GoalieComputerTransform;
	public Transform PuckTransform;
    public AimArm_Cat[] arms;
	private Vector3 characterPositionOriginal = new Vector3(0f,0f,0f);
	private Vector3 characterPositionAdjusted = new Vector3(0f,0f,0f);
	
	private Vector3 origWristVector3 = new Vector3(0f,0f,0f);
	private Vector3 GoalieComputerVector3_Interpolated = new Vector3(0f,0f,0f);
	/// <summary>
	/// Last frame's puck position; LateUpdateCustom compares z against it and stores the new
	/// position at its end.
	/// </summary>
	private Vector3 pre_PuckVector3 = new Vector3(0f,0f,0f);
	
	public float arm0adjustment = 1;
	public float arm1adjustment = 1;

	private Vector3 position = new Vector3(0f,0f,0f);
	private Vector3 relativePos = new Vector3(0f,0f,0f);
	private Quaternion rotation = new Quaternion(0f,0f,0f,0f);
	private Vector3 eulerAngles = new Vector3(0f,0f,0f);
	
	
	private Quaternion handRotation = new Quaternion(0f,1.0f,0f,0.7f);
	//  simple 1 joint IK solver
	IK1JointAnalytic ikSolver = new IK1JointAnalytic();
	
	/// <summary>
	/// Per-frame step of 5.5, also written to CC.goalieComputerMovement.z.
	/// </summary>
	float push = MAX_PUSH;
	/// <summary>
	/// Ranges from -2 to 2: the sign is the user goalie's side, 2 means beyond x = ±4, and 0 aims
	/// at the scaled puck x.
	/// </summary>
	private int typeOfHit;
	private int ongoingHit;
	
	/// <summary>
	/// Puck z clamped to [-22, 6] and mapped to [0, 1]; it scales both the aim x and the lerp rate.
	/// </summary>
	private float puckDistance;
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
		// Both are written so the smoothed vector starts at the spawn point, not at (0, 0, 0).
		GoalieComputerTransform.position = GoalieComputerVector3_Interpolated = position;
	}
	
	void Start(){
		characterPositionOriginal = characterTransform.position;
		characterPositionAdjusted = characterPositionOriginal;
		SetGoalieToStartPosition();
	}

	private const float MAX_PUSH = 5.5f;
	
	void Set_typeOfHit(){
		// Only the first attack frame makes the choice; for example, user goalie x = -2 gives -1,
		// and x = -5 gives -2, but 0 if puck x is within (-4, 4).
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
		// Taken from the raw puck z before puckDistance is clamped.
		puckDistanceZ = position.z - puckDistance;
		if( puckDistance < -22 ) puckDistance = -22;
		if( puckDistance > 6 ) puckDistance = 6;
		puckDistance = (puckDistance + 22)/28;
		
		// 攻撃中
		if(PuckTransform.position.z > pre_PuckVector3.z){
			ongoingHit++;
			if(PuckTransform.position.z < position.z-1){
				Set_typeOfHit();
				// Puck z at or below -16 leaves the target z and x as they were read.
				if(PuckTransform.position.z > -16f){
					if(PuckTransform.position.z < GOALIE_Z_MIN){
						position.z += 0.94f;
					}else{
						// Lunges toward the puck; the later clamp stops z at GOALIE_Z_MIN.
						position.z -= push;
						CC.goalieComputerMovement.z = push;
					}
					if(typeOfHit == 0){
						position.x = PuckTransform.position.x;
						position.x *= puckDistance;
					}
					if(typeOfHit == 1){
						if( puckDistanceZ > 14 ) puckDistanceZ = 14;
						position.x = PuckTransform.position.x + puckDistanceZ*0.2f;
					}
					// Outer case: the offset from the puck x is up to 22 * 0.4 = 8.8 units.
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
			// Creeps back only while below 26.4, ten short of the maximum.
			if(position.z < GOALIE_Z_MAX-10){
				position.z += 0.94f;
			}
		}

		if(PuckTransform.position.z > -6f){
			GoalieComputerVector3_Interpolated = Vector3.Lerp(GoalieComputerVector3_Interpolated,position,puckDistance*0.7f);
		}else{
			// Follows more slowly while the puck is deep; puck z = -14 gives (8 / 28) * 0.25,
			// about 0.071.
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
		pre_PuckVector3 = PuckTransform.position;
		
		
		position = characterPositionAdjusted;
		position.x = GoalieComputerTransform.position.x;
		
		characterPositionAdjusted = Vector3.Lerp(characterPositionAdjusted,position,0.09f);
		

		position.z = 49f + (GoalieComputerTransform.position.z - GOALIE_Z_MIN)*0.7f;
		if(position.z < 49f) position.z = 49f;
		if(position.z > 62f) position.z = 62f;
		
		// Averaging with the target halves the z gap each frame.
		characterPositionAdjusted.z = characterPositionAdjusted.z*0.5f + position.z*0.5f;
		characterTransform.position = characterPositionAdjusted;

		
        // Update solver chain
		int no = 0;
		origWristVector3 = arms[no].wrist.transform.position;
		Vector3 destination = GoalieComputerTransform.position;
		// The target lies 8.4 units under the goalie's clamped position.
		destination.y -= 8.4f;
		
        ikSolver.Solve(new Transform[]{arms[no].elbow, arms[no].wrist, arms[no].hand}, destination);

		rotation = arms[no].elbow.rotation;
		eulerAngles = rotation.eulerAngles;
		eulerAngles.z += 26f;
		eulerAngles.y -= 16f;
		eulerAngles.x -= 30f;
		// The offsets go on after the solve so they shift the solved pose; assigning eulerAngles
		// rebuilds the quaternion.
		rotation.eulerAngles = eulerAngles;
		arms[no].elbow.rotation = rotation;
		
	}
	
}
