/*
 * Moves the camera after the Player-tagged object each physics step. It sits offset.x ahead in the
 * direction the player faces and offset.y above, keeping its own z. With lerpCameraMovementOnX it
 * eases the whole position by lerpSpeed*Time.deltaTime per step; otherwise it snaps to the target.
 */
using UnityEngine;

public class tz_cameraFollow : MonoBehaviour {

	public Vector2 offset; 
	public Transform myObjectToFollow;
	private Vector3 tempFollowedObjectWithOffset;
	private tz_playerController2D playerControls;
	public bool lerpCameraMovementOnX;
	public float lerpSpeed;
	// Use this for initialization
	void Start () 
	{
	
		// This overrides any inspector value with the Player-tagged object.
		myObjectToFollow = GameObject.FindWithTag("Player").transform;
		playerControls = myObjectToFollow.GetComponent<tz_playerController2D>();
	}
	
	
	void FixedUpdate()
	{
		if(playerControls.facingRight){
			if(myObjectToFollow)
			{
				tempFollowedObjectWithOffset = new Vector3(myObjectToFollow.position.x + offset.x, myObjectToFollow.position.y + offset.y, this.transform.position.z);
			}
		}else{
			if(myObjectToFollow)
			{
				tempFollowedObjectWithOffset = new Vector3(myObjectToFollow.position.x - offset.x, myObjectToFollow.position.y + offset.y, this.transform.position.z);
			}
		}
		if(lerpCameraMovementOnX){
			this.transform.position = Vector3.Lerp(this.transform.position, tempFollowedObjectWithOffset, lerpSpeed * Time.deltaTime);
		}else{
			this.transform.position = tempFollowedObjectWithOffset;
		}
	}
}
