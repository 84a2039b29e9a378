/*
 * Player collision handler. A Duvar-tagged hit, or a call from KillTrigger, runs Hit: it disables
 * triggers and the capsule, knocks the body upward and plays hit effects. Roof contact sets
 * PlayerController's ground and running flags. Resting on a roof ends the _tutun hold state, and
 * also ends the _topoldu state once _top is false.
 */
using UnityEngine;

public class HitTrigger : MonoBehaviour
{
    public PlayerController _pc;
    public Animator _anim;
    public BoxCollider[] _triggers;
    public GameObject _hitParticle;
    public RizaRifkiMoveUp _rizaRifki;

    void Awake()
    {
        _hitParticle.SetActive(false);
    }

    void OnCollisionEnter(Collision c)
    {
        if (c.transform.tag == "Duvar")
            Hit();
        if(c.transform.tag == "Roof")
        {
            _pc._running = true;
            _pc._onGround = true;
            // State 1 on landing; OnCollisionStay may set 0 during the same contact.
            _anim.SetInteger("State", 1);
        }
    }

    void OnCollisionStay(Collision c)
    {
        if(c.transform.tag == "Roof")
        {
            // Ending the hold turns gravity back on and calls Release on the RizaRifkiMoveUp.
            if(_pc._tutun)
            {
                _pc._tutun = false;
                _anim.SetInteger("State", 0);
                GetComponent<Rigidbody>().useGravity = true;
                _rizaRifki.Release();
            }
            _pc._onGround = true;
            // Runs only after _top is false, which BackToNormal.Normal sets.
            if(_pc._topoldu & !_pc._top)
            {
                _pc._topoldu = false;
                _anim.SetInteger("State", 0);
                _pc._topFire.SetActive(false);
                _pc._misketleave.SetActive(true);
            }
        }
    }

    public void Hit()
    {
        for (int i = 0; i < _triggers.Length; i++)
            _triggers[i].enabled = false;
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Velocity is zeroed first; with a 0.02 step this gives an upward velocity change of 40
        // along the body's own axes.
        GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0f, 2000f * Time.fixedDeltaTime, 0f), ForceMode.VelocityChange);
        GetComponent<CapsuleCollider>().enabled = false;
        _hitParticle.SetActive(true);
        _anim.SetTrigger("Hit");
        _rizaRifki.Release();
        // Also deactivates PlayerController._setup and stops the _nefes source.
        _pc._setup.SetActive(false);
        _pc._sc.PlaySound(_pc._sc._hit);
        _pc._sc._nefes.Stop();
    }
    
}
