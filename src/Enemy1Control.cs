/*
 * Drives a melee enemy that, once on screen, chases the player along x, stops within
 * distanceAttack, attacks after a random delay and jumps at trigger zones. DoUpdate steers and
 * moves it each frame while in the run state. Attack, Idle and RunToPlay switch enemyState and the
 * animation, and RunAccept paces attacks through the acceptAttack and isRunIEAttack flags. The
 * collision callbacks clear isMove at walls and end jumps on landing, and the visibility callbacks
 * toggle _isActive, so the enemy stays passive until first seen. hit knocks the enemy back,
 * further on every third hit, and marks it dead once _hp reaches zero.
 */
using UnityEngine;
using System.Collections;

public class Enemy1Control : EnemyControl
{
    /// <summary>
    /// Wall object that stopped movement, or null when there is none; OnCollisionExit2D resumes
    /// movement only when leaving this object or when it is null.
    /// </summary>
    GameObject stayGround;
    /// <summary>
    /// x of the wall contact point recorded by the collision callbacks.
    /// </summary>
    float PosGround;
    bool isMove;
    /// <summary>
    /// +1 when the player is to the right (sprite turned 180° on y), -1 otherwise; OnTriggerStay2D
    /// compares it with the zone's directionJump to decide whether to jump.
    /// </summary>
    int directioonMove;
    public float SpeedMove;
    public float distanceAttack=0.4f;
    /// <summary>
    /// Set true only by RunAccept after its delay and cleared when an attack starts, so each attack
    /// needs a fresh delay.
    /// </summary>
    bool acceptAttack;
    /// <summary>
    /// True while a RunAccept coroutine is waiting, which keeps DoUpdate from starting another one
    /// every frame.
    /// </summary>
    bool isRunIEAttack;
    /// <summary>
    /// Cycles 0, 1, 2; the hit that finds it at 2 gives the large knockback and resets it to 0.
    /// </summary>
    int counthit;
    // Use this for initialization
    protected override void DoStart()
    {
        base.DoStart();
		// Starts inactive, so the enemy does nothing until OnBecameVisible switches it on.
		_isActive = false;
        counthit = 0;
    }

    // Update is called once per frame
    protected override void DoUpdate()
    {
        base.DoUpdate();
        // Nothing here runs while off screen, because OnBecameInvisible clears _isActive.
        if (_isActive)
        {
            if (enemyState != EnemyControl.EnemyState.die)
            {
                // Steering and approach happen only in the run state; in idle, hit and attack,
                // other methods set the velocity.
                if (enemyState == EnemyControl.EnemyState.run)
                {
                    // Facing follows the player. Turning 180° on y also flips transform.right, so
                    // the -transform.right used by CheckAttack's raycast points toward the player.
                    if (transform.position.x < PlayerControl.Instance.transform.position.x)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                        directioonMove = 1;
                    }
                    else {
                        transform.eulerAngles = Vector2.zero;
                        directioonMove = -1;
                    }

                    // When a wall has cleared isMove, horizontal velocity is not driven here.
                    if (isMove)
                    {
                        _rig.velocity = new Vector2(directioonMove * SpeedMove, _rig.velocity.y);
                    }
                    // Stops when close on x and not jumping. Example: distanceAttack 0.4, enemy at
                    // x 2.0 and player at x 2.3 give 0.3, so the enemy stops.
                    if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < distanceAttack&&!isJump)
                    {
                        _rig.velocity = new Vector2(0, _rig.velocity.y);
                        // Three cases: delay done, so attack; delay running, so stay idle;
                        // neither, so go idle and start the delay. Idle leaves the run state, so
                        // this branch does not repeat until RunToPlay sets run again.
                        if (acceptAttack)
                        {
                            Attack();
                        }
                        else if (isRunIEAttack)
                        {
                            Idle();
                        }
                        else {
                            Idle();
                            StartCoroutine(RunAccept());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies damage through the base class, then enters the hit state, which stops DoUpdate
    /// steering until something such as OutHit changes the state.
    /// </summary>
    public override void hit(float _dame) {
        base.hit(_dame);
        _ani.Play("hit", 0, 0);
        _rig.velocity = new Vector2(0, _rig.velocity.y);
        enemyState = EnemyControl.EnemyState.hit;
        if (counthit < 2)
        {
            // Mathf.Sign(enemy x - player x) pushes away from the player. Example: enemy at 1 and
            // player at 3 give -1, a push left at 0.5.
            _rig.velocity = new Vector2(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x) * 0.5f, 0);
            counthit++;
        }
        else {
            counthit = 0;
			// Third hit in a row: a stronger push of 3 away from the player and 2 upward.
			_rig.velocity = new Vector2(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x) * 3, 2);
 
        }
        Instantiate(effhit,transform.position,Quaternion.identity);
        // Checked after the knockback, so a fatal hit replaces it with a push of 4. The die state
        // is final, because every other state-changing method here checks for die first.
        if (_hp <= 0)
        {
            enemyState = EnemyControl.EnemyState.die;
            CheckNextControl.Instance.Check();
            _ani.Play("die", 0, 0);
            _rig.velocity = new Vector2(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x) * 4, 0);
            gameObject.layer = LayerMask.NameToLayer("nothit");
            AudioControl.Instance.OpenSound("die");
        }
    }

    /// <summary>
    /// Attacks only from run or idle, while on the ground and still in range; if the player left
    /// the range during the RunAccept delay, the enemy resumes the chase.
    /// </summary>
    void Attack()
    {
        if (enemyState != EnemyControl.EnemyState.die && _isActive && !isJump)
        {
            if (enemyState == EnemyControl.EnemyState.run || enemyState == EnemyControl.EnemyState.idle)
            {
                _rig.velocity = new Vector2(0, _rig.velocity.y);
                if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < distanceAttack)
                {
                    _ani.Play("attack", 0, 0);
                    enemyState = EnemyControl.EnemyState.attack;
                    acceptAttack = false;
                }
                else {
                    RunToPlay();
                }
            }
        }
    }
    /// <summary>
    /// Chooses what follows an attack: still in range means idle plus a new random delay, out of
    /// range means chase, and off screen means idle.
    /// </summary>
    void OutAttack()
    {
        if (_isActive)
        {
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < distanceAttack)
            {
                Idle();    
                StartCoroutine(RunAccept());
            }
            else
            {
                RunToPlay();
            }
        }
        else {
            Idle();
        }
    }

    IEnumerator RunAccept() {
        isRunIEAttack = true;
        // The random 0.01–0.4 s wait runs before acceptAttack is set, so an attack never starts on
        // the same frame the enemy stops.
        yield  return  new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.4f));
        acceptAttack = true;
        isRunIEAttack = false;
        // Calls Attack directly, because the enemy is now idle and DoUpdate's in-range branch no
        // longer runs; Attack checks range and state again.
        Attack();
    }
    /// <summary>
    /// Leaves the hit state: chases again when on screen, otherwise idles.
    /// </summary>
    void OutHit() {
        if (_isActive)
        {
            RunToPlay();
        }
        else {
            Idle();
        }
    }
    /// <summary>
    /// Also clears isMove, so DoUpdate won't drive velocity until RunToPlay sets it again.
    /// </summary>
    void Idle() {
        if (enemyState != EnemyControl.EnemyState.die)
        {
            enemyState = EnemyControl.EnemyState.idle;
            isMove = false;
            _ani.Play("idle", 0, 0);
            _rig.velocity = new Vector2(0, _rig.velocity.y);
        }
    }
    /// <summary>
    /// Sets facing and direction at once, the same way DoUpdate does, so running heads toward the
    /// player from its first frame.
    /// </summary>
    void RunToPlay() {
        if (enemyState != EnemyControl.EnemyState.die && _isActive)
        {
            isMove = true;
            if (transform.position.x < PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = new Vector2(0, 180);
                directioonMove = 1;
            }
            else {
                transform.eulerAngles = Vector2.zero;
                directioonMove = -1;
            }
            enemyState = EnemyControl.EnemyState.run;
            _ani.Play("run", 0, 0);
        }
    }

    /// <summary>
    /// Deals damage when a raycast from the enemy along -transform.right, which faces the player,
    /// hits a collider in layer mask 256 within distanceAttack + 0.1; the extra 0.1 still reaches a
    /// player at exactly attack range. The sound plays whether or not the ray hits.
    /// </summary>
    void CheckAttack()
    {
        RaycastHit2D _ray=Physics2D.Raycast(transform.position,-transform.right,distanceAttack+0.1f,256);
        if (_ray.collider != null)
        {
            PlayerControl.Instance.hit(dame);
        }
        AudioControl.Instance.OpenSound("attack1");
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (enemyState != EnemyControl.EnemyState.die && _isActive)
        {
            // Two contacts with equal x mean a vertical face; a single contact is no wall. Movement
            // stops only when that wall lies on the side the enemy is moving toward, and the wall
            // is remembered in stayGround.
            if (col.contacts.Length > 1 && (col.contacts[0].point.x == col.contacts[1].point.x) && enemyState == EnemyControl.EnemyState.run)
            {
                PosGround = col.contacts[0].point.x;
                // Example: enemy at x 1.5, wall contact at x 1.0 and direction -1 mean it is
                // walking into the wall, so movement stops.
                if (PosGround < transform.position.x)
                {
                    if (directioonMove < 0)
                    {
                        isMove = false;
                        stayGround = col.gameObject;
                    }
                    else
                    {
                        isMove = true;
                        stayGround = null;
                    }
                }
                else
                {
                    if (directioonMove > 0)
                    {
                        isMove = false;
                        stayGround = col.gameObject;
                    }
                    else
                    {
                        isMove = true;
                        stayGround = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaving the remembered wall, or any collider when none is remembered, lets DoUpdate drive
    /// movement again; leaving another object keeps the wall stop.
    /// </summary>
    void OnCollisionExit2D(Collision2D col) {
        if (enemyState != EnemyControl.EnemyState.die && _isActive)
        {
            if (stayGround == null || stayGround == col.gameObject)
            {
                isMove = true;
                stayGround = null;
            }
        }
    }

	void OnCollisionEnter2D(Collision2D col) {
		if (enemyState != EnemyControl.EnemyState.die && _isActive && col.gameObject.tag=="ground")
        {
            // A single contact, or equal contact y, means landing on a flat top. That ends the jump
            // and restarts the chase. Equal x means hitting a wall on entry.
            if(col.contacts.Length < 2 || col.contacts[0].point.y == col.contacts[1].point.y){
                RunToPlay();
				// isJump is cleared only here, on landing on a flat surface tagged ground; Attack
				// and DoUpdate's in-range stop both wait for it.
				isJump=false;
            }else if (col.contacts[0].point.x == col.contacts[1].point.x)
            {
				isMove=false;
				stayGround=col.gameObject;
				PosGround=col.contacts[0].point.x;
			}
		}
	}

	/// <summary>
	/// Jumps when running or idle, farther than distanceAttack from the player and heading in the
	/// zone's directionJump. The zone's forceJump becomes the upward velocity and x velocity is
	/// kept.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(enemyState != EnemyControl.EnemyState.die && _isActive && col.gameObject.tag=="onjump")
        {
            if (enemyState == EnemyControl.EnemyState.run || enemyState == EnemyControl.EnemyState.idle)
            {
                if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) > distanceAttack && directioonMove == col.gameObject.GetComponent<OnjumpControl>().directionJump)
                {
                    isJump = true;
                    _ani.Play("idle", 0, 0);
                    _rig.velocity = new Vector2(_rig.velocity.x, col.gameObject.GetComponent<OnjumpControl>().forceJump);
                }
            }
		}
	}

    /// <summary>
    /// Only clears _isActive; state and velocity stay as they are.
    /// </summary>
    void OnBecameInvisible()
    {
        _isActive = false;
    }
    /// <summary>
    /// Switches the enemy on and starts the chase.
    /// </summary>
    void OnBecameVisible()
    {
        _isActive = true;
        isMove = true;
        RunToPlay();
    }
}
