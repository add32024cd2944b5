/*
 * Moves a renderer's material textures each frame: animate scrolls the main texture by elapsed
 * time times scrollSpeed, controlAnimation holds it at the fixed control value, and secondColor
 * also shifts the _Spalva texture by secondCntrol along offsetAxis.
 */
using UnityEngine;

public class offset : MonoBehaviour {

	public bool animate;
	public bool controlAnimation;
	public bool secondColor;
	public float scrollSpeed=0.5f;
	public float control=0.5f;
	public Vector2 offsetAxis = new Vector2(1,0);
	public float secondCntrol=0.5f;
	

	// Update is called once per frame
	void Update () {
		if (animate) {
			animateTexture();
		}
		if (controlAnimation) {
			controlTexture();
		}
	}

	/// <summary>
	/// Animuoja tipo tekstura
	/// </summary>
	void animateTexture() {
		float offset = Time.time * scrollSpeed;
		if (secondColor) {
			secondTextureAnim(secondCntrol);
		}
		textureAnim (offset);
	}

	/// <summary>
	/// kontroliuoja tekstura
	/// </summary>
	void controlTexture() {
		textureAnim (control);
		if (secondColor) {
			secondTextureAnim(secondCntrol);
		}
	}

	void textureAnim(float offset) {
		Vector2 poslinkis = new Vector2 (offset * offsetAxis.x, offset * offsetAxis.y );
		renderer.material.SetTextureOffset ("_MainTex", poslinkis);
	}

	void secondTextureAnim(float offset) {
		// Absolute values keep this offset non-negative even with a negative secondCntrol or axis.
		Vector2 poslinkis = new Vector2 (Mathf.Abs(offset * offsetAxis.x), Mathf.Abs(offset * offsetAxis.y) );
		renderer.material.SetTextureOffset ("_Spalva", poslinkis);
	}

}
