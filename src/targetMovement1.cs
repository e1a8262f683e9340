using UnityEngine;

//this script moves an object back and forth between two markers
public class targetMovement1 : MonoBehaviour {

	
	//  point A's transform gameObject
	public Transform startMarker;

	//  point B's transform gameObject
	public Transform endMarker;

	//  animation speed can be specified from the Editor as public, can be changed at runtime or specified here as a default value
	public float speed = 1.0F;

	//  distance covered from A to B
	private float fracJourney;

	//  distance covered at any given moment
	private float distCovered;

	//  the time when the animation begins
	private float startTime;

	//  the distance between both markers
	private float journeyLength;

	//  checks if object is moving from start to end
	public bool one;

	//  checks if object is moving from end to start
	public bool two;


	/// <summary>
	/// The object lerps from startMarker on the first frame, so it jumps to that marker however it
	/// was placed.
	/// </summary>
	void Start()
	{
		//object started moving from start to end
		one = true;
		two = false;
		startTime = Time.time;
		//  calculate the anim duration as the distance between both markers
		journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
	}
	void Update() 
	{
		//this function detects when the object reaches A, so that it moves in the opposite direction
		if (Vector3.Distance (transform.position, startMarker.position)<=0.1 && one == false) {
			one = true ;
			two = false ;
			//we reset the start tym and travelled distance and start again from the given marker
			distCovered= 0 ;
			startTime = Time.time;
		}
		//when it is moving from A to B
		if (one) {
			//count the distance
			distCovered = (Time.time - startTime) * speed;
			//count the fraction
			fracJourney = distCovered / journeyLength;
			//move the object
			transform.position = Vector3.Lerp (startMarker.position, endMarker.position, fracJourney);
		}

		//this function detects when reaches B, so that it will reverse the direction
		if (Vector3.Distance (transform.position, endMarker.position)<=0.1 && two == false) {
			one = false ;
			two = true ;
			//the start tym and travelled distance are reset to start again from the position
			distCovered= 0 ;
			startTime = Time.time;
		}
		//when it moving from B to A
		if (two) {
			distCovered = (Time.time - startTime) * speed;
			fracJourney = distCovered / journeyLength;
			//  Set our position as a fraction of the distance between the markers.
			transform.position = Vector3.Lerp (endMarker.position, startMarker.position, fracJourney);
		}
	}
}
