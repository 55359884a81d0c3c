using System;
using UnityEngine;

public class MButton : MonoBehaviour {
	public Action<MButton> onClick;

	// Sent when the button is tapped.
	void OnMouseDown() {
		onClick?.Invoke(this);
	}
}
