/*
 * Resettable pickup: each enable restores position, rotation and physics, hides the particle,
 * shows _bonus and one of two random _ms variants whose index _ind BonusTrigger reads. Player
 * contact plays an animation, turns gravity on and flings the object up, forward and spinning.
 */
using UnityEngine;

public class FireCemil : MonoBehaviour {

    public Animator _anim;
    public Transform _transform;
    public Rigidbody _rigid;
    public GameObject[] _ms;
    public GameObject _bonus;
    public GameObject _particle;
    public int _ind;
    private Vector3 _pos;
    private float _force;

    void Awake()
    {
        // The force is multiplied by fixedDeltaTime below; with a 0.02 step the velocity change is
        // 15 to 30 sideways, 100 to 135 upward, and -200 spin about z.
        _force = 5000;
        // Captured once so OnEnable can return the object here on every reuse.
        _pos = _transform.localPosition;
    }

    void OnEnable()
    {
        _particle.SetActive(false);
        _bonus.SetActive(true);
        _ms[0].SetActive(false);
        _ms[1].SetActive(false);
        // The integer Range excludes its max, so _ind is 0 or 1, matching the two _ms entries.
        _ind = UnityEngine.Random.Range(0, 2);
        _ms[_ind].SetActive(true);
        _transform.localPosition = _pos;
        _transform.eulerAngles = Vector3.zero;
        _rigid.velocity = Vector3.zero;
        _rigid.angularVelocity = Vector3.zero;
        // Gravity stays off, so the object hangs in place until it is touched.
        _rigid.useGravity = false;
    }

    void OnTriggerEnter(Collider c)
    {
        if(c.transform.tag == "Player")
        {
            _anim.SetTrigger("IN");
            _rigid.useGravity = true;
            _rigid.AddForce(new Vector3((UnityEngine.Random.Range(1.5f,3f) *  (_force / 10) * Time.fixedDeltaTime), (UnityEngine.Random.Range(1f, 1.35f) * _force * Time.fixedDeltaTime),0), ForceMode.VelocityChange);
            _rigid.AddTorque(new Vector3(0, 0, -(_force * 2) * Time.fixedDeltaTime), ForceMode.VelocityChange);
        }
    }

}
