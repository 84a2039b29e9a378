/*
 * Public hooks that toggle a fire particle and a kill collider and play sounds; FireOn enables
 * both, but each is switched off by its own call.
 */
using UnityEngine;

public class Cizer : MonoBehaviour {

    public SoundCTRL _sc;
    public GameObject _fireParticle;
    public BoxCollider _killTrigger;

    void Awake()
    {
        // Only the particle is hidden here; the collider keeps its scene state.
        _fireParticle.SetActive(false);
    }

    public void FireOn()
    {
        _sc.PlaySound(_sc._cizerFire);
        _fireParticle.SetActive(true);
        _killTrigger.enabled = true;
    }

    public void FireOff()
    {
        _fireParticle.SetActive(false);
    }

    public void KillTriggerOff()
    {
        _killTrigger.enabled = false;
    }

    public void Angry()
    {
        _sc.PlaySound(_sc._cizerAngry);
    }
}
