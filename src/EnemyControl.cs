/*
 * Base enemy: Unity's Start and Update forward to virtual DoStart and DoUpdate for subclasses to
 * extend, and hit subtracts damage from _hp, which DoStart copies from hp.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour {
	public Animator _ani;
	public Rigidbody2D _rig;
    public GameObject effhit;
	public float hp,dame;
	[HideInInspector]
	public float _hp;
	public enum EnemyState{idle=0,run=1,hit=2,attack=3,die=4}
    protected bool _isActive;
    protected bool isJump;
    public EnemyState enemyState;
    void Start()
    {
        DoStart();
    }
    protected virtual void DoStart() {
        _hp = hp;
    }
    void Update()
    {
        DoUpdate();
    }
    protected virtual void DoUpdate() { }

    public virtual void hit(float _dame) {
		_hp -= _dame;
	}
	void Destroythis(){
		Destroy (gameObject);
	}
	/// <summary>
	/// Kinematic mode stops physics from moving the body, velocity is zeroed and the scale is set
	/// uniformly to _scale.
	/// </summary>
	void ChangeVelocityToZero(float _scale){
		_rig.isKinematic = true;
		transform.localScale = new Vector2 (_scale, _scale);
		_rig.velocity = Vector2.zero;
	}
}
