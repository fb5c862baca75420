// Stand-in for InControl's manager components (InControlManager, TouchManager and their singleton
// base): components the game finds on its controls object; the touch manager holds whether its
// on-screen controls are enabled. No devices are polled and no touch controls are drawn.
using UnityEngine;

namespace InControl
{
	public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
	{
	}

	public class InControlManager : SingletonMonoBehavior<InControlManager>
	{
	}

	public class TouchManager : SingletonMonoBehavior<TouchManager>
	{
		public bool controlsEnabled = true;
	}
}
