// A stand-in for the CNJoystick asset (an on-screen stick): while held, it raises
// JoystickMovedEvent with its deflection every frame.
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour {
	public event Action<Vector3> JoystickMovedEvent;
	public bool held;
	public Vector3 deflection;

	void Update() {
		if (held)
			JoystickMovedEvent?.Invoke(deflection);
	}
}
