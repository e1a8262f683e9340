using UnityEngine;

//a target of a mission: its children are its parts, and it is demolished once none of them stands
public class SlideBackFore : MonoBehaviour {

	public bool demolish;

	//the mission stands the parts up again when it starts
	void OnEnable () {
		demolish = false;
	}

	void Update () {
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).gameObject.activeSelf)
				return;
		}
		demolish = true;
	}
}
