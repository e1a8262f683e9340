/*
 * Hides its own object one second after each time it is enabled.
 */
using UnityEngine;

public class minusTurnOff : MonoBehaviour {

	void OnEnable () {
        Invoke("now", 1f);
        
    }

    void now()
    {
        gameObject.SetActive(false);
    }
}
