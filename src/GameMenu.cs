/*
 * Game-over menu. PlayAgain either offers a rewarded video or reloads the Game scene. Watch shows
 * the ad, and when it finishes the current distance is saved to StartMeter for GameEngine to
 * resume from. Also handles screenshot sharing, the leaderboard and the animator triggers for the
 * game-over, game UI and dark overlay panels. Scene loads wait one second after the overlay fades
 * in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GameMenu : MonoBehaviour
{
    public PlayerController _pc;
    public Text _watchText;
    public Text _watchmeter;

    public Transform _shareScreen;
    public Transform _watchScreen;
    public SoundCTRL _sc;
    public Animator _gameOver;
    public Animator _gameUI;
    public Animator _dark;
    int index;
    public static bool _showRevardedVideo;
    /// <summary>
    /// _unityAdsReady turns true the first time the placement is ready; _advertServed stops Update
    /// from setting it again after HandleShowResult clears it.
    /// </summary>
    bool _unityAdsReady;
    bool _advertServed;
    /// <summary>
    /// Set after a finished video, so PlayAgain reloads directly instead of making another offer.
    /// </summary>
    public bool _showed;

    void Awake()
    {
        // Panels are hidden by zero scale rather than by deactivation.
        _shareScreen.localScale = Vector3.zero;
        _watchScreen.localScale = Vector3.zero;
        index = Languages.languages.FindIndex(x => x == Application.systemLanguage.ToString());
        // System languages that are not listed use index 1, the English strings.
        if (index == -1)
            index = 1;
    }

    void Start()
    {
        
    }

    public void ShareFB()
    {
        _shareScreen.localScale = Vector3.one;
        StartCoroutine(PostScreenshot("facebook.katana"));
    }

    public void TwitterShare()
    {
        _shareScreen.localScale = Vector3.one;
        StartCoroutine(PostScreenshot("twi"));
    }

    IEnumerator PostScreenshot(string twfb)
    {

        // Screen pixels are read only after rendering completes, so the coroutine waits for the
        // end of the frame.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        // Full-screen RGB24 texture without mipmaps.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        AndroidSocialGate.StartShareIntent ("", "", tex, twfb);
        // The texture is destroyed once StartShareIntent returns; the share overlay stays up for
        // another second.
        Destroy(tex);
        yield return new WaitForSeconds(1);
        _shareScreen.localScale = Vector3.zero;
    }

    public void GameOverIN()
    {
        _gameOver.SetTrigger("IN");
    }

    public void GameOverOUT()
    {
        _gameOver.SetTrigger("OUT");
    }

    public void GameUiIN()
    {
        _gameUI.SetTrigger("IN");
    }

    public void GameUiOUT()
    {
        _gameUI.SetTrigger("OUT");
    }

    public void DarkIN()
    {
        _dark.SetTrigger("IN");
    }

    public void DarkOUT()
    {
        _dark.SetTrigger("OUT");
    }

    void Update()
    {
        // Polls every frame until the rewardedVideo placement first reports ready.
        if (Advertisement.IsReady("rewardedVideo") && !_advertServed)
        {
            _advertServed = true;
            _unityAdsReady = true;
        }
    }

    public void PlayAgain()
    {
        if (_showed)
        {
            NoWatch();
        }
        else if (_pc._meter >= 100 && !_pc._ge._dontShowAgain && PlayerPrefs.GetInt("Region") == 1)
        {
            if (_unityAdsReady)
            {
                _watchText.text = Languages.watchText[index];
                // E.g. 230 metres in English shows "230 Meters".
                _watchmeter.text = _pc._meter + Languages.meter[index];
                _watchScreen.localScale = Vector3.one;
            }
            else
            {
                NoWatch();
            }
        }
        else
        {
            NoWatch();
        }
    }

    public void Watch()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
        // The offer closes at once; the outcome arrives later in HandleShowResult.
        _watchScreen.localScale = Vector3.zero;
    }

    void HandleShowResult(ShowResult result)
    {
        // Only Finished is handled; any other result changes nothing.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // GameEngine.Start reads this and clears it on the next Game scene load.
                PlayerPrefs.SetInt("StartMeter", _pc._meter);
                _unityAdsReady = false;
                _showed = true;
                break;
        }
    }

    public void NoWatch()
    {
        StartApp.StartAppWrapper.loadAd();
        _sc.PlaySound(_sc._playButtonSound);
        GameOverOUT();
        DarkIN();
        // The coroutine waits one second before loading, giving the overlay time to fade in.
        StartCoroutine(LoadLEvel("Game"));
    }

    public void MainMenu()
    {
        StartApp.StartAppWrapper.loadAd();
        _sc.PlaySound(_sc._ButtonSound);
        GameOverOUT();
        DarkIN();
        StartCoroutine(LoadLEvel("Menu"));
    }

    public void LeaderBoard()
    {
        // The first press only starts connecting; a later press, once connected, shows the
        // leaderboard.
        if (!SA_Singleton<GooglePlayConnection>.Instance.IsConnected)
        {
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }
        else
        {
            SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
        }
    }

    IEnumerator LoadLEvel (string level)
    {
        // WaitForSeconds uses scaled time, so the delay is shorter while Time.timeScale is above
        // 1.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(level);
    }
}
