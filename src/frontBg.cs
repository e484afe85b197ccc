using UnityEngine;

/// <summary>
/// Holds an instruction texture for other code to use.
/// </summary>
public class frontBg: MonoBehaviour {

public Texture _instructionTexture;

	// Use this for initialization
	void Start () {
	
	}
}
