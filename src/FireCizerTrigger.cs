/*
 * Sets the Fire trigger on the assigned animator whenever a Player-tagged collider enters.
 */
using UnityEngine;

public class FireCizerTrigger : MonoBehaviour {

    public Animator _anim;

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "Player")
        {
            _anim.SetTrigger("Fire");
        }
    }

}
