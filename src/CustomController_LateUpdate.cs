/*
 * Does the per-frame work after Update. LateUpdate moves the user paddle from input, grows its
 * capsule collider on fast moves, and steers a smoothed look point toward the puck, the paddle or
 * the camera. It then turns the character's or cat's neck, head and eyes toward that point. It
 * runs after animation is evaluated, so bone rotations set here override the playing clip for that
 * frame. WonGame, LostBall and SetGameOver stop time through Time.timeScale and record the game
 * state.
 */
using System;
using UnityEngine;

#pragma warning disable 0618

public partial class CustomController
{
	private const float turnSpeedRatio = 3.6f; //this is the rotate degree speed of the lookIK target...  smaller is slower IK speed
	/// <summary>
	/// Caps both stop-frame counters at 101 so they cannot grow without bound.
	/// </summary>
	private const int nostopCountMax = 100;

	private void LateUpdate() 
	{
		if(initialized)
		{			
			if(puckGameObject == null)
			{
				lookTargetTransform = cameraTargetTransform;
			}

				UpdateGoalie();

				//goalie-user
				current_goalieUserVector3 = goalieUserTransform.position;
				
				// pre_goalieUserVector3 was set in Update before UpdateGoalie ran, so these
				// differences measure this frame's input move. For example, dx 0.2 and dz 0.1
				// average 0.15, and magnitude is 0.15 × 82 + 1 = 13.3.
				difference_x = Mathf.Abs( Mathf.Abs(pre_goalieUserVector3.x) - Mathf.Abs(current_goalieUserVector3.x) );
				difference_z = Mathf.Abs( Mathf.Abs(pre_goalieUserVector3.z) - Mathf.Abs(current_goalieUserVector3.z) );

				averagexz = ( difference_x + difference_z ) / 2.0f;
				magnitude = averagexz * 82f + 1.0f;

				if(magnitude > MAX_MAGNITUDE) magnitude = MAX_MAGNITUDE;

				movementThisStep = current_goalieUserVector3 - pre_goalieUserVector3;

				movementSqrMagnitude = movementThisStep.sqrMagnitude;

				// pre_moving > 1 skips the first drag frames, which have no speed yet. A fast move
				// grows your paddle's capsule by height and radius.
				if (movementSqrMagnitude > sqrMinimumExtent && pre_moving > 1)
				{
					movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);

					movementThisStep.y = 0f;

					// For magnitude 13.3 the capsule gains 0.0466 in height and 0.0049 in radius,
					// capped at 0.4 and 0.1.
					height	= goalieUserCapsuleCollider_OriginalHeight + (magnitude * 0.0035f); //add height and radius to make a nice collider...
					radius	= goalieUserCapsuleCollider_OriginalRadius + (magnitude * 0.00037f);

					if(height > 0.4f) height = 0.4f;
					if(radius > 0.1f) radius = 0.1f;

					goalieUserCapsuleCollider.height = height;
					goalieUserCapsuleCollider.radius = radius;
				}

				// look_IK_bone angle interpolation
				turnSpeed = turnSpeedRatio;
				// Inside the x dead band the speed drops from 3.6 to 2.7 and the margin becomes
				// 2.075. z then moves at three times that speed (10.8 or 8.1) and is kept at or
				// below 27.
				margin = (turnSpeed * 0.5f) + 0.05f; 

    
				//smooth out movement back and forth movement x
				if (lookTargetTransform.position.x > (lookInterpolatedVector3.x-margin) && lookTargetTransform.position.x < (lookInterpolatedVector3.x+margin)) 
				{
					turnSpeed = turnSpeed * 0.75f;
					margin = (turnSpeed * 0.75f) + 0.05f; 
				}

				lookInterpolatedVector3.x = TurnTowards(lookInterpolatedVector3.x, lookTargetTransform.position.x, turnSpeed, margin);

				turnSpeed = turnSpeed * 3.0f;
				margin = (turnSpeed * 0.5f) + 0.05f;

				lookInterpolatedVector3.z = TurnTowards(lookInterpolatedVector3.z, lookTargetTransform.position.z, turnSpeed, margin);
               
				if (lookInterpolatedVector3.z > 27f)
				{
					lookInterpolatedVector3.z = 27f;
				}

				//smoothout output for head look...
				lookSlerpVector3 = Vector3.Slerp(lookSlerpVector3, lookInterpolatedVector3, 0.3f);

				// //////////////// headlook
                debug_string2 = string.Empty;
				
				if(puckGameObject!=null)
				{
					pos1 = puckTargetTransform.position;
					pos2 = pre_puckTargetVector3;
					lookTargetTransform = puckGameObject.transform;

					// The puck counts as stopped when neither x nor z speed exceeds 0.12. After 26
					// still frames the eyes follow the user paddle while it moves, and they switch
					// to the camera once it has been idle for more than 36 frames.
					Vector3 f_vel = puckGameObject.rigidbody.velocity;
						if(Mathf.Abs(f_vel.x) > 0.12f || Mathf.Abs(f_vel.z) > 0.12f)
					{
						numFramesSinceStoppedMoving_puck = 0;
					}
					else
					{
						if(++numFramesSinceStoppedMoving_puck > nostopCountMax)
						{
							numFramesSinceStoppedMoving_puck = nostopCountMax+1;
						}

						// pos1 and pos2 here only feed debug_string2.
						pos1 = goalieUserTransform.localPosition;
						pos2 = pre_goalieUserVector3;

                        debug_string2 = pos1.x + " " + pos2.x;
						if(numFramesSinceStoppedMoving_puck > 26)
						{
							if(goalieUserTransform.position != pre_goalieUserVector3) // updating user look
							{
								numFramesSinceStoppedMoving_goalieUser = 0;
								lookTargetTransform = goalieUserTransform;
							}
							else
							{
								if(++numFramesSinceStoppedMoving_goalieUser > nostopCountMax)
								{
									numFramesSinceStoppedMoving_goalieUser = nostopCountMax+1;
								}

								if(numFramesSinceStoppedMoving_goalieUser > 36)
								{
									lookTargetTransform = cameraTargetTransform;
								}
								else
								{
									lookTargetTransform = goalieUserTransform;
								}
							}
						}
					}
				}
				else
				{
					lookTargetTransform = cameraTargetTransform;
				}

				// Updated after the comparisons above so the next frame measures its own move.
				pre_goalieUserVector3 = goalieUserTransform.position;
		
				// In play mode the neck blends 68% and the head 80% of the way toward the look
				// point each frame. In landscape the eyes aim at the look target itself. In
				// portrait they copy the last computed rotation, which is the head aim in play
				// mode and the hips aim otherwise.
				if (Lara.gameObject.active == true)
				{
					relativePos = lookSlerpVector3 - hipsTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
        
					if(Lara_mode==0)
					{
					relativePos = lookSlerpVector3 - neckLowerTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
					neckLowerTransform.rotation = Quaternion.Slerp(neckLowerTransform.rotation, rotation, 0.68f);
        
					relativePos = lookSlerpVector3 - headTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
					headTransform.rotation = Quaternion.Slerp(headTransform.rotation, rotation, 0.8f);
					}
        
					if (OrientationWide)
					{
					relativePos = lookTargetTransform.position - eyeLeftTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
					eyeLeftTransform.rotation = rotation;
        
					relativePos = lookTargetTransform.position - eyeRightTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
					eyeRightTransform.rotation = rotation;
					}
					else
					{
					eyeLeftTransform.rotation = rotation;
					eyeRightTransform.rotation = rotation;
					}

					if(Lara_mode==1)
					{
						// During a reaction the eyes switch every half second of the system clock
						// between the camera and the head's own rotation.
						if(System.DateTime.Now.Millisecond > 500 )
						{
							relativePos = cameraTargetTransform.position - eyeLeftTransform.transform.position;
							rotation	= Quaternion.LookRotation(relativePos);
							eyeLeftTransform.rotation = rotation;
							
							relativePos = cameraTargetTransform.position - eyeRightTransform.transform.position;
							rotation	= Quaternion.LookRotation(relativePos);
							eyeRightTransform.rotation = rotation;
						}
						else
						{	//joy
							eyeLeftTransform.rotation = headTransform.rotation;
							eyeRightTransform.rotation = headTransform.rotation;
						}
					}
				}

				if (Cat.gameObject.active == true)
				{
					//cat
					relativePos = lookSlerpVector3 - CatHipsTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
        
					if(Lara_mode==0)
					{
					relativePos = lookSlerpVector3 - CatNeckLowerTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
					CatNeckLowerTransform.rotation = Quaternion.Slerp(CatNeckLowerTransform.rotation, rotation, 0.74f);
            
					relativePos = lookSlerpVector3 - CatHeadTransform.transform.position;
					rotation	= Quaternion.LookRotation(relativePos);
					// A Slerp factor of 1 returns the full target rotation; the cat's head is then
					// pitched a further 21 degrees down.
					rotation = Quaternion.Slerp(CatHeadTransform.rotation, rotation, 1f);
					eulerAngles = rotation.eulerAngles;
					eulerAngles.x = eulerAngles.x + 21f;
					rotation.eulerAngles = eulerAngles;
					CatHeadTransform.rotation = rotation;
					}
				}

                if (button_Quit)
                {
                    Application.Quit();
                }
        } //if(initialized)
	} //late update






	/// <summary>
	/// A timeScale of 0 stops physics and any motion scaled by Time.deltaTime.
	/// </summary>
	public void WonGame()
	{
		// You win!
		
		Time.timeScale = 0;
		
		gameState = GameState.won;
	}
	
	public void LostBall()
	{
		
		// Counts objects tagged "Player"; with one or none left, the game ends.
		int ballsInScene = GameObject.FindGameObjectsWithTag("Player").Length;

		if (ballsInScene <= 1)
		{
			SetGameOver();
		}
	}
	
	public void SetGameOver()
	{
		// You lose -- you clicked on a cube or let the ball fall
		Time.timeScale = 0;
		gameState = GameState.lost;
	}


} //class
