/*
 * Turns mouse and touch input into "Action" messages on whatever collider lies under the pointer.
 * Each event casts a ray from the main camera through the screen point, up to 500 units. On a hit,
 * the State value goes by SendMessage to the hit object. The receiver needs an Action method that
 * takes a State.
 */
using UnityEngine;

public class StateInput : MonoBehaviour {
	/// <summary>
	/// Touch phases map to these states as follows: Began to idle, Ended to click, Moved to move,
	/// Stationary to hold and Canceled to cancel.
	/// </summary>
	public enum State{idle, click, move, cancel, hold}
	
	private int finger_count;
	private RaycastHit hit;
	private Ray onScreanTouch;
	private Vector3 Direction;
	private float RayRange = 500f;
	private bool klik = true;
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Left-button release counts as a click, right-button release as a move. A touch device
		// also reports a finger's lift as a left release; the touch path below handles that one.
		if(Input.GetMouseButtonUp(0) && Input.touchCount == 0)
		{
			// Direction and DrawRay only draw a debug line in the editor. The cast itself uses the
			// camera ray built on the next line.
			Direction = transform.InverseTransformDirection(Vector3.forward);
			Debug.DrawRay(transform.position, Direction * RayRange, Color.red);
          	onScreanTouch = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Colliders beyond RayRange, or no collider at all, mean no message is sent.
			if(Physics.Raycast(onScreanTouch, out hit , RayRange))
			{
				hit.transform.SendMessage("Action", State.click);
			}
			
		}
		
		if(Input.GetMouseButtonUp(1))
		{
			Direction = transform.InverseTransformDirection(Vector3.forward);
			Debug.DrawRay(transform.position, Direction * RayRange, Color.red);
          	onScreanTouch = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(onScreanTouch, out hit , RayRange))
			{
				hit.transform.SendMessage("Action", State.move);
			}
			
		}
		
		
		
		finger_count = Input.touchCount;
		// Two or more fingers send nothing, so the loop below runs exactly once.
		if (finger_count ==  1)
		{
			foreach(Touch touch in Input.touches)
			{
				
				switch(touch.phase)
				{
					// A touch starting reports idle. The click is sent only when the finger lifts,
					// in the Ended case.
					case TouchPhase.Began:
					SendState(State.idle, touch);
					break;		
					
					case TouchPhase.Canceled:
					SendState(State.cancel, touch);
					break;		
					
					case TouchPhase.Ended:
					SendState(State.click, touch);
					break;		
					
					case TouchPhase.Moved:
					SendState(State.move, touch);
					break;		
					
					case TouchPhase.Stationary:
					SendState(State.hold, touch);
					break;
					
				}
			}
			
		}
		
	}
	
	void SendState(State send, Touch touch)
	{
		Direction = transform.InverseTransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, Direction * RayRange, Color.red);
        onScreanTouch = Camera.main.ScreenPointToRay(touch.position);
		
		if(Physics.Raycast(onScreanTouch, out hit , RayRange))
		{
			hit.transform.SendMessage("Action", send);
		}
		
	}
	
	
	
}
