/*
 * Intro scene controller: caps the frame rate at 60, connects to Google Play if not yet connected,
 * initialises StartApp, and after 0.1 s triggers its own animator. A click or Escape calls Go,
 * which disables subtitles and fires the skip overlay and sound animators.
 */
using UnityEngine;
using System.Collections;
using StartApp;

public class Intro : MonoBehaviour
{
    Subtitles _sbt;
    public AudioSource _intro;
	public Animator _introSound;
    public Animator _skipBlack;
    private Animator _anim;


    void Awake()
    {
        Application.targetFrameRate = 60;
        _sbt = GetComponent<Subtitles>();
    }

	// Use this for initialization
	void Start ()
	{
        if(!SA_Singleton<GooglePlayConnection>.Instance.IsConnected)
        {
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }
        StartAppWrapper.init();
        StartAppWrapper.loadAd();
        _anim = GetComponent<Animator>();
        StartCoroutine(PlayIntro());
    }

    void Update()
    {
        // Every press calls Go again and re-fires the triggers.
        if (Input.GetMouseButtonDown(0) || Input.GetKeyUp(KeyCode.Escape))
            Go();
    }
    
    public void PlaySound()
    {
        _intro.Play();
    }

    public void Go ()
    {
        _sbt.DisableSubtitles();
        _skipBlack.SetTrigger("IN");
        _introSound.SetTrigger("IN");
    }

    IEnumerator PlayIntro()
    {
        yield return new WaitForSeconds(0.1f);
        _anim.SetTrigger("IN");
    }
}
