/*
 * Slides its own object along fixed paths with frame-based acceleration: a bar moves vertically
 * between y 0 and y -0.1, and two horizontal pairs move the object 0.7 units left or right of its
 * starting x and back. StartTransition enables the component and picks the action; Update then
 * moves the object each frame until it passes the target, snaps it there, resets acceleration to
 * 0.5 and disables itself. Start must run first, since it records the transform and the home x.
 */
using UnityEngine;


[System.Serializable]
public class TransitionHandler : MonoBehaviour 
{
	public static int NONE = -1;
	public static int BRING_DW_BAR = 1;
	/// <summary>
	/// BRING_UP_BAR and IN_TRANSITION have no initializer, so both are 0; one is compared with
	/// currentAction and the other with transitionState.
	/// </summary>
	public static int BRING_UP_BAR;
	public static int IN_TRANSITION;
	public static int MOVE_RIGHT_TITLE = 2;
	public static int MOVE_LEFT_TITLE = 3;
	public static int MOVE_RIGHT_RAN = 4;
	public static int MOVE_LEFT_RAN = 5;

	public int transitionState = NONE;
	private int currentAction = NONE;
	private float acceleration = 0.5f;
	/// <summary>
	/// World x captured in Start; every horizontal target is measured from it.
	/// </summary>
	private float defaultXPos;
	
	private Transform objectTransform;


	public virtual void Start () 
	{
		objectTransform = transform;
		defaultXPos = objectTransform.position.x;
 	}
	
	/// <summary>
	/// The collider is switched off for the move; only the MOVE_LEFT_TITLE branch in Update turns
	/// it back on.
	/// </summary>
	public virtual void StartTransition ( int action ) 
 	{
		enabled = true;
 		transitionState = IN_TRANSITION;
		currentAction = action;
		if(collider != null)
			collider.enabled = false;
 	}


	public virtual void Update () 
	{
		float tempDeltaTime;

		tempDeltaTime = Time.deltaTime;
		// Caps the step at 0.0625 s so one slow frame cannot carry the object a long way at once.
		if(tempDeltaTime >= 0.0625f)
			tempDeltaTime = 0.0625f;

		if(transitionState == IN_TRANSITION)
		{
			if(currentAction == BRING_UP_BAR)
			{
				if(objectTransform.position.y < 0)
				{
					// Acceleration shrinks here, so the rise slows; with dt 0.0625 it drops by
					// 0.03515625, from 0.5 to 0.46484375 on the first frame. If y is already at or
					// above 0 nothing moves and the component stays enabled in IN_TRANSITION.
					acceleration -= (tempDeltaTime * tempDeltaTime)+((tempDeltaTime*0.5f));
                   	objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + ((tempDeltaTime)*PlayerHandler.FALL_FACTOR*acceleration), objectTransform.position.z);
					if( (objectTransform.position.y ) >= 0 )
					{
						enabled = false;		
						transitionState = NONE;
						currentAction = NONE;
						acceleration = 0.5f;			
						objectTransform.position = new Vector3(objectTransform.position.x, 0, objectTransform.position.z);
					}
				}
			}
			else if(currentAction == BRING_DW_BAR)
			{
				if(objectTransform.position.y > -0.1f)
				{
					// With dt 0.0625 acceleration grows by 0.12890625 per frame, so the drop
					// speeds up until y passes -0.1 and is clamped there.
					acceleration += (tempDeltaTime * tempDeltaTime)+((tempDeltaTime*2));
                   	objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y - ((tempDeltaTime)*PlayerHandler.FALL_FACTOR*acceleration), objectTransform.position.z);
					if( (objectTransform.position.y ) <= -0.1f ){
						enabled = false;		
						transitionState = NONE;
						currentAction = NONE;
						acceleration = 0.5f;			
						objectTransform.position = new Vector3(objectTransform.position.x, -0.1f, objectTransform.position.z);
					}
				}
			}
			else if(currentAction == MOVE_LEFT_TITLE)
			{
				if(objectTransform.position.x > defaultXPos-0.7f)
				{
					// Fastest growth of all actions, 6dt² + 8dt, which adds 0.5234375 per capped
					// frame.
					acceleration += (tempDeltaTime * tempDeltaTime * 6)+((tempDeltaTime*8));
                   	objectTransform.position = new Vector3(objectTransform.position.x - ((tempDeltaTime)*PlayerHandler.FALL_FACTOR*acceleration), objectTransform.position.y, objectTransform.position.z);
					if( (objectTransform.position.x ) <= defaultXPos-0.7f )
					{
						enabled = false;		
						transitionState = NONE;
						currentAction = NONE;
						acceleration = 0.5f;			
						objectTransform.position = new Vector3(defaultXPos-0.7f, objectTransform.position.y, objectTransform.position.z);
						if(collider != null)
							collider.enabled = true;
					}
				}
			}
			else if(currentAction == MOVE_RIGHT_TITLE)
			{
				if(objectTransform.position.x < defaultXPos)
				{
					// The return moves grow acceleration by 4dt² + 4dt, adding 0.265625 per capped
					// frame, slower than the outward moves.
					acceleration += (tempDeltaTime * tempDeltaTime * 4)+((tempDeltaTime*4));
                   	objectTransform.position = new Vector3(objectTransform.position.x + ((tempDeltaTime)*PlayerHandler.FALL_FACTOR*acceleration), objectTransform.position.y, objectTransform.position.z);
					if( (objectTransform.position.x ) >= defaultXPos )
					{
						enabled = false;		
						transitionState = NONE;
						currentAction = NONE;
						acceleration = 0.5f;			
						objectTransform.position = new Vector3(defaultXPos, objectTransform.position.y, objectTransform.position.z);
					}
				}
			}
			else if(currentAction == MOVE_LEFT_RAN)
			{
				if(objectTransform.position.x > defaultXPos)
				{
					acceleration += (tempDeltaTime * tempDeltaTime * 4)+((tempDeltaTime*4));
                   	objectTransform.position = new Vector3(objectTransform.position.x - ((tempDeltaTime)*PlayerHandler.FALL_FACTOR*acceleration), objectTransform.position.y, objectTransform.position.z);
					if( (objectTransform.position.x ) <= defaultXPos )
					{
						enabled = false;		
						transitionState = NONE;
						currentAction = NONE;
						acceleration = 0.5f;			
						objectTransform.position = new Vector3(defaultXPos, objectTransform.position.y, objectTransform.position.z);
					}
				}
			}
			else if(currentAction == MOVE_RIGHT_RAN)
			{
				if(objectTransform.position.x < defaultXPos+0.7f)
				{
					acceleration += (tempDeltaTime * tempDeltaTime * 6)+((tempDeltaTime*8));
                   	objectTransform.position = new Vector3(objectTransform.position.x + ((tempDeltaTime)*PlayerHandler.FALL_FACTOR*acceleration), objectTransform.position.y, objectTransform.position.z);
					if( (objectTransform.position.x ) >= defaultXPos+0.7f )
					{
						enabled = false;		
						transitionState = NONE;
						currentAction = NONE;
						acceleration = 0.5f;			
						objectTransform.position = new Vector3(defaultXPos+0.7f, objectTransform.position.y, objectTransform.position.z);
					}
				}
			}
		}
	}

	
	public virtual void Main () 
	{
	}
}
