/*
 * Deactivates the parent of any PT-tagged collider that enters.
 */
using UnityEngine;

public class DeactivatePlatform : MonoBehaviour
{

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.tag == "PT")
            c.transform.parent.gameObject.SetActive(false);
    }
}
