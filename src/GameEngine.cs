/*
 * Runs the run loop. Start sets up the distance counter, resuming from a saved StartMeter when it
 * is positive, and a short coroutine then shows the game UI and starts the first platform. While
 * _stop is false, FixedUpdate slowly raises the time scale, moves a marker whose x plus banked
 * laps is shown as metres, and scrolls three pairs of background tiles at different speeds,
 * wrapping each tile around. BonusTrigger sets _misket and GameMenu reads _dontShowAgain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameEngine : MonoBehaviour
{
    public PlayerController _pc;
    public Text _meterText;
    public int _meter;
    public int _meterMult;
    /// <summary>
    /// Metres banked from earlier 50-unit marker laps, plus any resumed start distance.
    /// </summary>
    int _meterF;
    public Transform _meterTransorm;
    public bool _misket;
    public Transform[] _back;
    public Transform[] _matte;
    public Transform[] _sky;
    public Text _scoreText;
    public Text _shareScoreText;
    public Text _bestScoreText;
    public Animator _misketUI;
    public bool _stop;
    public bool _dontShowAgain;

    void Start()
    {
        // Time.timeScale persists across scene loads, so it is reset here before FixedUpdate
        // raises it again.
        Time.timeScale = 1;
        // The marker starts below 0, so the shown value stays at its start until the marker
        // crosses 0.
        _meterTransorm.position = new Vector3(-1, 0, 0);
        _meterMult = 1;
        // The loop stays paused until StartGame clears this flag.
        _stop = true;
        // StartMeter is saved by GameMenu after a finished rewarded video; it is reset to 0 so
        // only the next load resumes from it.
        if (PlayerPrefs.GetInt("StartMeter") > 0)
        {
            _meterF = PlayerPrefs.GetInt("StartMeter");
            PlayerPrefs.SetInt("StartMeter", 0);
            // A resumed run makes GameMenu.PlayAgain skip the video offer.
            _dontShowAgain = true;
            _pc._gameMenu._showed = false;
        }
        else
        {
            _meterF = 0;
            _dontShowAgain = false;
        }
        _meterText.text = _meterF + " M";
        StartCoroutine(StartGame());
    }

    void FixedUpdate()
    {
        if (!_stop)
        {
            // Rises by 0.001 per fixed second until it passes 1.5.
            if (Time.timeScale <= 1.5f)
                Time.timeScale += 0.001f * Time.fixedDeltaTime;
            // Moves 3 units per fixed second times _meterMult; one unit is one displayed metre.
            _meterTransorm.Translate(3 * _meterMult * Time.fixedDeltaTime, 0, 0);
            // At 50 the marker snaps to 0 and 50 is banked, e.g. _meterF 100 becomes 150 and the
            // display reads 150.
            if (_meterTransorm.position.x >= 50f)
            {
                _meterTransorm.position = Vector3.zero;
                _meterF += 50;
            }
            // Only the starting -1 is negative, which keeps the Start text until the marker
            // reaches 0.
            if (_meterTransorm.position.x >= 0)
            {
                // The cast truncates: marker 12.7 with _meterF 100 shows 112 M.
                _meter = (int)(_meterTransorm.position.x + _meterF);
                _meterText.text = _meter + " M";
            }

            // Parallax speeds are 6, 3 and 1.5 for the near, middle and sky layers, and _meterMult
            // does not change them.
            _back[0].Translate(-6 * Time.fixedDeltaTime, 0, 0);
            _back[1].Translate(-6 * Time.fixedDeltaTime, 0, 0);
            _matte[0].Translate(-3 * Time.fixedDeltaTime, 0, 0);
            _matte[1].Translate(-3 * Time.fixedDeltaTime, 0, 0);
            _sky[0].Translate(-1.5f * Time.fixedDeltaTime, 0, 0);
            _sky[1].Translate(-1.5f * Time.fixedDeltaTime, 0, 0);
            // When a tile passes its left bound it jumps to the matching right position, so each
            // pair keeps looping.
            if (_back[0].transform.localPosition.x <= -82f)
            {
                _back[0].transform.localPosition = new Vector3(62, 0, 1.76f);
            }
            if (_back[1].transform.localPosition.x <= -82f)
            {
                _back[1].transform.localPosition = new Vector3(62, 0, 1.76f);
            }
            if (_matte[0].transform.localPosition.x <= -48.7f)
            {
                _matte[0].transform.localPosition = new Vector3(48.7f, -1.27f, 0);
            }
            if (_matte[1].transform.localPosition.x <= -48.7f)
            {
                _matte[1].transform.localPosition = new Vector3(48.7f, -1.27f, 0);
            }
            if (_sky[0].transform.localPosition.x <= -122.88f)
            {
                _sky[0].transform.localPosition = new Vector3(122.88f, -4.87f, 0);
            }
            if (_sky[1].transform.localPosition.x <= -122.88f)
            {
                _sky[1].transform.localPosition = new Vector3(122.88f, -4.87f, 0);
            }
        }
        
    }

    /// <summary>
    /// After 0.1 s of scaled time, shows the game UI, fades out the dark overlay, unpauses
    /// FixedUpdate and sets _moveIt on the starter platform.
    /// </summary>
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0.1f);
        _pc._gameMenu.GameUiIN();
        _pc._gameMenu.DarkOUT();
        _stop = false;
        // Needs a Platform on this object whose _starter carries a MovePlatform, or this line
        // throws.
        GetComponent<Platform>()._starter.GetComponent<MovePlatform>()._moveIt = true;
    }
}
