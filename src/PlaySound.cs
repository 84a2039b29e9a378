/*
 * Public hook that passes a random source from _s to PlaySound on the SoundCTRL found on the
 * object named Sounds.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    SoundCTRL _sc;
    public AudioSource[] _s;

    void Awake()
    {
        _sc = GameObject.Find("Sounds").GetComponent<SoundCTRL>();
    }

	public void Play () {
        // The integer Range excludes its max, so any index can be picked; an empty _s fails.
        _sc.PlaySound(_s[UnityEngine.Random.Range(0,_s.Length)]);
	}
}
