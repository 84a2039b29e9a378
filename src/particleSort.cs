/*
 * At start, puts the particle renderer on the ForeGround or BackGround sorting layer according to
 * _foreGround. Both layer names must exist among the project's sorting layers.
 */
using UnityEngine;

public class particleSort : MonoBehaviour {

	public bool _foreGround;

	void Start () {
		if(_foreGround)
		{
			this.GetComponent<ParticleSystemRenderer> ().sortingLayerName = "ForeGround";
		}else
		{
			this.GetComponent<ParticleSystemRenderer> ().sortingLayerName = "BackGround";
		}
	}
	
}
