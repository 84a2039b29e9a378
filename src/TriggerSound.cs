/*
 * Same random pick as PlaySound, but it runs when a Player-tagged collider enters; a Sounds object
 * must exist when Awake runs.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour {

    SoundCTRL _sc;
    public AudioSource[] _s;

    void Awake()
    {
        _sc = GameObject.Find("Sounds").GetComponent<SoundCTRL>();
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "Player")
        {
                _sc.PlaySound(_s[UnityEngine.Random.Range(0, _s.Length)]);
        }
    }
}
