using UnityEngine;

public class animate__ : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Replayed every frame; Play does not rewind an already-running clip.
		animation.Play("Armature|wolk");
	}
}
