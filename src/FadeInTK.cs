/*
 * Fades all tk2dSprite children of this object in or out by changing alpha alone. Init must run
 * first: it caches the sprites, inactive ones included, and makes them transparent. FadeIn and
 * FadeOut then start one Fade coroutine per cached sprite, each fading from the sprite's current
 * colour.
 */
using UnityEngine;
using System.Collections;

public class FadeInTK : MonoBehaviour {
		
		
		public tk2dSprite[] sprites;
	
		
		public void Init() {
				sprites = transform.GetComponentsInChildren<tk2dSprite>(true);
				foreach (tk2dSprite s in sprites) {
						s.color = new Color(s.color.r,s.color.g,s.color.b,0);
				}
		}
		
		public void FadeIn(float time = 0.7f) {
				// Running fades are stopped, as in FadeOut, so that an unfinished fade-out does not fight this fade-in.
				StopAllCoroutines();
				foreach (tk2dSprite s in sprites) {
						StartCoroutine(Fade(s, s.color, new Color(s.color.r,s.color.g,s.color.b,1),time));
				}
		}
		
		public void FadeOut(float time = 0.7f) {
				
				StopAllCoroutines();
				
				foreach (tk2dSprite s in sprites) {
						StartCoroutine(Fade(s, s.color, new Color(s.color.r,s.color.g,s.color.b,0),time));
				}
		}
		
		
		
		IEnumerator Fade(tk2dSprite sprite, Color a, Color b, float time)
		{
				float timePassed = 0f;
				while(timePassed < time)
				{
						timePassed += Time.deltaTime;
						// Color.Lerp clamps t, so on the last frame, where timePassed/time passes
						// 1, the colour lands exactly on b.
						sprite.color = Color.Lerp(a, b, timePassed/time);
						yield return new WaitForEndOfFrame();
				}
		}
		
		
}
