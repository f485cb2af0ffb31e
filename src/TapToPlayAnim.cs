/*
 * Fades the sprite's alpha back and forth forever, with each eased fade lasting blinkTime; nothing
 * runs if no tk2dSprite is found.
 */
using UnityEngine;
using System.Collections;

public class TapToPlayAnim : MonoBehaviour {

	private tk2dBaseSprite _sprite;
	public float blinkTime = 1;

	private void Start () {
		_sprite = GetComponent<tk2dSprite>();

		if(_sprite != null)
			StartCoroutine( Blink(_sprite, blinkTime, 0.0f) );
	}
	
	IEnumerator Blink(tk2dBaseSprite sprite, float time = 1, float finalAlpha = 0) {
		float timePassed = 0;
		Color initialColor = sprite.color;
		Color finalColor = new Color(initialColor.r, initialColor.g, initialColor.b, finalAlpha);
		
		while(timePassed < time) {
			timePassed += Time.deltaTime;
			sprite.color = Color.Lerp(initialColor, finalColor, Utils.Ease(timePassed/time, Utils.EaseType.InOut));
			yield return new WaitForEndOfFrame();
		}

		// Flips the target, so a sprite that starts opaque fades to 0, then back to 1, and so on.
		StartCoroutine( Blink(sprite, time, finalAlpha == 0.0f ? 1.0f : 0.0f) );
	}
}
