/*
 * Turns subtitles on only when the system language resolves to index 1, which includes any
 * language not in the list. Start hides every subtitle. ShowSubtitle(i) then shows entry i when
 * enabled, and DisableSubtitles hides them all again.
 */
using UnityEngine;

public class Subtitles : MonoBehaviour {

	public bool _sub;
	public GameObject[] _subtitles;
	private int index;

	void Awake()
	{
		index = Languages.languages.FindIndex (x => x == Application.systemLanguage.ToString());
		if(index == -1)
		{
			index = 1;
		}
		if(index == 1)
		{
			_sub = true;
		}else
		{
			_sub = false;
		}
	}

	void Start()
	{
		DisableSubtitles ();
	}

	public void ShowSubtitle(int i)
	{
		if(_sub)
		{
			_subtitles [i].SetActive (true);
		}

	}

	public void DisableSubtitles()
	{
		for(int i=0;i<_subtitles.Length;i++)
		{
			_subtitles [i].SetActive (false);
		}
	}
}
