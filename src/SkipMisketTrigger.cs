/*
 * When the Player passes, it ends the misket state on GameEngine and PlayerController. It also
 * re-enables _engeller, which is hidden on enable, hides the misket UI and empties the load bar.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkipMisketTrigger : MonoBehaviour {

	public GameObject _engeller;
	public MisketTrigger _mt;
	public Image _loadBar;

	void OnEnable()
	{
		_engeller.SetActive (false);
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.transform.tag == "Player")
		{
			_mt._ge._misket = false;
			_mt._ge._pc._top = false;
			_engeller.SetActive (true);
			_mt._ge._misketUI.SetTrigger("OUT");
			_loadBar.fillAmount = 0;
		}
	}

}
