/*
 * Turns a draggable on-screen handle into stick input. Update routes input into down, drag and up
 * handlers: touches on Android and iPhone, the left mouse button elsewhere. Those handlers move
 * the handle on a camera-facing plane, clamp it within radius of its rest position and snap it
 * back on release. GetPosition reports the current offset for other scripts to poll each frame.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
	
	private Vector3 oldPosition;
	public GameObject cameraObject;
	public float radius= 3f;
	private Camera _camera;
	private float dist;
	private Vector3 v3Offset;
	private Plane plane;
	
	private float distanceOffset;
	
	
	public bool isVertical;
	public bool isHorizontal;
	
	public int btnIndex;
	/// <summary>
	/// Finger that grabbed the handle, or -1 when none has; touch fingerIds are non-negative, so -1
	/// matches no real touch.
	/// </summary>
	private float fingerId=-1f;
	
	
	public bool joystickEnabled=true;
	// Use this for initialization
	void Start () {
	oldPosition=this.transform.position;
	
	_camera=cameraObject.GetComponent<Camera>();
		
	}
	
	// Update is called once per frame
	Ray ray;
	RaycastHit hit;

	void Update () {
		
		if(joystickEnabled)
		{
		// Each touch is handled separately; only a touch that began on this collider claims the
		// handle, and only that finger's move and end phases drag or release it.
		if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer)
		{
			Debug.Log("Player is in device");
			for(int i=0;i<Input.touchCount; i++)
			{
		
				ray= _camera.ScreenPointToRay(Input.GetTouch(i).position);
				if(Input.GetTouch(i).phase== TouchPhase.Began)
				{
					if (Physics.Raycast(ray, out hit))
					 {
						if(hit.collider!=null)
						 {
							if(hit.collider.transform== this.transform)
							 {
								fingerId=Input.GetTouch(i).fingerId;
								Debug.Log("Collider hit on Touch Begin:"+hit.collider.transform.name+"--fingeid:"+fingerId);
								OnMouseDownEvent(Input.GetTouch(i).position);
							}
						}
					}
				
					
				}
				
			if (Input.GetTouch(i).phase==TouchPhase.Moved)
			{
				
				if(Input.GetTouch(i).fingerId == fingerId)
				{
							
					OnMouseDragEvent(Input.GetTouch(i).position);
				}
			}
			
			if(Input.GetTouch(i).phase== TouchPhase.Ended)	
			{
				
				if(Input.GetTouch(i).fingerId == fingerId)
				{
					
					OnMouseUpEvent(Input.GetTouch(i).position);
					fingerId=-1f;
					
				}
			}
			}
		
		}	
		else
		{
			//Touch for PC
			ray= _camera.ScreenPointToRay(Input.mousePosition);
			
			// Mouse input does no hit test, so pressing the left button anywhere starts a drag
			// from the pointer's position.
			if(Input.GetMouseButtonDown(0))
			{
				OnMouseDownEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
			
			if(Input.GetMouseButton(0))
			{
			OnMouseDragEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
			
			if(Input.GetMouseButtonUp(0))
			{
			OnMouseUpEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
		}
			
		}

	}
	
	
	/// <summary>
	/// Offset from rest divided by radius, times 1.5: with radius 3 and the handle dragged 3 units
	/// right this returns (1.5, 0, 0); at rest it returns zero.
	/// </summary>
	public Vector3 GetPosition()
	{
		return (this.transform.position- oldPosition)/ radius*1.5f;
	}
	
	//MouseEvents
	void OnMouseDownEvent(Vector2 touch)
	{		
		plane.SetNormalAndPosition(_camera.transform.forward,this.transform.position);
		
		Ray touchRay= _camera.ScreenPointToRay(touch);
		
		float distance;
	
		plane.Raycast(touchRay, out distance);
		
		// Keeps the gap between the handle centre and the grabbed point, so dragging preserves
		// that gap instead of jumping the centre under the pointer.
		v3Offset= this.transform.position - touchRay.GetPoint(distance);
		
		
	}
	
	void OnMouseDragEvent(Vector2 touch)
	{
		
		Ray touchRay= _camera.ScreenPointToRay(touch);
		
		float distance;
		
		plane.Raycast(touchRay, out distance);
		
		Vector3 v3Pos = touchRay.GetPoint(distance);
	
		Vector3 dragPosition = v3Pos+v3Offset;
	
		Vector3 direction = dragPosition - oldPosition;
	
		this.transform.position=oldPosition+ Vector3.ClampMagnitude(direction, radius);
		
		
		
		// Axis locks act on local position: vertical-only zeroes local x, horizontal-only zeroes
		// local y, and with both or neither flag set the clamped position stays as is.
		if(isVertical && !isHorizontal)
		{
		this.transform.localPosition= new Vector3(0,this.transform.localPosition.y, this.transform.localPosition.z);
		}
		else if(isHorizontal && !isVertical)
		{
		this.transform.localPosition= new Vector3(this.transform.localPosition.x,0, this.transform.localPosition.z);
		}
		else{
		this.transform.localPosition= new Vector3(this.transform.localPosition.x,this.transform.localPosition.y, this.transform.localPosition.z);
		}
		
	}
	
	void OnMouseUpEvent(Vector2 touch)
	{
	this.transform.position= oldPosition;	
	}
}
