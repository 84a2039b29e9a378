/*
 * Runs the main menu scene. On wake it shows the logo that matches the system language. On start
 * it reads the saved sound, music and best-score preferences, may trigger an ad depending on the
 * saved "Region" value, and animates the logo and play button in. FixedUpdate scrolls two sky
 * transforms to the left and wraps each one back to the right. The play and intro buttons run
 * MenuOUT, which fades out and then loads the named scene. The _sound and _muzik flags, loaded by
 * CheckSoundMusic in Start, gate every PlaySound and PlayMuzik call; the toggle handlers flip them
 * and save them to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using StartApp;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
	public GameObject[] _logoLang;
	private int index;
	public Text _bestScore;
	public Animator _dark;
	public GameObject _textLogo, _camera, _playBtn;
	public Transform[] _sky;
	public AudioSource _logoSound, _atmosfer, _music, _playBtnSound, _buttonSound;
	private int _sound, _muzik;
	public Toggle _soundToogle, _musicToogle;
	private bool _showAd;

	void Awake()
	{
		// FindIndex returns -1 when the system language name is not in the list, and that falls
		// back to index 1. The resulting index also picks the logo object, so it must be a valid
		// index into _logoLang.
		index = Languages.languages.FindIndex (x => x == Application.systemLanguage.ToString());
		if(index == -1)
		{
			index = 1;
		}
		_logoLang [0].SetActive (false);
		_logoLang [1].SetActive (false);
		_logoLang [index].SetActive (true);
	}

	void Start () {
		// Resets the "P" counter, which PlayerController increments after each game over to decide
		// when to show an ad.
		PlayerPrefs.SetInt ("P", 0);
		// Region 0 shows a StartApp ad at once. Region 1 only sets _showAd, so Update shows a
		// Unity video ad once one is ready. Any other value shows no ad.
		if (PlayerPrefs.GetInt ("Region") == 0) 
		{
			StartAppWrapper.showAd();
		}else if(PlayerPrefs.GetInt("Region") == 1)
		{
			_showAd = true;
		}

		// Time.timeScale is put back to 1 here because gameplay changes it; for example,
		// MisketTrigger sets it to 1.5.
		Time.timeScale = 1.0f;

		CheckSoundMusic ();

		_bestScore.text = string.Empty;

		if (PlayerPrefs.HasKey ("Best"))
		{
			_bestScore.text = PlayerPrefs.GetInt ("Best") + " M";
		}

		// The logo and play button start at zero scale so that MenuIN can grow them in.
		_textLogo.transform.localScale = Vector3.zero;
		_playBtn.transform.localScale = Vector3.zero;

		StartCoroutine (MenuIN());
	}

	void Update()
	{
		// This is polled every frame. Clearing _showAd before Show keeps the video from being
		// shown more than once.
		if(UnityEngine.Advertisements.Advertisement.IsReady("video") && _showAd)
		{
			_showAd = false;
			UnityEngine.Advertisements.Advertisement.Show("video");
		}
	}

	public void LeaderBoard()
	{
		if(!SA_Singleton<GooglePlayConnection>.Instance.IsConnected)
		{
			SA_Singleton<GooglePlayConnection>.Instance.Connect ();
		}else
		{
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById ("YOUR_LEADERBOARD_ID");
		}
	}

	void FixedUpdate()
	{
		_sky [0].Translate (-0.25f * Time.fixedDeltaTime, 0, 0);
		_sky [1].Translate (-0.25f * Time.fixedDeltaTime, 0, 0);

		// Each sky piece moves 0.25 units per second. Once it reaches x ≤ -122.88 it jumps to x =
		// 122.88, which is 245.76 units ahead, so the two pieces take turns to form a continuous
		// loop.
		if(_sky[0].transform.position.x <= -122.88f)
		{
			_sky [0].transform.position = new Vector3 (122.88f, -4.87f, 0);
		}	
		if(_sky[1].transform.position.x <= -122.88f)
		{
			_sky [1].transform.position = new Vector3 (122.88f, -4.87f, 0);
		}	
	}

	public void PlayGame()
	{
		PlaySound (_playBtnSound);
		StartCoroutine (MenuOUT ("Game"));
	}

	public void IntroScene()
	{
		StartCoroutine (MenuOUT ("Intro"));
	}

	/// <summary>
	/// Staggers the intro. It waits 0.1 s, fires the dark overlay's OUT trigger and starts an
	/// endless 25 s ping-pong camera move to z = -10. After another 0.1 s it bounces the logo in
	/// with its sounds and music, and 0.3 s later it scales in the play button.
	/// </summary>
	IEnumerator MenuIN()
	{
		yield return new WaitForSeconds (0.1f);
		_dark.SetTrigger ("OUT");
		iTween.MoveTo (_camera, iTween.Hash("z", -10, "time", 25, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong));
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (_textLogo, iTween.Hash("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.easeOutBounce));
		PlaySound (_logoSound);
		PlaySound (_atmosfer);
		PlayMuzik (_music);
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (_playBtn, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Shrinks the button, fades the dark overlay in, shrinks the logo after 0.2 s and loads the
	/// scene 0.75 s later, so the animations finish before the scene changes.
	/// </summary>
	IEnumerator MenuOUT(string level)
	{
		iTween.ScaleTo (_playBtn, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
		_dark.SetTrigger ("IN");
		yield return new WaitForSeconds (0.2f);
		iTween.ScaleTo (_textLogo, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.75f);
		SceneManager.LoadScene (level);
	}

	/// <summary>
	/// Flips sound and saves 0 or 1 under "Sound". The click plays after the change, so it is heard
	/// only when sound has just been turned on.
	/// </summary>
	public void SoundONOFF()
	{
		if(_sound == 1)
		{
			_sound = 0;
			StopSounds ();
		}else
		{
			_sound = 1;
			PlaySound (_atmosfer);
		}

		PlayerPrefs.SetInt ("Sound", _sound);
		PlaySound (_buttonSound);

	}

	/// <summary>
	/// Flips music and saves it under "Muzik". The click sound here depends on the sound flag, not
	/// the music flag.
	/// </summary>
	public void MusicONOFF()
	{
		if(_muzik == 1)
		{
			_muzik = 0;
			StopMuzik ();
		}else
		{
			_muzik = 1;
			PlayMuzik (_music);
		}

		PlayerPrefs.SetInt ("Muzik", _muzik);
		PlaySound (_buttonSound);
	}

	public void PlaySound(AudioSource au)
	{
		if(_sound == 1)
		{
			au.Play ();
		}
	}

	void PlayMuzik(AudioSource au)
	{
		if(_muzik == 1)
		{
			au.Play ();
		}
	}

	void StopSounds()
	{
		_logoSound.Stop ();
		_atmosfer.Stop ();
	}

	void StopMuzik()
	{
		_music.Stop ();
	}

	/// <summary>
	/// A missing key defaults to on (1), and each toggle is set to match its flag.
	/// </summary>
	void CheckSoundMusic()
	{
		if(PlayerPrefs.HasKey("Sound"))
		{
			_sound = PlayerPrefs.GetInt ("Sound");
		}else
		{
			_sound = 1;
		}

		if(PlayerPrefs.HasKey("Muzik"))
		{
			_muzik = PlayerPrefs.GetInt ("Muzik");
		}else
		{
			_muzik = 1;
		}

		if(_sound == 1)
		{
			_soundToogle.isOn = true;
		}else
		{
			_soundToogle.isOn = false;
		}

		if(_muzik == 1)
		{
			_musicToogle.isOn = true;
		}else
		{
			_musicToogle.isOn = false;
		}
		

	}

	
}
