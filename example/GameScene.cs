/*
 * Build assembles a fresh scene in a fixed order: first the camera object carrying the audio, GUI
 * text, sound, particle and CustomController components. Then come the table with its paddles,
 * puck follower, puck target and two cubes, followed by the score, the menu text and the signs,
 * then Lara's and the cat's rigs, and last the puck prefab. Most objects made along the way are
 * written both into a CustomController or IK field and into a GameScene field, so the game and its
 * callers hold the same references. Frames advances the host by fixed steps, and Puck and PixelOf
 * read the running scene back.
 */
using UnityEngine;

/// <summary>
/// The host's part: builds with the stand-in engine the scene that the game's public fields and
/// look-ups need. Lara plays by default; with the cat, ArmIK_Cat holds the computer's paddle and
/// Lara, without her ArmIK, stays to react to goals.
/// </summary>
public class GameScene
{
	/// <summary>
	/// One thirtieth of a second, about 0.0333 s; each frame that Frames runs advances the host by
	/// exactly this step.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public CustomController Controller;
	public ParticleManager Particles;
	public AudioSource Audio;
	public GameObject Camera, Lara, Cat, MenuText, MenuSign, ExitSign, PuckPrefab;
	public Transform UserPaddle, ComputerPaddle, LaraWrist, CatHand, LaraHead, LaraEye;
	public ExecutionOrderController LaraOrder, CatOrder;

	/// <summary>
	/// With a null parent the local position is also the world position, since Transform.position
	/// returns localPosition when there is no parent.
	/// </summary>
	static GameObject Part(string name, Transform parent, Vector3 localPosition)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent;
		part.transform.localPosition = localPosition;
		return part;
	}

	/// <summary>
	/// Signs are roots scaled 10 by 8 by 8 with a Collider; the two are placed as mirror images
	/// across x = 0.
	/// </summary>
	static GameObject Sign(string name, Vector3 position)
	{
		GameObject sign = Part(name, null, position);
		sign.transform.localScale = new Vector3(10f, 8f, 8f);
		sign.AddComponent<Collider>();
		return sign;
	}

	public static GameScene Build(bool cat)
	{
		// Host.NewScene must come before any object is made, because each GameObject constructor
		// adds itself to Host.objects.
		Host.NewScene();
		GameScene s = new GameScene();

		s.Camera = new GameObject("Main Camera");
		// PixelOf goes through Camera.main, which finds the camera by this tag.
		s.Camera.tag = "MainCamera";
		s.Camera.AddComponent<Camera>();
		s.Audio = s.Camera.AddComponent<AudioSource>();
		s.Camera.AddComponent<GUIText>();
		s.Camera.AddComponent<SoundManager>();
		s.Particles = s.Camera.AddComponent<ParticleManager>();
		s.Particles.moveThis = new GameObject("ParticleMarker");
		s.Particles.createThis = new GameObject[] { new GameObject("Sparks"), new GameObject("Smoke") };
		// The effects go to Host.MakePrefab like the puck; GameObject.Find and the tag look-ups
		// skip any object whose prefab flag is set.
		foreach (GameObject effect in s.Particles.createThis) Host.MakePrefab(effect);
		CustomController c = s.Controller = s.Camera.AddComponent<CustomController>();
		// Both targets start on the camera itself, and Lara's eye test expects lookTargetTransform
		// to return to this transform once play is quiet.
		c.cameraTargetTransform = c.lookTargetTransform = s.Camera.transform;

		// The table is 44 across and 80 along; paddles and puck follower move in its local units.
		Transform table = new GameObject("HockeyTable").transform;
		table.localScale = new Vector3(44f, 1f, 40f);
		Part("HockeyTableSurface", table, new Vector3(0f, 0f, 0f)).AddComponent<Collider>().transform.localScale = new Vector3(1f, 0.01f, 2f);
		// With the table's scale, this local (0.13, 0.79, -0.67) is world (5.72, 0.79, -26.8) on
		// your side; the computer paddle below is its mirror at (-5.72, 0.79, 26.8).
		GameObject user = Part("GoalieUser", table, new Vector3(0.13f, 0.79f, -0.67f));
		user.transform.localScale = new Vector3(0.1f, 1f, 0.1f);
		c.goalieUserCapsuleCollider = user.AddComponent<CapsuleCollider>();
		c.goalieUserCapsuleCollider.height = 0.2f;
		c.goalieUserCapsuleCollider.radius = 0.05f;
		c.goalieUserTransform = s.UserPaddle = user.transform;
		c.goalieComputerTransform = s.ComputerPaddle = Part("GoalieComputer", table, new Vector3(-0.13f, 0.79f, 0.67f)).transform;
		c.puckTransform = Part("PuckFollower", table, new Vector3(0f, 0f, 0f)).transform;
		c.puckTargetTransform = Part("PuckTarget", table, new Vector3(0f, 0f, 0f)).transform;
		// Cube1 lands at world (-22, 0, -40), the near left corner, and Cube3 at (0, 0, 40), the
		// middle of the far edge; the calibration test expects the camera to settle with Cube1 at
		// viewport (0, 0) and Cube3 at the top.
		c.Cube1Transform = Part("Cube1", table, new Vector3(-0.5f, 0f, -1f)).transform;
		c.Cube3Transform = Part("Cube3", table, new Vector3(0f, 0f, 1f)).transform;

		Part("score", null, new Vector3(0f, 0f, 0f)).AddComponent<exSpriteFont>();
		s.MenuText = Part("MenuText", null, new Vector3(0f, 0f, 0f));
		c.MenuText = s.MenuText.AddComponent<exSpriteFont>();
		s.MenuText.active = false;
		c.ScoreMask = new GameObject("ScoreMask");
		s.MenuSign = Sign("MenuSign", new Vector3(32f, 2f, 20f));
		c.MenuSign = s.MenuSign.transform;
		s.ExitSign = Sign("ExitSign", new Vector3(-32f, 2f, 20f));

		s.Lara = c.Lara = Part("Lara", null, new Vector3(0f, -10f, 55f));
		s.Lara.AddComponent<Animation>();
		Transform lara = s.Lara.transform;
		c.hipsTransform = Part("Hips", lara, new Vector3(0f, 10f, 0f)).transform;
		c.neckLowerTransform = Part("NeckLower", lara, new Vector3(0f, 20f, 0f)).transform;
		c.headTransform = s.LaraHead = Part("Head", lara, new Vector3(0f, 23f, 0f)).transform;
		c.eyeLeftTransform = s.LaraEye = Part("EyeLeft", lara, new Vector3(-0.5f, 23.5f, -1f)).transform;
		c.eyeRightTransform = Part("EyeRight", lara, new Vector3(0.5f, 23.5f, -1f)).transform;
		c.Lara_EyeLashes = Part("EyeLashes", lara, new Vector3(0f, 23.6f, -1f));
		// Each joint is parented to the one before it, so the offsets add up: with no rotations
		// the wrist starts at (0, -10, 55) + (-3, 18, -1) + (-1, -6, -15) + (0, -2, -16) = (-4, 0,
		// 23).
		AimArm arm = new AimArm();
		arm.shoulder = Part("Shoulder", lara, new Vector3(-3f, 18f, -1f)).transform;
		arm.elbow = Part("Elbow", arm.shoulder, new Vector3(-1f, -6f, -15f)).transform;
		arm.wrist = s.LaraWrist = Part("Wrist", arm.elbow, new Vector3(0f, -2f, -16f)).transform;
		if (!cat)
		{
			// In cat mode LaraOrder stays null and Lara gets no IK component, though her arm
			// joints are still built.
			s.LaraOrder = s.Lara.AddComponent<ExecutionOrderController>();
			ArmIK ik = s.Lara.AddComponent<ArmIK>();
			ik.arms = new AimArm[] { arm };
			ik.characterTransform = lara;
			ik.GoalieComputerTransform = c.goalieComputerTransform;
			ik.PuckTransform = c.puckTransform;
		}

		s.Cat = c.Cat = Part("Cat", null, new Vector3(0f, -10f, 55f));
		s.Cat.AddComponent<Animation>();
		Transform catBody = s.Cat.transform;
		c.CatHipsTransform = Part("CatHips", catBody, new Vector3(0f, 4f, 0f)).transform;
		c.CatNeckLowerTransform = Part("CatNeckLower", catBody, new Vector3(0f, 7f, -2f)).transform;
		c.CatHeadTransform = Part("CatHead", catBody, new Vector3(0f, 9f, -3f)).transform;
		AimArm_Cat paw = new AimArm_Cat();
		paw.shoulder = Part("CatShoulder", catBody, new Vector3(-3f, 6f, -1f)).transform;
		paw.elbow = Part("CatElbow", paw.shoulder, new Vector3(0f, -1f, -2f)).transform;
		paw.wrist = Part("CatWrist", paw.elbow, new Vector3(0f, -2f, -15f)).transform;
		// The paw has one joint more than Lara's arm; with no rotations its hand starts at world
		// (-3, -8, 22).
		paw.hand = s.CatHand = Part("CatHand", paw.wrist, new Vector3(0f, -1f, -15f)).transform;
		s.CatOrder = s.Cat.AddComponent<ExecutionOrderController>();
		ArmIK_Cat catIK = s.Cat.AddComponent<ArmIK_Cat>();
		catIK.arms = new AimArm_Cat[] { paw };
		catIK.characterTransform = catBody;
		catIK.GoalieComputerTransform = c.goalieComputerTransform;
		catIK.PuckTransform = c.puckTransform;
		// The cat is built in both modes and only its active flag differs; while it is inactive,
		// it and its children fail InScene, so look-ups by name or tag miss them.
		s.Cat.active = cat;

		s.PuckPrefab = new GameObject("Puck");
		s.PuckPrefab.tag = "Player";
		s.PuckPrefab.AddComponent<Rigidbody>();
		s.PuckPrefab.AddComponent<Ball>();
		Host.MakePrefab(s.PuckPrefab);
		c.ballPrefab = s.PuckPrefab.transform;
		return s;
	}

	/// <summary>
	/// Searched again on every read, so it is null whenever no in-scene object carries the Player
	/// tag.
	/// </summary>
	public GameObject Puck { get { return GameObject.FindGameObjectWithTag("Player"); } }

	public void Frames(int count)
	{
		// Stops early once the game sets Application.quit, so fewer than count frames may run.
		for (int i = 0; i < count && !Application.quit; i++) Host.RunFrame(FrameTime);
	}

	// The screen pixel at which a world point shows, y counting up from the bottom.
	public static Vector3 PixelOf(Vector3 world)
	{
		// Viewport coordinates are scaled to pixels, and z keeps the depth, which is positive in
		// front of the camera; for example, viewport (0.5, 0.25) on a 1024 by 768 screen is pixel
		// (512, 192).
		Vector3 v = UnityEngine.Camera.main.WorldToViewportPoint(world);
		return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
	}
}
