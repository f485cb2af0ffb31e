/*
 * Slides the main menu panels and shows or hides the tutorial in response to scene transition
 * events. OnEnable subscribes HideScene and ShowScene to SceneTransitionManager, and each handler
 * compares the event's scene index with the Scene enum. The first exit from the main menu
 * schedules a swap from the tap-to-play panel to the score panel after 0.7 s. Each slide first
 * stops this object's coroutines and every panel's, so a new slide never runs alongside an older
 * one.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour {

	public PutOnScreen[] mainMenuGUIs;
	public GameObject tapToPlayContainer;
	public GameObject scoreContainer;
	public Tutorial tutorial;
	
	bool isFirstTime = true;
	
	void OnEnable()
	{
		Manager<SceneTransitionManager>.Instance.evtHideScene += HideScene;
		Manager<SceneTransitionManager>.Instance.evtShowScene += ShowScene;
	}
	
	void OnDisable()
	{
		// Unsubscribes only while a manager instance still exists, so disabling does not touch a
		// null instance.
		if(Manager<SceneTransitionManager>.Instance != null)
		{
			Manager<SceneTransitionManager>.Instance.evtHideScene -= HideScene;
			Manager<SceneTransitionManager>.Instance.evtShowScene -= ShowScene;
		}
	}
	
	void Start()
	{
		isFirstTime = true;
		scoreContainer.SetActive(false);
		tapToPlayContainer.SetActive(true);
	}
	
	void HideScene(int i)
	{
		if(i == (int)Scene.MainMenu)
		{
			MainMenuOut();
			return;
		}
		if(i == (int)Scene.Tutorial)
		{
			TutorialOut();
			return;
		}
	}
	
	void ShowScene(int i)
	{
		if(i == (int)Scene.MainMenu)
		{
			MainMenuIn();
			return;
		}
		if(i == (int)Scene.Tutorial)
		{
			TutorialIn();
			return;
		}
	}
	
	void MainMenuIn()
	{
		AudioController.PlayMusic( "Music3" );
		StopAllCoroutines();
		StopAllElementsCoroutines();
		// A score panel swap that this stop cancelled is made now.
		if(!isFirstTime)
		{
			ShowScoreContainer();
		}
		for(int i = 0; i < mainMenuGUIs.Length; i++)
		{
			mainMenuGUIs[i].SlideIn();
		}
	}
	
	void MainMenuOut()
	{
		StopAllCoroutines();
		StopAllElementsCoroutines();
		for(int i = 0; i < mainMenuGUIs.Length; i++)
		{
			mainMenuGUIs[i].SlideOut();
		}
		// Only the first exit schedules the swap. The flag is cleared at once, so later entries to
		// the menu make the swap directly.
		if(isFirstTime)
		{
			StartCoroutine(Utils.DoThisIn(ShowScoreContainer, 0.7f));
			isFirstTime = false;
		}
	}
	
	void TutorialIn()
	{
		tutorial.Show();
	}
	
	void TutorialOut()
	{
		tutorial.Remove();
	}
	
	void ShowScoreContainer()
	{
		scoreContainer.SetActive(true);
		tapToPlayContainer.SetActive(false);
	}
	
	/// <summary>
	/// Stops the coroutines on each panel, which ends any Slide still running there.
	/// </summary>
	void StopAllElementsCoroutines()
	{
		for(int i = 0; i < mainMenuGUIs.Length; i++)
		{
			mainMenuGUIs[i].StopAllCoroutines();
		}
	}
}
