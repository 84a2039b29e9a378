/*
 * Undoes a special run mode: plays a sound, stops two audio sources, restarts the music, restores
 * the time scale kept on _mt and hides the related UI.
 */
using UnityEngine;

public class BackToNormal : MonoBehaviour
{
    public SoundCTRL _sc;
    public MisketTrigger _mt;

    public void Normal()
    {
        _sc.PlaySound(_sc._misketTopBitme);
        _sc._misketTopMuzik.Stop();
        _sc._misketTopSurec.Stop();
        _sc.PlayMusic(_sc._music);
        Time.timeScale = _mt._ts;
        _mt._ge._pc._top = false;
        _mt._ge._pc._topFire.SetActive(false);
        // GameEngine multiplies the marker speed by this, so 1 returns distance to its base rate.
        _mt._ge._meterMult = 1;
        _mt._bar.enabled = false;
        _mt._ge._misketUI.SetTrigger("OUT");
    }
}
