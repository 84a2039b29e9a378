/*
 * Loads a StartApp ad at start. When Escape, which is the Android back key, is released, it quits
 * unless StartAppWrapper.onBackPressed returns true.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

	public StartAppBackPlugin()
	{
		
	}

	void Start()
	{
		StartAppWrapper.loadAd ();
	}

	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape) && !StartAppWrapper.onBackPressed(this.gameObject.name))
		{
			exit ();
		}
	}

	private void exit()
	{
		Application.Quit ();
	}
}
