/*
 * Sets the IN trigger on the assigned animator when a Player-tagged collider enters.
 */
using UnityEngine;

public class FireTonguc : MonoBehaviour
{
    public Animator _anim;

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "Player")
            _anim.SetTrigger("IN");
    }
}
