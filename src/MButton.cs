/*
 * Passes an OnMouseDown message on to the onClick handler, if one is set.
 */
using System;
using UnityEngine;

public class MButton : MonoBehaviour {
	public Action<MButton> onClick;

	void OnMouseDown() {
		onClick?.Invoke(this);
	}
}
