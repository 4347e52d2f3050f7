/*
 * Base player movement driven by an on-screen joystick through a CharacterController.
 * InitializeJoystick and InitializeComponents must run before NavigatePlayer. Each frame,
 * NavigatePlayer moves the character along its facing by the joystick's vertical axis and turns it
 * by the horizontal axis.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	
	[HideInInspector]
	public EasyMobileJoystick joystick;

	protected CharacterController controller;

	protected GameObject playerObject;

	protected Transform playerTransform;

	protected Rigidbody playerRigidbody;
	
	protected PlayerAnimation playerAnimation;

	private float moveSpeedForward;

	private float moveSpeedBackward;

	private float turnSpeed = 65.0f;

	private Vector3 moveDirection;
	
	private Vector3 restrictedRotationY;

	private Vector3 eulerAngles;

	private bool isVerticalSwim;

	//Outdated Variables
	private GameObject TutorialpopUp;
	private Animator anim;
	private float x;
	private float y;
	private float Gravity = 200.0f;
	private float moveSpeed = 10.0f;
	
	public void InitializeJoystick()
	{
		joystick= GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
	}
	
	
	public void InitializeComponents()
	{
		playerObject = this.gameObject;
		playerTransform = this.transform;
		controller = this.GetComponent<CharacterController>();
		playerAnimation = new PlayerAnimation(this.GetComponent<Animator>());
	}
	
	
	public void IntializeParamters(float speed)
	{
		moveSpeedForward = speed;
		// For example, a speed of 10 gives -4 backward.
		moveSpeedBackward = -speed * 0.4f;
		turnSpeed = 65.0f;
	}
	
	
	public void NavigatePlayer()
	{
		
		x=joystick.position.x;
		y=joystick.position.y;
		moveDirection = new Vector3(0, 0, y);
		
		
		moveDirection = transform.TransformDirection(moveDirection);
		// The fixed moveSpeed (10) means the speeds from IntializeParamters are not used for
		// movement.
		moveDirection *= moveSpeed;
		
		// moveDirection is rebuilt on every call, so gravity does not build up: at deltaTime 0.02
		// it adds a fixed -4 to y, a 0.08 drop per frame after the multiply below, which keeps the
		// controller pressed to the ground.
		moveDirection.y -= Gravity * Time.deltaTime;
		
		controller.Move(moveDirection* Time.deltaTime);
		
		// A full horizontal deflection of 1 turns 65 degrees per second.
		transform.Rotate(0, x * turnSpeed * Time.deltaTime, 0);
	}
	public void Attack()
	{
		
	}
	
	private void restartGamePlay()
	{
		// Reloads the scene of that name, restarting gameplay from the beginning.
		Application.LoadLevel("FuriousLionAttack");
	}
	
	public void playAttackSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
	}
}
