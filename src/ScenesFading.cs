/*
 * Draws a full-screen texture over the GUI each frame with an alpha that moves toward 0 or 1
 * according to fadeDir, so a new scene starts opaque and then clears.
 */
using UnityEngine;

public class ScenesFading : MonoBehaviour {

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.8f;
	
	/// <summary>
	/// A large negative depth draws the overlay in front of other OnGUI output.
	/// </summary>
	int drawDepth = -1000;
	float alpha = 1.0f;
	int fadeDir = -1;

	void Awake () {
		if (!fadeOutTexture)
			fadeOutTexture = Resources.Load<Texture2D> ("Sprites/FadeTexture");
	}

	void OnGUI(){
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		// Clamping keeps alpha within 0 to 1, so a reversed fade starts moving at once instead of
		// first working back from an overshoot.
		alpha = Mathf.Clamp01 (alpha);

		GUI.color = new Color (1, 1, 1, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	/// <summary>
	/// Direction 1 fades to opaque and -1 fades to clear. The returned time covers a full sweep
	/// from 0 to 1: 1 / 0.8 = 1.25 seconds at the default speed.
	/// </summary>
	public float beginFade (int direction){
		fadeDir = direction;
		return 1 / fadeSpeed;
	}
	
	void onLevelWasLoaded(){
		beginFade (-1);
	}
}
