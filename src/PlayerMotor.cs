/*
 * Drives a Rigidbody and an optional camera from stored inputs. Move, Rotate and RotateCamera only
 * store values, and FixedUpdate delivers them each physics step, so a value keeps acting until it
 * is replaced.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour
{
	[SerializeField]
	private Camera cam;
	private Rigidbody playerRB;

	private Vector3 velocity = Vector3.zero;
	private Vector3 rotation = Vector3.zero;
	private Vector3 camRotation = Vector3.zero;

	// Use this for initialization
	void Start()
	{
		playerRB = GetComponent<Rigidbody>();
	}

	public void Move(Vector3 vel)
	{
		velocity = vel;
	}
	public void Rotate(Vector3 rot)
	{
		rotation = rot;
	}
	public void RotateCamera(Vector3 rot)
	{
		camRotation = rot;
	}

	void FixedUpdate()
	{
		DeliverMovement();
		DeliverRotation();
		DeliverJump();
	}

	void DeliverMovement()
	{
		if(velocity != Vector3.zero)
		{
			// Velocity is per second, so scaling by fixedDeltaTime gives this step's offset.
			playerRB.MovePosition(playerRB.position + velocity * Time.fixedDeltaTime);
		}
	}

	void DeliverRotation()
	{
		// Rotation is applied again every step, so the stored vector acts as a per-step increment,
		// not a target.
		playerRB.MoveRotation(playerRB.rotation * Quaternion.Euler(rotation)); 
		if (cam != null)
		{
			cam.transform.Rotate(-camRotation);
		}
	}

	void DeliverJump()
	{
		// Force is added on every physics step while Space is held, not once per press.
		if (Input.GetKey(KeyCode.Space))
			playerRB.AddForce(Vector3.up * 15, ForceMode.Force);
	}
}
