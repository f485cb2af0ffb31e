/*
 * Shows the tutorial object, fading it when it has a FadeInTK. Remove fades it out and deactivates
 * it after the same 0.3 s.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	FadeInTK _fader;
	public GameObject tutorialGO;
	
	float time = 0.3f;
	
	void Start()
	{
		_fader = tutorialGO.GetComponent<FadeInTK>();
		if(_fader != null)
		{
			_fader.Init();
		}
		DisableThis();
	}
	
	public void Show()
	{
		// A hide still pending from Remove must not deactivate it again.
		StopAllCoroutines();
		tutorialGO.SetActive(true);
		if(_fader != null)
		{
			_fader.FadeIn(time);
		}
	}
	
	public void Remove()
	{
		if(_fader != null)
		{
			_fader.FadeOut(time);
		}
		StartCoroutine(Utils.DoThisIn(DisableThis, time));
	}
	
	void DisableThis()
	{
		tutorialGO.SetActive(false);
	}

}
