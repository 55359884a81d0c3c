using UnityEngine;

public class movescript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs each frame; Play leaves a running clip going without rewinding.
		animation.Play("wolk");
	}
}
