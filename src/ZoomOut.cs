/*
 * On player entry, tweens the CamHolder object out to _camPos and back to zero.
 */
using UnityEngine;

public class ZoomOut : MonoBehaviour
{
    GameObject _camHolder;
    public Vector3 _camPos;

    void Awake()
    {
        _camHolder = GameObject.Find("CamHolder");
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "Player")
        {
            // Two scheduled tweens: out over 2 s starting at 0.5 s, then back over 1 s starting at
            // 2 s, so the return starts before the outward move ends at 2.5 s.
            iTween.MoveTo(_camHolder, iTween.Hash("position", _camPos, "time", 2f, "delay", 0.5f, "easetype", "easeInOutQuad"));
            iTween.MoveTo(_camHolder, iTween.Hash("position", Vector3.zero,"time", 1, "delay", 2, "easetype", "easeInOutQuad"));
        }
    }
}
