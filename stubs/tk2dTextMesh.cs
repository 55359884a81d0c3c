// A stand-in for the tk2dTextMesh asset (2D text): it holds the text it shows.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}
