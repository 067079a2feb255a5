// Stand-in for Unity's UI Button: whether it takes clicks, and the onClick that the host invokes.
using System;

namespace UnityEngine.UI;

public class Button : Component
{
	public bool interactable = true;
	public Action onClick;
}
