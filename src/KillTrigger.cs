/*
 * Passes the entry of any Kill-tagged collider on to HitTrigger.Hit.
 */
using UnityEngine;

public class KillTrigger : MonoBehaviour {

    public HitTrigger _hit;

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "Kill")
            _hit.Hit();
    }
   
}
