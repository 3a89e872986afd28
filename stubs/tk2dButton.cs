// Stand-in for 2D Toolkit's tk2dButton: when the host taps it while it is enabled and its object is
// active, it sends its message to its target object.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;

	public void Tap ()
	{
		if (enabled && gameObject.activeInHierarchy)
			targetObject.SendMessage (messageName);
	}
}
