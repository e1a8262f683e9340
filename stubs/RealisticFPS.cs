// Stand-ins for the Realistic FPS Prefab classes that mainControl calls (outside code that can't be
// had here): only the called members.
using System.Collections;
using UnityEngine;

// the weapon holder; weapon numbers 1 to 6 are its children 0 to 5
public class PlayerWeapons : MonoBehaviour {

	public int firstWeapon;

	// makes the n-th gun the one active gun
	public IEnumerator SelectWeapon (int weapon) {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (i == weapon - 1);
		}
		yield return null;
	}
}

public class WeaponBehavior : MonoBehaviour {

	public bool haveWeapon;
}

public class VisibleBody : MonoBehaviour {
}

public class InputControl : MonoBehaviour {

	public static bool onGravity;
}
