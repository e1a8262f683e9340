using UnityEngine;

public class turnOff : MonoBehaviour {

	//this script turns off the points object one second after it is enabled
	public static GameObject plus500points;
	public static GameObject minus500points;
	public GameObject minuspoints;

	// Use this for initialization
	void Start () 
	{
		minus500points = minuspoints ;
		plus500points = gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	//when object is enabled
	void OnEnable()
	{
		Invoke("now",1);
	}

	//switches off the object
	void now()
	{
		// Turns off the shared static object, which is whichever instance ran Start last, not
		// necessarily this one.
		plus500points.SetActive(false);
	}
}
