using UnityEngine;

//a civilian of a mission; the mission stands its parts up again when it starts
public class civilian : MonoBehaviour {
}
