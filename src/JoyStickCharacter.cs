/*
 * Drives a CharacterController from the JoyStick. Each frame the stick's y sets forward or
 * backward speed, its x turns the body, and a gravity term feeds the vertical move. The stick
 * values also pick the animation CharacterToMove plays. A jump button found beside the joystick
 * adds upward velocity and force.
 */
using UnityEngine;

[RequireComponent (typeof (CharacterController))]
public class JoyStickCharacter : MonoBehaviour {
	
	public GameObject moveJoystickObject;
	private JoyStick moveJoystick;

	public GameObject CharacterToMove;

	float finalSpeed;
	
	public float speed = 5.0f;
	public float jumpSpeed = 1.0F;

        bool canJump = true;

	private Vector3 moveDirection = Vector3.zero;
	
	private CharacterController character;
	public float radius = 5f;
	private Vector3 velocity;
	
	int hitCount;
	
	private DialogButton jumpButton;
	
	float distance;
	
	int enemyLayer;
	
	GameObject[] List_of_Animals;
	
	public GameObject camera;
	
	public AudioClip clickSound;
	AudioSource mainAudioSource;
	
	GameObject Controllers;


	bool is180;
	bool isFirstTime180;
	
	void Start () {
	
		moveJoystick= moveJoystickObject.GetComponent<JoyStick>();
					
		character = GetComponent<CharacterController>();
		// The jump button is looked up by name under the joystick object's grandparent, so that
		// level must hold a JumpButton carrying a DialogButton.
		jumpButton = moveJoystickObject.transform.parent.parent.Find("JumpButton").GetComponent<DialogButton>();
		jumpButton.TouchDown_Click_Event += JumbButton_OnClick;
	}
	
	 public void JumbButton_OnClick(GameObject sender)
    {
		if(moveJoystick.joystickEnabled)
		{
			     moveDirection.y=jumpSpeed;
				CharacterToMove.rigidbody.AddForce(Vector3.up * 5000.0f);
		
		}
    }
	
	void Update () {
			
		// Speed uses the larger of |x| and |y|: with speed 5 and stick (0.3, 1.2), finalSpeed is
		// 6.
		Vector2 position = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
		
		if(position.x>position.y)
			finalSpeed= speed * position.x;
		else
			finalSpeed= speed * position.y;
			
			
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		if(moveJoystickObject.transform.parent.parent.gameObject.activeSelf)
		{
		if(moveJoystick.GetPosition().y<0)
		{	
		character.SimpleMove(forward * -finalSpeed);
		}
		else
		{
		character.SimpleMove(forward * finalSpeed);
		
		//infinity rotation stop
		is180=false;
		isFirstTime180=false;
		}
		}
		
		
		if(moveJoystickObject.transform.parent.parent.gameObject.activeSelf)
		{
		
		
		//this is solution to infinity rotation effect 
		if(is180)
		{
			// Turning is x degrees per frame, not scaled by Time.deltaTime, so turn rate follows
			// frame rate; the extra 180 is added once per is180 episode, guarded by
			// isFirstTime180.
			if(!isFirstTime180)
			{
				transform.Rotate(0, moveJoystick.GetPosition().x+180, 0);
				isFirstTime180=true;
			}
			transform.Rotate(0, moveJoystick.GetPosition().x, 0);
		}
		else
		{
		transform.Rotate(0, moveJoystick.GetPosition().x, 0);
		}
		
		// Pulls moveDirection.y down at 13 units per second squared after a jump sets it to
		// jumpSpeed; the animations below wait until it is no longer positive.
		moveDirection.y -= 13 * Time.deltaTime;
		character.Move(moveDirection * Time.deltaTime);
		
		if(Mathf.Abs(moveJoystick.GetPosition().y)>0)
		{
		
			
		if((Mathf.Abs(moveJoystick.GetPosition().y)<0.4f) && (moveDirection.y<=0)){
		CharacterToMove.animation.CrossFade("Walk");
		}
		}
		
		
		if(moveJoystick.GetPosition().y<0)
		{
				CharacterToMove.animation.Play("Backward");
		}
			
		if(moveJoystick.GetPosition().y>=0.4f){
			CharacterToMove.animation["RunnAimed"].speed=1;
			if((moveDirection.y<=0) && !CheckRaycasting())
						CharacterToMove.animation.CrossFade("RunnAimed");

			}else if(moveJoystick.GetPosition().y==0 && moveDirection.y<=0){
			CharacterToMove.animation.CrossFade("Idle");
			}
			
		}			
			
	}
	
	
	RaycastHit hit;
	
	public bool CheckRaycasting()
	{
		
			 // The ray starts 5 units along world -x and 2 up and reaches 6 units along the
			 // character's forward; RunnAimed is skipped while it hits a Hurdle or trafficCars
			 // tag.
			 Vector3 origin = new Vector3(transform.position.x-5, transform.position.y+2, transform.position.z);
		     Debug.DrawRay(origin, transform.forward * 6, Color.red);
			
			if (Physics.Raycast(origin, transform.TransformDirection(Vector3.forward),out hit, 6)) 
			{
	         if(hit.transform.tag=="Hurdle" || hit.transform.tag=="trafficCars")
				return true;
			}
			
	return false;
	}
}
