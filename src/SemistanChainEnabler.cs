/*
 * Hides its chains at start. A Player entering the trigger fires IN on _semistan. VisibleChains
 * shows the chains and launches _rigid with gravity on and an impulse of (5000, 10000) *
 * fixedDeltaTime, for example (100, 200) at 0.02 s.
 */
using UnityEngine;

public class SemistanChainEnabler : MonoBehaviour {

	public GameObject[] _chains;
	public Animator _semistan;
	public Rigidbody _rigid;

	void Start () {
		for(int i=0;i<_chains.Length;i++)
		{
			_chains [i].SetActive (false);
		}
	}
	
	public void VisibleChains () {
		for(int i=0;i<_chains.Length;i++)
		{
			_chains [i].SetActive (true);
		}
		_rigid.useGravity = true;
		_rigid.AddForce (new Vector3(5000 * Time.fixedDeltaTime, 10000 * Time.fixedDeltaTime, 0), ForceMode.Impulse);
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.transform.tag == "Player")
		{
			_semistan.SetTrigger ("IN");
		}
	}
}
