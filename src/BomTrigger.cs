/*
 * Swaps one child object for another when a Bom-tagged collider enters, with an optional animator
 * trigger and a sound; each re-enable undoes the swap.
 */
using UnityEngine;

public class BomTrigger : MonoBehaviour
{
    public Animator _Semistan;
    public bool _withSemistan;
    public SoundCTRL _sc;
    private GameObject _tup;
    private GameObject _bomm;

    void Awake()
    {
        // Relies on child order: index 0 is shown before the hit and index 1 after it; GetChild
        // throws with fewer than two children.
        _tup = transform.GetChild(0).gameObject;
        _bomm = transform.GetChild(1).gameObject;
    }

    /// <summary>
    /// Runs on every activation, so a reused object starts in its pre-hit state again.
    /// </summary>
    void OnEnable()
    {
        _tup.SetActive(true);
        _bomm.SetActive(false);
    }

    void OnTriggerEnter(Collider c)
    {
        if(c.transform.tag == "Bom")
        {
            if (_withSemistan)
                _Semistan.SetTrigger("IN");
            _tup.SetActive(false);
            _bomm.SetActive(true);
            _sc.PlaySound(_sc._tupExplode);
        }
    }

}
