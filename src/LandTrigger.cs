/*
 * Sets the Land bool when a Roof-tagged collider enters; nothing here clears it.
 */
using UnityEngine;

public class LandTrigger : MonoBehaviour {

    public Animator _anim;

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "Roof")
        {
            _anim.SetBool("Land", true);
        }
    }

}
