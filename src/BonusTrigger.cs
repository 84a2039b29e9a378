/*
 * On player contact, plays the sound and animation for the variant FireCemil chose, moves
 * FireCemil's particle here and adds to a load bar; a full bar sets GameEngine._misket and shows
 * its UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusTrigger : MonoBehaviour {

    public GameEngine _ge;
    public SoundCTRL _sc;
    public FireCemil _fc;
    public AudioSource[] _bonusSound;
    public Image _loadBar;
    public Animator[] _bonusAnim;

    void OnTriggerEnter(Collider c)
    {
        if(c.transform.tag == "Player")
        {
            _sc.PlaySound(_bonusSound[_fc._ind]);
            _bonusAnim[_fc._ind].SetTrigger("IN");
            _fc._particle.transform.position = transform.position;
            _fc._particle.SetActive(true);
            // Variant 0 adds twice as much as the others, e.g. four variant-0 pickups reach 0.8.
            if (_fc._ind == 0)
                _loadBar.fillAmount += 0.2f;
            else
                _loadBar.fillAmount += 0.1f; 
            if(_loadBar.fillAmount >= 1)
            {
                // Each further pickup while full sets _misket and fires IN again.
                _loadBar.fillAmount = 1;
                _ge._misket = true;
                _ge._misketUI.SetTrigger("IN");
            }
            gameObject.SetActive(false);
        }
    }

}
