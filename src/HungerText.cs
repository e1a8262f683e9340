using UnityEngine;

public class HungerText : MonoBehaviour {

	public float hungerGui;
	public Color textColor;
	
	// Use this for initialization
	void Start () {
		// Needs a GUIText on this GameObject, or this throws; the label starts hidden.
		GetComponent<GUIText>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
