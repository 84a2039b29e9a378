/*
 * Starts analytics tracking and writes Region 0. If the Unity "rewardedVideo" placement becomes
 * ready within 5 s, Region switches to 1. Go then sends the Region value as a view and loads
 * Intro. MainMenu and PlayerController read Region to choose their ad source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SetRegion : MonoBehaviour {

	private bool _getInfo;

	void Start () {
		SA_Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
		PlayerPrefs.SetInt("Region", 0);
		StartCoroutine(Go());
	}

	void Update()
	{
		if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo") && !_getInfo)
		{
			_getInfo = true;
			PlayerPrefs.SetInt ("Region", 1);
		}	
	}

	IEnumerator Go()
	{
		yield return new WaitForSeconds (5.0f);
		SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView(""+PlayerPrefs.GetInt("Region")); 
		SceneManager.LoadScene ("Intro");
	}
}
