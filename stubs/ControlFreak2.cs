// Stand-in for Control Freak 2's CF2Input, the touch-control rig (a device): it reports the button
// or key that the start presses, down for one frame.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		// set by the start for one frame
		public static string pressed;

		public static bool GetKey (KeyCode key) { return pressed == key.ToString (); }
		public static bool GetButton (string name) { return pressed == name; }
		public static bool GetButtonDown (string name) { return pressed == name; }
	}
}
