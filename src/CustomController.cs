/*
 * Runs an air-hockey table scene. Awake places the camera for the screen shape, spawns the puck
 * from a prefab and resets both paddles. Update eases the camera toward its target pose, plays out
 * a reaction clip before spawning a new puck, and destroys the puck when its local z passes either
 * goal line, scoring for that side. OnGUI shows the Reset button while the menu is open and runs
 * camera calibration during play. Lara_mode links these steps: -1 is the menu, 0 is play and 1 is
 * a reaction with the camera on the character.
 */
using System;
using UnityEngine;
using System.Threading;

#pragma warning disable 0618

[AddComponentMenu("CustomController")]
public partial class CustomController : MonoBehaviour
{
	/// <summary>
	/// Divides the table-surface hit z into the paddle's local units in UpdateGoalie, and is also
	/// used as the pixel gap under the Reset button in OnGUI.
	/// </summary>
	private const float scaleMultiplier = 40.0f;       //see the hockey table is relatively small, 1x1x3.2

	/// smaller = slower motion  the screen
	private const float INTERPOLATED_MAX = 0.103125006f;

	/// <summary>
	/// Upper limit for the speed figure in LateUpdate, where magnitude = average per-axis change ×
	/// 82 + 1.
	/// </summary>
	private const float MAX_MAGNITUDE = 80.0f;

	/// <summary>
	/// Update and LateUpdate skip all game logic until Awake has set this as its last step.
	/// </summary>
	public bool initialized = false;

	public CapsuleCollider goalieUserCapsuleCollider;
	public GameObject Lara;
	public GameObject Cat;
	public int Lara_mode;
	public GameObject Lara_EyeLashes;
	public Transform hipsTransform;
	public Transform spineLowerTransform;
	public Transform spineUpperTransform;
	public Transform neckLowerTransform;
	public Transform neckUpperTransform;
	public Transform headTransform;
	public Transform eyeLeftTransform;
	public Transform eyeRightTransform;
	public Transform CatHipsTransform;
	public Transform CatNeckLowerTransform;
	public Transform CatHeadTransform;
	public Transform lookTargetTransform;
	public Transform puckTargetTransform;
	public Transform cameraTargetTransform;
	public Transform goalieComputerTransform;
	public Transform goalieUserTransform;
	/// <summary>
	/// Counts Update calls since the last ResetGame.
	/// </summary>
	public long GameRunningFrameCounter;
	public long AudioFrameTriggered_GoaliePuck;
	public Transform ballPrefab;
	public Transform puckTransform;
	private GameObject puckGameObject;
	private float ftemp;
	public Transform Cube1Transform;
	public Transform Cube2Transform;
	public Transform Cube3Transform;
	private int totalBlocks;
	private int blocksHit;
	private GameState gameState;
	/// <summary>
	/// Counts consecutive drag frames that hit the table; 0 means the next hit snaps the paddle
	/// straight to the pointer with no lead.
	/// </summary>
	private int pre_moving;
	private int numFramesSinceStoppedMoving_goalieUser;
	private int numFramesSinceStoppedMoving_puck;
	/// <summary>
	/// Nonzero once OnGUI's Reset button is pressed; Update clears it and does the reset.
	/// </summary>
	private int button_Reset;
	private bool button_Quit;
	/// <summary>
	/// Latches after the menu sign is hit, so holding or dragging over it toggles the menu only
	/// once.
	/// </summary>
	private bool menuSignPressed;
	/// <summary>
	/// accum, frames and timeleft make up the FPS averaging window that FPS_Update resets every
	/// updateInterval seconds.
	/// </summary>
	private float accum;
	private int frames;
	private float timeleft;
	/// <summary>
	/// Counts clamp events in the current drag; the side-hit sound can only play on the first one,
	/// and releasing the pointer sets it back to 0.
	/// </summary>
	private int goalieHitSide;
	/// <summary>
	/// Smoothed per-frame change of the touch target; pre_interpolated_x and pre_interpolated_z
	/// trail it by halving the gap each frame.
	/// </summary>
	private float interpolated_x;
	private float interpolated_z;
	private float pre_interpolated_x;
	private float pre_interpolated_z;
	private RaycastHit[] hits;
	private RaycastHit hit;
	private Ray rayOrigin;
	private float minimumExtent;
	private float partialExtent;
	private float difference_x;
	private float difference_z;
	private float averagexz;
	private float magnitude;
	private float movementMagnitude;
	private float movementSqrMagnitude;
	private float goalieUserCapsuleCollider_OriginalHeight;
	private float goalieUserCapsuleCollider_OriginalRadius;
	private float height;
	private float radius;
	private int toggle;
	public ParticleManager myParticleManager;
	public exSpriteFont Scoreboard_Text;
	private int Score_Lara;
	private int Score_User;
	private int LaraAnimCountGain;
	private int LaraAnimCountLose;
	private float margin;
	private ScreenOrientation screenOrientation;
	private float screenWidth;
	private float screenHeight;
	private bool PreOrientationWide;
	private int OrientationChanged;
	private float OrientationRatio;
	public Transform MenuSign;
	public exSpriteFont MenuText;
	public GameObject ScoreMask;
	private int animnum;
	private int Counter0to29;
	/// <summary>
	/// Column index into AnimNames for each model's default play clip.
	/// </summary>
	private static int DEFAULT;
	public Vector3 goalieComputerMovement = new Vector3(0f, 0f, 0f);
	public Vector3 goalieUserMovement = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Scales the paddle's lead ahead of the pointer: multiplied by 4 on the mouse path and by 6 on
	/// the touch path.
	/// </summary>
	public float GoalieElasticity = 2f;
	public Vector3 GoalieUserDirection = new Vector3(0f, 0f, 0f);
	private Vector3 position = new Vector3(0f, 0f, 0f);
	private Vector3 eulerAngles = new Vector3(0f, 0f, 0f);
	private Vector3 cameraGamePlayPositionSavedVector3 = new Vector3(0f, 0f, 0f);
	private Vector3 cameraGamePlayPositionVector3 = new Vector3(0f, 0f, 0f);
	private Vector3 cameraGamePlayPositionSlerpVector3;
	private Quaternion cameraGamePlayRotationSaved = new Quaternion(0f, 0f, 0f, 0f);
	private Quaternion cameraGamePlayRotation = new Quaternion(0f, 0f, 0f, 0f);
	private Quaternion cameraGamePlayRotationSlerp = new Quaternion(0f, 0f, 0f, 0f);
	private Vector3 theTouchTarget = new Vector3(0f, 0f, 0f);
	private Vector3 pre_theTouchTarget = new Vector3(0f, 0f, 0f);
	private Vector3 interpolated_theTouchTarget = new Vector3(0f, 0f, 0f);
	private Vector3 pre_mousePosition = new Vector3(0f, 0f, 0f);
	private Vector2 pre_touchPosition = new Vector2(0f, 0f);
	private Vector3 lookSlerpVector3;
	private Vector3 lookInterpolatedVector3;
	public Vector3 pre_puckTargetVector3;
	public Vector3 current_puckTargetVector3;
	private Vector3 pre_goalieComputerVector3;
	private Vector3 pre_goalieUserVector3 = new Vector3(0f, 0f, 0f);
	private Vector3 current_goalieUserVector3 = new Vector3(0f, 0f, 0f);
	public string text_fps = string.Empty;
	private string debug_string = string.Empty;
	private string debug_string2 = string.Empty;
	private string print_string = string.Empty;
	public float updateInterval = 1f;
	/// <summary>
	/// Local-space limits for the user paddle: x between left and right, z between near and far.
	/// Both the raw target and the led target are clamped to them.
	/// </summary>
	private float tableBounds_right = 0.365f;
	private float tableBounds_left = -0.39f;
	private float tableBounds_far = 0.895f;
	private float tableBounds_near = -0.895f;
	private float tableSurface_y = 0.7868f;
	/// <summary>
	/// Added to the converted touch z, which places the paddle slightly toward the far end of the
	/// hit point.
	/// </summary>
	private float fingerFudge = 0.015f;
	public float skinWidth = 0.1f;
	/// <summary>
	/// Threshold on the squared world movement of the user paddle in one frame; above it,
	/// LateUpdate enlarges the paddle's capsule collider.
	/// </summary>
	private float sqrMinimumExtent = 10f;
	private Vector3 movementThisStep = new Vector3(0f, 0f, 0f);
	private string current_anim_name = string.Empty;
	private Vector3 ScorePosition;
	private float turnSpeed = turnSpeedRatio;
	private Vector3 pos1;
	private Vector3 pos2;
	private Vector3 relativePos;
	private Quaternion rotation = new Quaternion(0f, 0f, 0f, 0f);
	private Vector3 screenpoint;
	private Vector3 Cube1_screenpoint;
	private Vector3 Cube2_screenpoint;
	private Vector3 Cube3_screenpoint;
	/// <summary>
	/// Set while CalibrateCamera still has corrections to make; each such call writes the new pose
	/// straight into every camera vector.
	/// </summary>
	private bool CalibratingCamera = true;
	private bool OrientationWide = true;
	private int OrientationChangedCount = 200;
	private Vector3 MenuSignPosition;
	/// <summary>
	/// Row 0 holds the character's clip names and row 1 the cat's, indexed by DEFAULT.
	/// </summary>
	private string[,] AnimNames = new string[2, 12];

	/// <summary>
	/// Static handle to the running controller, assigned in Awake.
	/// </summary>
	public static CustomController SP = null;


	/// <summary>
	/// Puts the menu text at a fixed world point and fills in its lines.
	/// </summary>
	private void UpdateMenuText()
	{
		position.x = 95.80897f;
		position.y = 39.74063f;
		position.z = -26.64683f;
		MenuText.transform.position = position;
		MenuText.text = "      -Menu-\nOption 1 On:Off\nOption 2  On:Off\nOption 3  On:Off\n ";
	}

	/// <summary>
	/// Only the user's score is displayed; Score_Lara is counted in AwardPointToLara but is not
	/// written here.
	/// </summary>
	private void UpdateScoreboard()
	{
		Scoreboard_Text.text = "Score: \n You: " + Score_User;
	}


    void Awake()
    {
		initialized = false;

		AnimNames[0,DEFAULT]="AirHockey_Playing_Long";
		AnimNames[1,DEFAULT]="playingcombo_animeeple";

        OrientationChanged = OrientationChangedCount;

        CalibratingCamera = true;

        position.x = 0;
        // Landscape and portrait screens get different starting heights, distances and downward
        // pitch.
        if (Screen.width>Screen.height)
        {
            position.y = 21.698960f;
            position.z = -57.677410f;
            eulerAngles.x = 22.09539f;
        }
        else
        {
            position.y = 63.09757f;
            position.z = -61.74335f;
            eulerAngles.x = 44.60629f;
        }
        cameraTargetTransform.position = position;
        cameraTargetTransform.eulerAngles = eulerAngles;
        rotation = cameraTargetTransform.rotation;
        rotation.eulerAngles = eulerAngles;
        cameraTargetTransform.rotation = rotation;

        // Seeding the saved, target and eased copies with one pose keeps Update's Slerp at rest
        // from the start. FocusCameraOnGameplay returns to the saved pair later.
        cameraGamePlayPositionSavedVector3 = cameraTargetTransform.position;
        cameraGamePlayPositionVector3 = cameraTargetTransform.position;
        cameraGamePlayPositionSlerpVector3 = cameraTargetTransform.position;
        cameraGamePlayRotationSaved = cameraTargetTransform.rotation;
        cameraGamePlayRotation = cameraTargetTransform.rotation;
        cameraGamePlayRotationSlerp = cameraTargetTransform.rotation;

		// An object named "score" must exist; if GameObject.Find returns null, GetComponent on it
		// throws.
		Scoreboard_Text = GameObject.Find("score").GetComponent<exSpriteFont>();

		UpdateScoreboard();

		UpdateMenuText();

		SoundManager.mainAudio = this.audio;

		myParticleManager = this.GetComponent<ParticleManager>();

        CustomController.SP = this; 

		blocksHit = 0;

		gameState = GameState.playing;

		Time.timeScale = 1f;

		// The puck is always found by the "Player" tag, never through the Instantiate result, so a
		// second tagged object would confuse the look-up.
		SpawnBall();
		puckGameObject = GameObject.FindGameObjectWithTag ("Player");

		pre_puckTargetVector3 = puckTargetTransform.position;
		current_puckTargetVector3 = puckTargetTransform.position;

		// Forces the computer paddle's world z to 0.47 and keeps that as the base for its first
		// movement delta in Update.
		pre_goalieComputerVector3 = goalieComputerTransform.position;
		pre_goalieComputerVector3.z = 0.47f;
		goalieComputerTransform.position = pre_goalieComputerVector3;

		pre_goalieUserVector3 = goalieUserTransform.localPosition;
		theTouchTarget = goalieUserTransform.localPosition;

		ResetGame();

		// These sizes are read after the paddles are placed, and LateUpdate grows the capsule from
		// them.
		goalieUserCapsuleCollider_OriginalHeight = goalieUserCapsuleCollider.height;
		goalieUserCapsuleCollider_OriginalRadius = goalieUserCapsuleCollider.radius;

		SoundManager.playSoundOnce("seriously-right");
		
		SoundManager.playSoundOnce("puck_wobble");

		Lara_EyeLashes.active = false;

		ScoreMask.active = false;

		initialized = true;
	}

	void Start()
	{
    }

    /// <summary>
    /// Only active models are animated. The cat's default clip ping-pongs at double speed, and its
    /// swipe clip is set to loop for the later CrossFade calls in IncrementAnimation and ShowMenu.
    /// </summary>
    private void InitAnims()
	{
        if (Lara.gameObject.active == true)
        {
            current_anim_name = AnimNames[0, DEFAULT];
            Lara.animation.Play(current_anim_name);
        }

        if (Cat.gameObject.active == true)
        {
		    current_anim_name=AnimNames[1,DEFAULT];

		    Cat.animation[current_anim_name].wrapMode=WrapMode.PingPong;
		    Cat.animation[current_anim_name].speed = 2f;
		    Cat.animation.Play(current_anim_name);

		    Cat.animation["swiping_animeeple"].wrapMode = WrapMode.Loop;
        }
	}

    /// <summary>
    /// Finds the first "Player"-tagged object, zeroes its own and puckTransform's world and local
    /// positions, then puts it at x -8.8, z -22 while keeping its y. puckTransform gets the same
    /// vector as a local position. If no tagged object exists, nothing changes.
    /// </summary>
    private void Init_ballPrefab()
    {
        puckGameObject = GameObject.FindGameObjectWithTag("Player");

        if (puckGameObject != null)
        {
            ballPrefab.rigidbody.velocity = new Vector3(0, 0, 0);

            position = puckGameObject.transform.position;
            position.x = -8.8f;
            position.z = -22f;

            puckGameObject.transform.position = new Vector3(0, 0, 0);
            puckTransform.transform.position = new Vector3(0, 0, 0);

            puckGameObject.transform.localPosition = new Vector3(0, 0, 0);
            puckTransform.transform.localPosition = new Vector3(0, 0, 0);

            puckGameObject.transform.position = position;
            puckTransform.localPosition = position;
        }
    }

    /// <summary>
    /// The new instance appears at the origin; Init_ballPrefab then moves whichever object the tag
    /// look-up returns.
    /// </summary>
    private void SpawnBall()
    {
        // Spawn new one
        Instantiate(ballPrefab, new Vector3(0,0,0), Quaternion.identity);

        Init_ballPrefab();
    }

	/// <summary>
	/// Both paddles are zeroed in world space, then given mirrored local spots: computer at x
	/// -0.13, z 0.67 and user at x 0.13, z -0.67. The touch targets take the user spot because,
	/// with no drag, UpdateGoalie sets the paddle to theTouchTarget every frame.
	/// </summary>
	private void ResetGame()
	{
		SoundManager.playSoundOnce("damn-it");
		
		Vector3 goaliePosition = new Vector3(0f, 0f, 0f);
		
		goalieUserTransform.position = goaliePosition;
		goalieComputerTransform.position = goaliePosition;

		goaliePosition.x = -0.13f;
		goaliePosition.y = 0.79f;
		goaliePosition.z = 0.67f;
		
		goalieComputerTransform.localPosition = goaliePosition;

		goaliePosition.x = 0.13f;
		goaliePosition.y = 0.79f;
		goaliePosition.z = -0.67f;
		
		goalieUserTransform.localPosition = goaliePosition;

        theTouchTarget = interpolated_theTouchTarget = goaliePosition;

        GameRunningFrameCounter = 0; 
		
		Lara_EyeLashes.active = false;

		ScoreMask.active = false;

		UpdateScoreAndMenuBasedOnOrientation();
		
		InitAnims();
	}

	/// <summary>
	/// animnum picks the clip: 0 to 4 are reactions that set Lara_mode to 1, and 5 returns to the
	/// long play clip with Lara_mode 0. For example, animnum 5 leaves the counter at 6, and OnGUI
	/// sets it back to 0 before the next call.
	/// </summary>
	private void IncrementAnimation()
	{
		if (Lara.gameObject.active == true)
		{
			if(animnum==0)
			{
				current_anim_name="yesYouGotIt";
			}
			if(animnum==1)
			{
				current_anim_name="AirHockey_Playing_short";
			}
			if(animnum==2)
			{
				current_anim_name="YogaNeckRoll";
			}
			if(animnum==3)
			{
				current_anim_name="PlayingAirHockeyAngry";
			}
			if(animnum==4)
			{
				current_anim_name="Scream";
			}
			if(animnum==5)
			{
				current_anim_name="AirHockey_Playing_Long";
			}
			Lara.animation.CrossFade(current_anim_name,0.4f);
		}

		if (Cat.gameObject.active == true)
		{
			current_anim_name="swiping_animeeple";
			Cat.animation.CrossFade(current_anim_name,0.4f);
		}

		if(animnum < 5)
		{
			Lara_mode=1;
		}
		else
		{
			Lara_mode=0;
		}

		animnum++;
	}

	/// <summary>
	/// Position and scale are the same in every branch; orientation only decides whether ScoreMask
	/// shows. In portrait with OrientationRatio 0, OrientationChanged is refilled, and while it
	/// stays above 0 CalibrateCamera keeps writing the camera pose.
	/// </summary>
	private void UpdateScoreAndMenuBasedOnOrientation()
	{
		Vector2 scale = new Vector2();

		if (OrientationWide)
		{
			ScoreMask.active = false;
			ScorePosition.x = 89.9123f;
			ScorePosition.y = 42.61975f;
			ScorePosition.z = 29.79414f;
			scale.x = 2f;
			scale.y = 2f;
		}
		else
		{
			ScoreMask.active = true;
			if (OrientationRatio == 1.5f)
			{
				ScorePosition.x = 89.9123f;
				ScorePosition.y = 42.61975f;
				ScorePosition.z = 29.79414f;
			}
			else
			{
				ScorePosition.x = 89.9123f;
				ScorePosition.y = 42.61975f;
				ScorePosition.z = 29.79414f;
			}

			if (OrientationRatio == 0f)
			{
				OrientationChanged = OrientationChangedCount;
			}
			scale.x = 2f;
			scale.y = 2f;
		}

		Scoreboard_Text.transform.position = ScorePosition;
		Scoreboard_Text.transform.localScale = scale;
	}

	/// <summary>
	/// Restores the saved gameplay pose as the target; Update eases the camera back toward it.
	/// </summary>
	private void FocusCameraOnGameplay()
	{
		Lara_EyeLashes.active = false;

		cameraGamePlayPositionVector3 = cameraGamePlayPositionSavedVector3;
		cameraGamePlayRotation = cameraGamePlayRotationSaved;

		UpdateScoreAndMenuBasedOnOrientation();
	}

	/// <summary>
	/// Update calls this every frame while Lara_mode is 1. The target keeps its x, moves to y 16.45
	/// and z 2.5, and is aimed at the lower neck from that target point. Update eases the rotation
	/// slowly, by 0.022 per frame.
	/// </summary>
	private void FocusCameraOnLara()
	{
		Vector2 scale = new Vector2();

		if (Lara.gameObject.active == true)
		{
			Lara_EyeLashes.active = true;
		}

		cameraGamePlayPositionVector3.z = 2.5f;
		cameraGamePlayPositionVector3.y = 16.45f;

		cameraGamePlayRotation.x = 0f;
		cameraGamePlayRotation.y = 0f;
		cameraGamePlayRotation.z = 0f;

		// The look direction is taken from the target position, not from the camera's current
		// position, so the final framing does not depend on how far the easing has got.
		relativePos = neckLowerTransform.position - cameraGamePlayPositionVector3;
		rotation = Quaternion.LookRotation(relativePos);
		cameraGamePlayRotation = rotation;

		ScoreMask.active = false;
		ScorePosition.x = 89.9123f;
		ScorePosition.y = 42.61975f;
		ScorePosition.z = 29.79414f;
		Scoreboard_Text.transform.position = ScorePosition;

		scale.x = 2f;
		scale.y = 2f;
		Scoreboard_Text.transform.localScale = scale;
	}

	/// <summary>
	/// Moves the target to x -13, y 16, z -70 and sets the rotation's x, y and z components
	/// directly; Update eases the camera there.
	/// </summary>
	private void FocusCameraOnMenu()
	{
		MenuText.active = true;

		UpdateMenuText();

		if (Lara.gameObject.active == true)
		{
			Lara_EyeLashes.active = true;
		}

		cameraGamePlayPositionVector3.x = -13f;
		cameraGamePlayPositionVector3.z = -70f;
		cameraGamePlayPositionVector3.y = 16f;

		cameraGamePlayRotation.x = 0f;
		cameraGamePlayRotation.y = 0.48f;
		cameraGamePlayRotation.z = 0f;
	}

	/// <summary>
	/// Destroying the puck stops goal scoring in Update and makes LateUpdate look at the camera.
	/// Lara_mode -1 makes OnGUI draw the Reset button.
	/// </summary>
	private void ShowMenu()
	{
		Destroy(puckGameObject);

		FocusCameraOnMenu();

		if (Lara.gameObject.active == true)
		{
			current_anim_name="HipHopMoves-RockSideSide";
			Lara.animation.CrossFade(current_anim_name,0.4f);
		}

		if (Cat.gameObject.active == true)
		{
			current_anim_name="swiping_animeeple";
			Cat.animation.CrossFade(current_anim_name,0.4f);
		}

		Lara_mode=-1;
	}

	/// <summary>
	/// Reverses ShowMenu: default clips, play mode, a new puck and the saved gameplay camera.
	/// </summary>
	private void EndMenu()
	{
		if (Lara.gameObject.active == true)
		{
			current_anim_name=AnimNames[0,DEFAULT];
			Lara.animation.CrossFade(current_anim_name,0.4f);
		}

		if (Cat.gameObject.active == true)
		{
			current_anim_name=AnimNames[1,DEFAULT];
			Cat.animation.CrossFade(current_anim_name,0.4f);
		}

		Lara_mode=0;
		SpawnBall();
		puckGameObject = GameObject.FindGameObjectWithTag ("Player");

		FocusCameraOnGameplay();
	}

	/// <summary>
	/// Nudges the camera target until marker Cube1 sits at viewport x and y near 0 and Cube3 at
	/// viewport y near 1. OnGUI calls it during play only while the target's x and rotation.y
	/// truncate to 0. The step size grows with the error: for example, Cube1 viewport x -0.05 is
	/// below -0.0425, so position.y rises by 0.04.
	/// </summary>
	private void CalibrateCamera()
	{
		if (Screen.width > Screen.height)
		{
			OrientationWide = true;
		}
		else
		{
			OrientationWide = false;
		}

		// A switch between landscape and portrait refills the OrientationChanged countdown, which
		// forces the pose write below.
		if (PreOrientationWide != OrientationWide)
		{
			OrientationChanged = OrientationChangedCount;
		}

		if (OrientationChanged > 0)
		{
			UpdateScoreAndMenuBasedOnOrientation();
		}

		PreOrientationWide = OrientationWide;

		// Corrections run only while OrientationRatio is 0; otherwise calibration is marked
		// finished.
		if (OrientationRatio == 0f)
		{
			CalibratingCamera = false;

			Cube1_screenpoint = Camera.main.WorldToViewportPoint(Cube1Transform.position);
			Cube3_screenpoint = Camera.main.WorldToViewportPoint(Cube3Transform.position);

			position = cameraGamePlayPositionVector3;
			eulerAngles = cameraGamePlayRotation.eulerAngles;

			if (Cube1_screenpoint.x < -0.01f)
			{
				if (Cube1_screenpoint.x < -0.082499996f)
				{
					position.y += 0.08f;
				}
				else if (Cube1_screenpoint.x < -0.0425f)
				{
					position.y += 0.04f;
				}
				else if (Cube1_screenpoint.x < -0.021199998f)
				{
					position.y += 0.02f;
				}
				else
				{
					position.y += 0.005f;
				}
				CalibratingCamera = true;
			}

			if (Cube1_screenpoint.x > 0.01f)
			{
				if (Cube1_screenpoint.x > 0.082499996f)
				{
					position.y -= 0.08f;
				}
				else if (Cube1_screenpoint.x > 0.0425f)
				{
					position.y -= 0.04f;
				}
				else if (Cube1_screenpoint.x > 0.021199998f)
				{
					position.y -= 0.02f;
				}
				else
				{
					position.y -= 0.005f;
				}
				CalibratingCamera = true;
			}

			// Cube1 viewport y outside ±0.002 moves the camera along z; values from 0.002 to 0.005
			// give the finest step of 0.001.
			if (Cube1_screenpoint.y > 0.002f)
			{
				if (Cube1_screenpoint.y > 0.033f)
				{
					position.z += 0.032f;
				}
				else if (Cube1_screenpoint.y > 0.017f)
				{
					position.z += 0.016f;
				}
				else if (Cube1_screenpoint.y > 0.009000001f)
				{
					position.z += 0.008f;
				}
				else if (Cube1_screenpoint.y > 0.0050000004f)
				{
					position.z += 0.004f;
				}
				else
				{
					position.z += 0.001f;
				}
				CalibratingCamera = true;
			}

			if (Cube1_screenpoint.y < -0.002f)
			{
				if (Cube1_screenpoint.y < -0.033f)
				{
					position.z -= 0.032f;
				}
				else if (Cube1_screenpoint.y < -0.017f)
				{
					position.z -= 0.016f;
				}
				else if (Cube1_screenpoint.y < -0.009000001f)
				{
					position.z -= 0.008f;
				}
				else if (Cube1_screenpoint.y < -0.0050000004f)
				{
					position.z -= 0.004f;
				}
				else
				{
					position.z -= 0.001f;
				}
				CalibratingCamera = true;
			}

			// Cube3 above the top edge lowers the pitch. For example, viewport y 1.5 fails every
			// inner test and takes the smallest 0.025-degree step.
			if (Cube3_screenpoint.y > 1.0055f)
			{
				if (Cube3_screenpoint.y > 16.339375f)
				{
					eulerAngles.x -= 0.8f;
				}
				else if (Cube3_screenpoint.y > 8.295375f)
				{
					eulerAngles.x -= 0.4f;
				}
				else if (Cube3_screenpoint.y > 4.273375f)
				{
					eulerAngles.x -= 0.2f;
				}
				else if (Cube3_screenpoint.y > 2.1316597f)
				{
					eulerAngles.x -= 0.1f;
				}
				else
				{
					eulerAngles.x -= 0.025f;
				}
				CalibratingCamera = true;
			}

			if (Cube3_screenpoint.y < 0.9995f)
			{
				if (Cube3_screenpoint.y < 16.241875f)
				{
					eulerAngles.x += 0.8f;
				}
				else if (Cube3_screenpoint.y < 8.245874f)
				{
					eulerAngles.x += 0.4f;
				}
				else if (Cube3_screenpoint.y < 4.2478747f)
				{
					eulerAngles.x += 0.2f;
				}
				else if (Cube3_screenpoint.y < 2.1189399f)
				{
					eulerAngles.x += 0.1f;
				}
				else
				{
					eulerAngles.x += 0.025f;
				}
				CalibratingCamera = true;
			}
		}
		else
		{
			CalibratingCamera = false;
		}

		// Any correction or pending orientation change is applied at once to the transform and to
		// the eased, target and saved copies, so there is no easing lag. x is forced to 0 and yaw
		// and roll are zeroed, which keeps OnGUI's entry test true for the next call.
		if (OrientationChanged > 0 || CalibratingCamera)
		{
			position.x = 0f;
			cameraTargetTransform.position = position;
			cameraGamePlayPositionSlerpVector3 = position;
			cameraGamePlayPositionVector3 = position;
			cameraGamePlayPositionSavedVector3 = position;

			eulerAngles.y = 0f;
			eulerAngles.z = 0f;
			cameraGamePlayRotation.eulerAngles = eulerAngles;
			cameraTargetTransform.rotation = cameraGamePlayRotation;
			cameraGamePlayRotationSlerp = cameraGamePlayRotation;
			cameraGamePlayRotationSaved = cameraGamePlayRotation;
		}
	}

	void Update()
	{
		print_string = string.Empty;

		// Cycles 0 to 29, one step per frame.
		if(++Counter0to29 > 29) Counter0to29 = 0;

        if (Lara_mode == 1)
        {
            FocusCameraOnLara();
        }

		// /////////////////////////////////
		if( (int)screenWidth != Screen.width || (int)screenHeight != Screen.height )
		{
			screenWidth  = Screen.width;
			screenHeight = Screen.height;

		}

        // Each frame the eased position covers 13% of the remaining way to the target.
        // Vector3.Slerp also blends direction from the origin, so the path curves rather than
        // running straight.
        cameraGamePlayPositionSlerpVector3 = Vector3.Slerp(cameraGamePlayPositionSlerpVector3, cameraGamePlayPositionVector3, 0.13f);

        cameraTargetTransform.position = cameraGamePlayPositionSlerpVector3;

        // During a reaction the camera turns slowly (0.022 per frame) toward the character;
        // otherwise it turns at 0.23 per frame.
        if (Lara_mode == 1)
        {
            cameraGamePlayRotationSlerp = Quaternion.Slerp(cameraGamePlayRotationSlerp, cameraGamePlayRotation,
                0.022f);
            cameraTargetTransform.rotation = cameraGamePlayRotationSlerp;
        }
        else
        {
            cameraGamePlayRotationSlerp = Quaternion.Slerp(cameraGamePlayRotationSlerp, cameraGamePlayRotation,
                0.23f);

            cameraTargetTransform.rotation = cameraGamePlayRotationSlerp;
        }

        // ///
        GameRunningFrameCounter++;

		if(initialized)
		{
			// /////////////////////////////////
			if(Lara_mode>0 && Lara.gameObject.active == true)
			{
					float f_clip_length=Lara.animation[current_anim_name].clip.length;
					float f_clip_time=Lara.animation[current_anim_name].time;
					
					if( f_clip_time > (f_clip_length*0.9f) ) 
					{
						if (Lara.gameObject.active == true)
						{
						current_anim_name=AnimNames[0,DEFAULT];
						Lara.animation.CrossFade(current_anim_name,0.4f);
						}

                        if (Cat.gameObject.active == true)
                        {
						current_anim_name=AnimNames[1,DEFAULT];
						Cat.animation.CrossFade(current_anim_name,0.4f);
                        }
						Lara_mode=0;
						SpawnBall();
						puckGameObject = GameObject.FindGameObjectWithTag ("Player");
					
						FocusCameraOnGameplay();
					}
			}
			// /////////////////////////////////

            if (toggle == 0)
            {
                toggle = 1;
            }
            else
            {
                toggle = 0;
            }

			// Paddle movement deltas are measured against the previous values before those values
			// are overwritten; LateUpdate writes pre_goalieUserVector3 again after UpdateGoalie
			// moves the paddle.
			if(puckGameObject!=null)
			{
				pre_puckTargetVector3 = current_puckTargetVector3;
				current_puckTargetVector3 = puckGameObject.transform.position;
				
				goalieComputerMovement = goalieComputerTransform.position - pre_goalieComputerVector3;
				goalieUserMovement = goalieUserTransform.position - pre_goalieUserVector3;

				pre_goalieComputerVector3 = goalieComputerTransform.position;
				pre_goalieUserVector3 = goalieUserTransform.position;
			}		
			
			// If the puck reference is gone, it is looked up again by tag each frame until one
			// exists.
			if (puckGameObject == null)
			{
				puckGameObject = GameObject.FindGameObjectWithTag ("Player");
				if (puckGameObject != null)
					{
						position = puckGameObject.transform.position;
						puckGameObject.transform.position = position;
					}
			}
			
			// puckTransform follows the puck 1.25 units lower. Its local z is checked against the
			// goal lines: above 0.985 scores for the user and below -0.964 for the character. The
			// award sets Lara_mode to 1, so when the character is active the reaction block above
			// spawns the next puck.
			if (puckGameObject != null)
			{
				position = puckGameObject.transform.position;
				
				position.y = position.y - 1.25f;
				
				puckTransform.position = position;
				
				if(puckTransform.localPosition.z > 0.985f)
				{
					// computer  destroy
					Destroy (puckGameObject);
					
					AwardPointToUser();
					
					// Moves the marker far off the table until a new puck appears.
					position.x = -10000.0f;
					
					puckTransform.position = position;
				}
				else
                if (puckTransform.localPosition.z < -0.964f) 
				{
                    // Lara! destroy it
					Destroy (puckGameObject);
					
					AwardPointToLara();
					
					position.x = -10000.0f;
					
					puckTransform.position = position;
				} 
			}
			
			// Set by the menu Reset button in OnGUI and handled here, so the puck is destroyed and
			// spawned again inside Update rather than during GUI events. The old puck goes at once,
			// so that SpawnBall's look-up by tag finds the new one.
			if ( button_Reset != 0 )
			{
				button_Reset = 0;
				ResetGame();
				puckGameObject = GameObject.FindGameObjectWithTag ("Player");
				DestroyImmediate (puckGameObject);
				SpawnBall();
				puckGameObject = GameObject.FindGameObjectWithTag ("Player");
			}
		}

		FPS_Update();
	}


	/// <summary>
	/// Adds timeScale/deltaTime for each call and returns the mean over the frames counted. For
	/// example, three frames of 0.02 s at timeScale 1 give accum 150 and 150 / 3 = 50. The caller
	/// increments frames first, so the division never sees 0.
	/// </summary>
	private float GetFps()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		
		return accum / frames;
	}


	/// <summary>
	/// Shows the FPS together with both debug strings, and restarts the averaging window once
	/// timeleft runs out. In the Windows editor it also sleeps 1 ms at a time, up to 10 times,
	/// while the measured rate is above 30, then always sleeps another 20 ms.
	/// </summary>
	private void FPS_Update()
	{
		frames++;

		float localfps = GetFps();

		text_fps = string.Format("{0:F2} fps", localfps); 

		this.guiText.text = text_fps + "\n" + debug_string + "\n" + debug_string2;
	
		if(timeleft <= 0.0)
		{
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}

        if ((Application.platform == RuntimePlatform.WindowsEditor))
		{
            int count=10;
            while (count>0)
            {
                if (localfps > 30)
                {
                    Thread.Sleep(1);
                }
                else
                {
                    count = 0;
                    break;
                }
                localfps = GetFps();
                count--;
            }
            Thread.Sleep(20);
        }
	}


	/// <summary>
	/// In the menu this draws the Reset button and a label. During play it runs CalibrateCamera
	/// only while the camera target sits at x 0 with no yaw, which is the pose CalibrateCamera
	/// itself writes. OnGUI can run more than once per frame, once for each GUI event.
	/// </summary>
	private void OnGUI()
	{
		if(Lara_mode==-1)
		{
		if(GUI.Button(new Rect(242, 20, 60, 28), "Reset"))
			{
                // Wraps animnum before IncrementAnimation so its index stays between 0 and 5.
                if (animnum > 5) 
				{
					animnum = 0;
				}
				
				IncrementAnimation();

				// EndMenu below already spawns a puck; the Update reset path then destroys the
				// object found by tag and spawns another.
				button_Reset = 1;

				Score_Lara = Score_User = 0;

				UpdateScoreboard();

				EndMenu();
			}

		GUILayout.Space(scaleMultiplier);

		GUILayout.Label("  Job Contender Game (c)2013 - prototype ms=" + System.DateTime.Now.Millisecond ); 
			
		}
		else
			if(Lara_mode==0)
			{
				if( ((int)cameraTargetTransform.position.x) == 0 )
				{
					if( ((int)cameraTargetTransform.rotation.y) == 0 )
					{
						CalibrateCamera();
					}
				}
			}
	}


	/// <summary>
	/// Moves current one turnSpeed step toward target only when target is outside the ±margin band.
	/// For example, current 0, target 5, speed 3.6 and margin 1.85 give 3.6, and the next call
	/// stays put. Keeping margin above half a step stops a step from overshooting past the band, so
	/// the value settles instead of flipping back and forth.
	/// </summary>
	private float TurnTowards(float current, float target, float turnSpeed, float margin)
	{
		if (target > current + margin)
			current += turnSpeed;
		else if (target < current - margin)
			current -= turnSpeed;		
		return current;
	}
    
    

    /// <summary>
    /// Clamps val into [min, max]; when min exceeds max, the result is min.
    /// </summary>
    private float LimitBounds(float val,float min,float max)
    {
        if(val > max) val = max;
        if (val < min) val = min;
        return val;
    }

	private float LimitMax(float val, float max)
	{
		if (val > max) val = max;
		return val;
	}

	/// <summary>
	/// Plays the side-hit sound only on the first clamp of a drag, and only when the absolute sizes
	/// differ by more than 0.005. For example, a paddle x of 0.30 clamped to 0.365 differs by 0.065
	/// and plays it.
	/// </summary>
	private void GoalieAgainstSide(float curValue, float preValue)
	{
		if ( goalieHitSide == 0 )
		{
			float diff_Magnitude = Mathf.Abs(Mathf.Abs(preValue) - Mathf.Abs(curValue));
			
			if(diff_Magnitude > 0.005f)
			{
				SoundManager.playSoundOnce("goalie_hit_side");
			}
		}
		
		++goalieHitSide;
	}

	/// <summary>
	/// Moves the user paddle from the mouse on desktop platforms or from touches on Android and
	/// iOS. Ends by updating the trailing lead averages and GoalieUserDirection.
	/// </summary>
	private void UpdateGoalie()
	{
        debug_string = string.Empty;

		if ( UnityEngine.Application.platform != RuntimePlatform.Android && UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer )
		{
			// The drag path runs only while the button is held and the mouse has moved since the
			// last frame. Holding still falls to the else branch, which drops the lead.
			if (Input.GetMouseButton(0) && pre_mousePosition != Input.mousePosition)
			{
                    debug_string = "mousedown";

					rayOrigin = Camera.main.ScreenPointToRay ( Input.mousePosition );
					
					// RaycastAll returns hits in no set order. Every hit is checked for the menu
					// sign until the table is found; setting i to hits.Length ends the loop.
					hits = Physics.RaycastAll(rayOrigin.origin,rayOrigin.direction,300f);
					
					int i = 0;
					
					if(hits.Length>0)
					{
						do
						{
                            hit = hits[i];

                            // The sign toggles the menu once a press, however the pointer
                            // moves over it while the button is held.
                            if (hit.collider.name == "MenuSign" && !menuSignPressed)
                            {
                                menuSignPressed = true;
                                if (Lara_mode == 0)
                                {
                                    ShowMenu();
                                }
                                else
                                {
                                    EndMenu();
                                }
                            }

							if( Lara_mode == 0 && hit.collider.name == "HockeyTableSurface")
							{
                                debug_string = "mouse->goalie";
								
								// Converts the world hit to paddle-local units. For example, hit x
								// 8.8 gives 0.2, and z -20 gives -0.5 + 0.015 = -0.485.
								theTouchTarget.x = hit.point.x / 44f;
								theTouchTarget.y = tableSurface_y; 
								theTouchTarget.z = hit.point.z / scaleMultiplier + fingerFudge;
								
								theTouchTarget.x = LimitBounds(theTouchTarget.x , tableBounds_left , tableBounds_right);
								theTouchTarget.z = LimitBounds(theTouchTarget.z , tableBounds_near , tableBounds_far);

								// The first frame of a drag snaps the paddle and clears the
								// smoothing state, so the lead starts from zero.
								if( pre_moving == 0 )
								{
									goalieUserTransform.localPosition = theTouchTarget;
									interpolated_x = interpolated_z = 0;
									pre_interpolated_x = pre_interpolated_z = 0;
								}
								else
								{
									// An exponential average of frame-to-frame motion, capped at
									// INTERPOLATED_MAX either way. The result is scaled by
									// elasticity to push the paddle ahead of the pointer. Example:
									// delta 0.02 from rest gives interpolated 0.01, then 0.005 × 8
									// = 0.04 lead.
									interpolated_x	= interpolated_x * 0.5f + (theTouchTarget.x - pre_theTouchTarget.x) * 0.5f;
									interpolated_x = LimitBounds(interpolated_x, -INTERPOLATED_MAX, INTERPOLATED_MAX);
									interpolated_theTouchTarget.x = (interpolated_x * 0.5f  +  pre_interpolated_x * 0.5f)
										/ 2.0f * (GoalieElasticity * 4f)  +  theTouchTarget.x;

									interpolated_z	= interpolated_z * 0.5f + (theTouchTarget.z - pre_theTouchTarget.z) * 0.5f;
									interpolated_z = LimitBounds(interpolated_z, -INTERPOLATED_MAX, INTERPOLATED_MAX);
									interpolated_theTouchTarget.z = (interpolated_z * 0.5f  +  pre_interpolated_z * 0.5f)
										/ 2.0f * (GoalieElasticity * 4f)  +  theTouchTarget.z;
									
									interpolated_theTouchTarget.y = theTouchTarget.y; //fixed
									
									// The led target is clamped separately from the raw one; a
									// clamp here means the paddle pressed against a side, which
									// calls GoalieAgainstSide.
									ftemp = LimitBounds(interpolated_theTouchTarget.x, tableBounds_left, tableBounds_right);
									if (ftemp != interpolated_theTouchTarget.x)
									{
										interpolated_theTouchTarget.x = ftemp;
										GoalieAgainstSide(goalieUserTransform.localPosition.x, interpolated_theTouchTarget.x);
									}

									ftemp = LimitBounds(interpolated_theTouchTarget.z, tableBounds_near, tableBounds_far);
									if (ftemp != interpolated_theTouchTarget.z)
									{
										interpolated_theTouchTarget.z = ftemp;
										GoalieAgainstSide(goalieUserTransform.localPosition.z, interpolated_theTouchTarget.z);
									}

									goalieUserTransform.localPosition = interpolated_theTouchTarget;
								}
								
								// Stored so the next frame's delta measures pointer motion, not
								// paddle motion.
								pre_theTouchTarget = theTouchTarget;
								
								++pre_moving;
								
								i = hits.Length; //skip other events
							}
							
						} while (++i < hits.Length);
					}
					
					pre_mousePosition = Input.mousePosition;
			}
			else
			{
				// When the drag ends the paddle settles on the raw target with no lead, and the
				// side-hit sound is armed again; the menu sign is armed once the button is up.
				pre_moving = 0;
				goalieUserTransform.localPosition = theTouchTarget;
				goalieHitSide = 0;
				if (!Input.GetMouseButton(0)) menuSignPressed = false;
			}
		}
		
		if ( UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || 
                    UnityEngine.Application.platform == RuntimePlatform.Android )
		{
			// iOS  touchscreen
			bool breakLoop = false;
			if (Input.touches.Length > 0)
			{
				foreach (Touch tch in Input.touches)
				{
					// A touch at the same spot as the last recorded one sets pre_moving to 0, so
					// the next moving touch snaps the paddle.
					if (pre_touchPosition != tch.position )
					{
						rayOrigin = Camera.main.ScreenPointToRay ( tch.position );
						
						hits = Physics.RaycastAll(rayOrigin.origin, rayOrigin.direction, 300f);

						int i = 0;
						if(hits.Length>0)
						{
							do
							{
								hit = hits[i];
								
								if(hit.collider.name == "MenuSign" && !menuSignPressed)
								{
									menuSignPressed = true;
									if(Lara_mode == 0)
									{
										ShowMenu();
									}
									else
									{
										EndMenu();
									}
								}
								
								// Sets the quit flag that LateUpdate acts on after its other work.
								if(hit.collider.name == "ExitSign" && UnityEngine.Application.platform != RuntimePlatform.WindowsEditor)
								{
									button_Quit = true;
								}
								
								if ( Lara_mode == 0 && hit.collider.name == "HockeyTableSurface")
								{
                                    debug_string = "touch->goalie";
									
									theTouchTarget.x = hit.point.x / 44f;
									theTouchTarget.y = tableSurface_y;
									theTouchTarget.z = hit.point.z / scaleMultiplier + fingerFudge;
									
									theTouchTarget.x = LimitBounds(theTouchTarget.x, tableBounds_left, tableBounds_right);
									theTouchTarget.z = LimitBounds(theTouchTarget.z, tableBounds_near, tableBounds_far);
									
									if( pre_moving == 0 )
 									{
										goalieUserTransform.localPosition = theTouchTarget;
										interpolated_x = interpolated_z = 0;
										pre_interpolated_x = pre_interpolated_z = 0;
									}
									else
									{
										// Same averaging as the mouse path but with elasticity ×
										// 6. For example, a delta of 0.02 from rest gives
										// interpolated 0.01 and a lead of 0.0025 × 12 = 0.03.
										interpolated_x	= interpolated_x * 0.5f + (theTouchTarget.x - pre_theTouchTarget.x) * 0.5f;
										interpolated_x = LimitBounds(interpolated_x, -INTERPOLATED_MAX, INTERPOLATED_MAX);
                                        interpolated_theTouchTarget.x = (interpolated_x * 0.5f + pre_interpolated_x * 0.5f)
											/ 2.0f * (GoalieElasticity * 6f)  +  theTouchTarget.x;
										
										interpolated_z	= interpolated_z * 0.5f + (theTouchTarget.z - pre_theTouchTarget.z) * 0.5f;
										interpolated_z = LimitBounds(interpolated_z, -INTERPOLATED_MAX, INTERPOLATED_MAX);
                                        interpolated_theTouchTarget.z = (interpolated_z * 0.5f + pre_interpolated_z * 0.5f)
											/ 2.0f * (GoalieElasticity * 6f)  +  theTouchTarget.z;
										
										interpolated_theTouchTarget.y = theTouchTarget.y; //fixed
										
										ftemp = LimitBounds(interpolated_theTouchTarget.x, tableBounds_left, tableBounds_right);
										if (ftemp != interpolated_theTouchTarget.x)
										{
											interpolated_theTouchTarget.x = ftemp;
											GoalieAgainstSide(goalieUserTransform.localPosition.x, interpolated_theTouchTarget.x);
										}
										
										ftemp = LimitBounds(interpolated_theTouchTarget.z, tableBounds_near, tableBounds_far);
										if (ftemp != interpolated_theTouchTarget.z)
										{
											interpolated_theTouchTarget.z = ftemp;
											GoalieAgainstSide(goalieUserTransform.localPosition.z, interpolated_theTouchTarget.z);
										}
										
										goalieUserTransform.localPosition = interpolated_theTouchTarget;
									}
									
									pre_theTouchTarget = theTouchTarget;
									
									++pre_moving;
									
									i = hits.Length; //skip other events
									
									// Only the first touch that reaches the table moves the paddle
									// in a frame.
									breakLoop = true; //break out the figer loop
									break;
								}
								
							} while (++i < hits.Length);
						}
						
						pre_touchPosition = tch.position;
					}
					else
					{
						pre_moving = 0;
					}
					
					if(breakLoop == true) break; //break out the figer loop
				}
			}
			else
			{
				// With no touches, the paddle settles on its raw target, and both the side-hit
				// sound and the menu sign are rearmed.
				pre_moving = 0;
				goalieUserTransform.localPosition = theTouchTarget;
				goalieHitSide = 0;
				menuSignPressed = false;
			}
		} 

		// Runs after either input path: each trailing value moves halfway to its smoothed delta.
		// For example, 0 and 0.01 give 0.005.
		pre_interpolated_x = (pre_interpolated_x + interpolated_x)/2f;
		pre_interpolated_z = (pre_interpolated_z + interpolated_z)/2f;
	
		GoalieUserDirection = interpolated_theTouchTarget;
		GoalieUserDirection.x -= pre_interpolated_x;
		GoalieUserDirection.z -= pre_interpolated_z;
	}



	/// <summary>
	/// Counts the user's point and picks a reaction clip by LaraAnimCountLose, which cycles 0 to 9
	/// (9 becomes 10, then 0). Lara_mode 1 turns the camera toward the character and spawns the
	/// next puck when the clip nears its end.
	/// </summary>
	private void AwardPointToUser()
	{
		Score_User++;

		UpdateScoreboard();

		if (Lara.gameObject.active == true)
		{
			if(LaraAnimCountLose==0)
			{
				current_anim_name="yesYouGotIt";
			}
			if(LaraAnimCountLose==1)
			{
				current_anim_name="Scream";
			}
			if(LaraAnimCountLose==1)
			{
				current_anim_name="AngryStomp";
			}
			if(LaraAnimCountLose==2)
			{
				current_anim_name="Clap";
			}
			if(LaraAnimCountLose==3)
			{
				current_anim_name="EveryDayMotions-DuhHeadSmack";
			}
			if(LaraAnimCountLose==4)
			{
				current_anim_name="EveryDayMotions-NoShakeHeadSmall";
			}
			if(LaraAnimCountLose==5)
			{
				current_anim_name="GetOuttaHere";
			}
			if(LaraAnimCountLose==6)
			{
				current_anim_name="PlayingAirHockeyTaunting";
			}
			if(LaraAnimCountLose==7)
			{
				current_anim_name="Stressed";
			}
			if(LaraAnimCountLose==8)
			{
				current_anim_name="Tantrum";
			}
			if(LaraAnimCountLose==9)
			{
				current_anim_name="YogaNeckRoll";
			}
			
			Lara.animation.CrossFade(current_anim_name,0.4f);
		}

		if (Cat.gameObject.active == true)
		{
        }

		Lara_mode=1;

		SoundManager.playSoundOnce("puck_hit_goal2");

		if(++LaraAnimCountLose > 9) LaraAnimCountLose = 0;
	}
	
	/// <summary>
	/// Counts the character's point and picks a celebration by LaraAnimCountGain, which cycles 0 to
	/// 9. As with the user's point, Lara_mode 1 drives the camera and the respawn.
	/// </summary>
	private void AwardPointToLara()
	{
		Score_Lara++;

		UpdateScoreboard();

		if (Lara.gameObject.active == true)
		{
			if(LaraAnimCountGain==0)
			{
				current_anim_name="Bow";
			}
			if(LaraAnimCountGain==1)
			{
				current_anim_name="InvoluntaryReactions-LaughHandOverMouth";
			}
			if(LaraAnimCountGain==2)
			{
				current_anim_name="V4Monroe-MonroeTurn";
			}
			if(LaraAnimCountGain==3)
			{
				current_anim_name="VideoGamesCelebration";
			}
			if(LaraAnimCountGain==4)
			{
				current_anim_name="Wave";
			}
			if(LaraAnimCountGain==5)
			{
				current_anim_name="InvoluntaryReactions-WipeFaceWithArm";
			}
			if(LaraAnimCountGain==6)
			{
				current_anim_name="InvoluntaryReactions-LaughHowl";
			}
			if(LaraAnimCountGain==7)
			{
				current_anim_name="HipHopMoves-JumpSnake";
			}
			if(LaraAnimCountGain==8)
			{
				current_anim_name="EveryDayMotions-YesBigNod";
			}
			if(LaraAnimCountGain==9)
			{
				current_anim_name="YogaNeckRoll";
			}
			
			Lara.animation.CrossFade(current_anim_name,0.4f);
		}
		
		if (Cat.gameObject.active == true)
		{
        }

		Lara_mode=1;

		SoundManager.playSoundOnce("puck_hit_goal2");

		if(++LaraAnimCountGain > 9) LaraAnimCountGain = 0;
	}



} //class
