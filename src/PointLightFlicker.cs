/*
 * Makes a light pulse endlessly by easing its range toward a random target, with each step
 * starting the next. With a starting range of 2 and time of 1, each step lasts 1 to 2 seconds and
 * aims for a range between 2 and 10.
 */
using UnityEngine;
using System.Collections;

public class PointLightFlicker : MonoBehaviour {

	public Light light;
	public float time;

	float _initialRange;

	private void OnEnable() {
		// Start begins the first chain once it has read the range; this one restarts it after a disable.
		if(_initialRange > 0)
			StartCoroutine( Flick(Random.Range(time, 2*time), Random.Range(_initialRange, 5*_initialRange)) );
	}

	private void OnDisable() {
		StopAllCoroutines();
	}

	private void Start() {
		_initialRange = light.range;
		StartCoroutine( Flick(Random.Range(time, 2*time), Random.Range(_initialRange, 5*_initialRange)) );
	}

	IEnumerator Flick(float newTime, float finalRange) {
	
		float timePassed = 0;
		// Starting from the current range keeps the change continuous when a chain is restarted.
		float initialRange = light.range;
		
		while(timePassed < newTime) {
			timePassed += Time.deltaTime;
			light.range = Mathf.Lerp(initialRange, finalRange, Utils.Ease(timePassed/newTime, Utils.EaseType.InOut));
			yield return new WaitForEndOfFrame();
		}

		StartCoroutine( Flick(Random.Range(time, 2*time), Random.Range(_initialRange, 5*_initialRange)) );
	}
}
