/*
 * Drives an enemy that turns toward the object tagged Player and chases it while grounded or
 * falling under its own gravity. Each frame, Update refreshes the target position, flattened to
 * the enemy's height, and eases the rotation toward it. State 0 eases the move direction toward
 * the target and plays the run pose, while state 1 zeroes horizontal motion and plays idle.
 * GroundChecking decides whether the fall speed keeps growing or resets.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(DamageManager))]

public class Enemy1 : MonoBehaviour
{
	private float fallvelocity;
	private Vector3 moveDirection;

	public float GravityMult = 1f;
	public float Slip = 10f;
	public Transform Myself;
	public float Speed = 3f;

	public string RunPose = "Run";
	public string IdlePose = "Idle";

	public AudioClip[] footstepSound;

	private CharacterController characterController;
	private int moveSpeed = 3;
	public Vector3 targetPosition;

	private Transform target;
	private float stop;

	private Transform myTransform;
	public int timethink;

	private int rotationSpeed = 3;
	private float range = 10f;
	private float range2 = 10f;
	private int state;
	public float DistanceToGround = 0.1f;

	private bool isGrounded;




	private void Start()
	{
		if (Myself == null)
		{
			Myself = base.gameObject.transform;
		}
		characterController = GetComponent<CharacterController>();
		Myself.GetComponent<Animation>().CrossFade(IdlePose, 0.3f);
		myTransform = transform;
		// An object tagged Player must exist when Start runs, or reading its transform fails.
		target = GameObject.FindWithTag("Player").transform;
	}



	private void Update()
	{

		isGrounded = GroundChecking();

		targetPosition = target.position;

		isGrounded = GroundChecking();

		// Matching heights keeps the look rotation and chase direction horizontal.
		targetPosition.y = transform.position.y;
		Quaternion to = Quaternion.LookRotation(targetPosition - transform.position);
		transform.rotation = Quaternion.Lerp(transform.rotation, to, Time.deltaTime * 5f);

		switch (this.state)
		{
			case 0:
				Myself.GetComponent<Animation>().CrossFade(RunPose, 0.3f);
				Vector3 direction = (targetPosition - transform.position).normalized;
				// With Slip 10 at 60 frames per second, the direction moves about 1/6 of the
				// remaining way each frame.
				moveDirection = Vector3.Lerp(moveDirection, direction, Time.deltaTime * Slip);
				break;
			case 1:
				Myself.GetComponent<Animation>().CrossFade(IdlePose, 0.3f);
				moveDirection = Vector3.zero;
				break;
		}

		// This overwrites the eased vertical part, so vertical motion comes only from
		// fallvelocity.
		moveDirection.y = fallvelocity;
		characterController.Move(moveDirection * Speed * Time.deltaTime);
		if (!isGrounded)
		{
			// Speed also scales this in Move, so the actual fall rate is Speed times this value.
			fallvelocity -= 90f * GravityMult * Time.deltaTime;
		}
		else
		{
			fallvelocity = 0f;
		}
	}

	public bool GroundChecking()
	{
		if (GetComponent<Collider>() != null)
		{
			if (characterController.isGrounded)
			{
				return true;
			}
			RaycastHit hit;
			// The ray starts at the collider centre, so it reaches the ground only when that
			// centre is within DistanceToGround plus 0.1 of it.
			if (Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f))
			{
				return true;
			}
		}
		return false;
	}



	private void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Player")
		{
			Myself.GetComponent<Animation>().Play(IdlePose);
		}
	}

	private void OnTriggerStay(Collider c)
	{
		if (c.gameObject.tag == "Player")
		{
			Myself.GetComponent<Animation>().Play(IdlePose);
		}
	}
}
