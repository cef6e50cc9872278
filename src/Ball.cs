/*
 * Holds fields for a ball: velocity and magnitude limits, current and previous positions of both
 * goalies, and vectors and raycast hits for its collision handling.
 */
using UnityEngine;

public class Ball : MonoBehaviour{
	
	/// <summary>
	/// These limits are fixed; maxVelocity and minVelocity are separate public fields, editable in
	/// the Inspector.
	/// </summary>
	private const float scaleMultiplier = 40f;
	private const float MAX_VELOCITY = 2000.0f;
	private const float MIN_VELOCITY = 32.0f;
	private const float MAX_MAGNITUDE = 900f;
	
	private CustomController CC;
	public float maxVelocity;
	public float minVelocity;
	
	private GameObject CameraObject;
	private GameObject goalieComputerObject;
	private GameObject goalieUserObject;
	
	public Transform goalieComputerTransform;
	public Transform goalieUserTransform;
	
	
	/// <summary>
	/// Current and previous positions are kept in pairs, one pair for each goalie.
	/// </summary>
	private Vector3 current_goalieComputerVector3 = new Vector3(0f,0f,0f);
	private Vector3 pre_goalieComputerVector3 = new Vector3(0f,0f,0f);
	private Vector3 current_goalieUserVector3 = new Vector3(0f,0f,0f);
	private Vector3 pre_goalieUserVector3 = new Vector3(0f,0f,0f);
	private bool haveCollisionVelocity;
	
	private Vector3 pre_goalieCollisionVector3 = new Vector3(0f,0f,0f);
	private Vector3 pre_puckPositionVector3 = new Vector3(0f,0f,0f);
	
	/// <summary>
	/// A public LayerMask, so the layers to test are chosen in the Inspector.
	/// </summary>
	public LayerMask layerMask;
	private float minimumExtent;
	private float partialExtent;
	private float difference_x;
	private float difference_z;
	private float averagexz;
	
	private float magnitude;
	
	private Vector3 forceDirection = new Vector3(0f,0f,0f);
	
	private float movementMagnitude;
	private float movementSqrMagnitude;
	
	private Vector3 contactMagnitude = new Vector3(0f,0f,0f);
	private float goalieMagnitude = 1f;
	
	RaycastHit hitInfo;
	private Vector3 newVector = new Vector3(0f,0f,0f);
	private Vector3 collisionNormal = new Vector3(0f,0f,0f);
	private Vector3 normal = new Vector3(0f,0f,0f);
	private Vector3 reflectionNormal = new Vector3(0f,0f,0f);
	private Vector3 reflectionVelocity = new Vector3(0f,0f,0f);
	private Vector3 velocity = new Vector3(0f,0f,0f);
	private Vector3 preVelocity = new Vector3(0f,0f,0f);
	private Vector3 collisionVelocity = new Vector3(0f,0f,0f);
	private Vector3 position = new Vector3(0f,0f,0f);
	
	private float slowAmount = 0.12f;
	
	private int toggle = 1;
	private int plusminus = 1;
	
	public float skinWidth = 0.1f;
	RaycastHit[] hits;
	
	
	/// <summary>
	/// Stored as a squared length, beside minimumExtent.
	/// </summary>
	private float sqrMinimumExtent = 8f;
	private Vector3 movementThisStep = new Vector3(0f,0f,0f);
	RaycastHit hit;
	
}
