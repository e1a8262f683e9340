using UnityEngine;

public class ThirstText : MonoBehaviour {

	public float thirstGui;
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
