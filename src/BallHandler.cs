/*
 * Drives a ball that starts at x 0, spins while _bRotate is set, reports collisions to
 * _fruitManager, and calls destroyBallFruit once its screen position is more than 10 pixels above
 * the top.
 */
using UnityEngine;

public class BallHandler : MonoBehaviour
{
	
	public FriutManager _fruitManager;
	private Vector3 mvPrePos;
	public Camera _cam;
	public bool _bRotate;
	public bool _bCollidedWithWall = false;
	// Use this for initialization
	void Start ()
	{
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
		mvPrePos = transform.position;
		_bRotate = false;
	}
	
	
	void OnCollisionEnter (Collision other)
	{
		if (_fruitManager && GetComponent<Rigidbody> ()) {
			// A collision within 0.01 units of the last recorded height, such as 2.004 after 2.0,
			// gets an upward impulse.
			if (Mathf.Abs (mvPrePos.y - transform.position.y) <= 0.01) {
				GetComponent<Rigidbody> ().AddForce (Vector3.up * 2, ForceMode.Impulse);
			}
			mvPrePos = transform.position;
			_fruitManager.onCollision (other.gameObject);
		}
		
	}
	// Update is called once per frame
	void Update ()
	{
		if(_bRotate)
		{
			transform.Rotate(Vector3.forward * 100);
		}
		if(Camera.main.WorldToScreenPoint(this.gameObject.transform.position).y > Screen.height + 10)
		{
			_fruitManager.destroyBallFruit();
		}
	
	}
}
