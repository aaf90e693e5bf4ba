/*
 * Controls the player character in a 2D side view. Keyboard input or UI calls set a run direction
 * and trigger jumps, while DoUpdate applies horizontal velocity and clamps the player near the
 * camera. Collision callbacks decide when the player has landed or is pressed against a wall.
 * Damage lowers hp and updates the health icons, death leads to a game over panel with an
 * interstitial, and a rewarded video can revive the player. DoStart sets up a top banner and
 * preloads the game_over and backtomenu interstitials.
 */
using UnityEngine;
using SDK.Api;
using System;
using UnityEngine.Advertisements;

public class PlayerControl : MonoBehaviour
{

	public static PlayerControl Instance;
	public float hp;
	public float dame;
	public Rigidbody2D _rig;
	public Animator _ani;
	public float speedMove;
	public float speedJump;
	/// <summary>
	/// Run direction: -1 for left, 1 for right. DoUpdate multiplies it by speedMove.
	/// </summary>
	public int directioonMove;
	protected bool isClickRight;
	protected bool isClickLeft;
	protected bool isJump;
	/// <summary>
	/// False while the player is pressed against a wall; DoUpdate then stops applying run velocity
	/// until the player turns away from that wall or leaves it.
	/// </summary>
	protected bool isMove;
	protected bool isAttack;
	/// <summary>
	/// The wall object and the x of its contact point. OnMoveLeft and OnMoveRight compare PosGround
	/// with the player's x to see whether the new direction leads away from the wall.
	/// </summary>
	protected GameObject stayGround;
	protected float PosGround;
	public Transform PosOrigin, PosTarget;
	public GameObject[] _hp;
	public GameObject _gameOver, win, HsButton, PausePanel;
	public InterstitialAdControl interAdControl;
	bool isLoadedGameOver;
	public BannerAdControl bannerAdControl;

	public enum PlayerState
	{
		idle,
		run,
		attack,
		hit,
		die,
		hitfinal,
		wait

	}

	public PlayerState playerState = PlayerState.idle;
	// Use this for initialization
	void Start ()
	{
		
		DoStart ();
	}
	protected virtual void DoStart(){
		Instance = this;
		isMove = true;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install feeds 0 to this
		// animator parameter.
		_ani.SetFloat ("indexnv", PlayerPrefs.GetInt ("indexnv"));
		bannerAdControl = new BannerAdControl ();
		bannerAdControl.showBanner (2);

		isLoadedGameOver = false;
		interAdControl = new InterstitialAdControl ();
		interAdControl.setAdListener ();
		interAdControl.AdLoaded += new EventHandler<AdListenerEventAgr> (HandleAdLoaded);
		interAdControl.AdError += new EventHandler<AdListenerEventAgr> (HandleAdError);
		interAdControl.AdDismissed += new EventHandler<AdListenerEventAgr> (HandleAdDismissed);
		interAdControl.loadAds ("game_over");
		interAdControl.loadAds ("backtomenu");
	}
	// Update is called once per frame
	void Update ()
	{
		
		DoUpdate ();
	}
	protected virtual void DoUpdate(){
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			OnMoveRight ();
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			OnMoveLeft ();
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			Jump ();
		}
		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			OutMoveRight ();
		}
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			OutMoveLeft ();
		}
		// Escape is ignored while the win or game over panel is showing. A first press opens the
		// pause panel and freezes time; pressing again while paused hides the banner, shows the
		// backtomenu ad and loads the menu scene.
		if (Input.GetKeyDown (KeyCode.Escape) && !win.activeInHierarchy && !_gameOver.activeInHierarchy) {
			if (PausePanel.activeInHierarchy) {
				bannerAdControl.hideBanner ();
				interAdControl.showAds ("backtomenu");
				Application.LoadLevel ("menu");
				AudioControl.Instance.OpenSound ("bt");
			} else {
				PausePanel.SetActive (true);
				Time.timeScale = 0f;
			}
		}
				if (playerState == PlayerState.run && isMove) {
			_rig.velocity = new Vector2 (directioonMove * speedMove, _rig.velocity.y);
		}
		// Keeps the player within 3.2 world units either side of the camera's x; with the camera
		// at x = 10, for example, the player stays between 6.8 and 13.2.
		transform.position=new Vector2(Mathf.Clamp(transform.position.x,Camera.main.transform.position.x-3.2f,Camera.main.transform.position.x+3.2f),transform.position.y);
	}
	void ChangeIsAttack ()
	{
		isAttack = false;
	}

	public virtual void hit (float _dame)
	{
		if (playerState != PlayerState.die) {
			AudioControl.Instance.OpenSound ("plhit1");
			playerState = PlayerState.hit;
			_ani.Play ("hit", 0, 0);
			hp -= _dame;

			// Icon i stays visible while hp is above i. With three icons and hp dropping from 3 to
			// 2, icons 0 and 1 stay on and icon 2 turns off.
			for (int i = 0; i < _hp.Length; i++) {
				if (hp > i) {
					_hp [i].SetActive (true);
				} else {
					_hp [i].SetActive (false);
				}
			}
			if (hp <= 0) {
				playerState = PlayerState.die;
				_ani.Play ("die", 0, 0);
			}
		}
	}

	void OutHit ()
	{
		playerState = PlayerState.idle;
		isAttack = false;
		if (isClickLeft) {
			OnMoveLeft ();
		} else if (isClickRight) {
			OnMoveRight ();
		} else {
			Idle ();
		}

	}

	protected void Idle ()
	{
		playerState = PlayerState.idle;
		_rig.velocity = new Vector2 (0, _rig.velocity.y);
		_ani.Play ("idle", 0, 0);
	}

	public void Jump ()
	{
		if (playerState == PlayerState.idle || playerState == PlayerState.run) {
			// isJump is cleared on landing in DoOnCollisionEnter or by a revive in dismishs, so
			// this blocks a second jump in midair.
			if (!isJump) {
				isJump = true;
				_ani.Play ("jump_up", 0, 0);
				_rig.velocity = new Vector2 (_rig.velocity.x, speedJump);
			}
		}
	}

	public void OnMoveLeft ()
	{
		isClickLeft = true;
		// Movement is re-enabled only when the wall contact lies to the right of the player, so
		// turning left moves away from it.
		if (!isMove) {
			if (PosGround > transform.position.x) {
				isMove = true;
			}
		}

		if (playerState == PlayerState.idle && !isJump) {
			_ani.Play ("run", 0, 0);
		}
		if (playerState == PlayerState.idle || playerState == PlayerState.run) {
			transform.eulerAngles = new Vector2 (0, 180);
			directioonMove = -1;
			playerState = PlayerState.run;
		}
	}

	public void OnMoveRight ()
	{
		
		if (!isMove) {
			if (PosGround < transform.position.x) {
				isMove = true;
			}
		}
		isClickRight = true;
		if (playerState == PlayerState.idle && !isJump) {
			_ani.Play ("run", 0, 0);
		}
		if (playerState == PlayerState.idle || playerState == PlayerState.run) {
			transform.eulerAngles = new Vector2 (0, 0);
			directioonMove = 1;
			playerState = PlayerState.run;
		}


	}

	public void OutMoveRight ()
	{
		isClickRight = false;
		if (isClickLeft) {
			OnMoveLeft ();
		} else if (playerState == PlayerState.run) {
			if (!isJump) {
				Idle ();
			} else {
				playerState = PlayerState.idle;
				_rig.velocity = new Vector2 (0, _rig.velocity.y);
			}
		
		}
	}

	public void OutMoveLeft ()
	{
		isClickLeft = false;
		if (isClickRight) {
			OnMoveRight ();
		} else if (playerState == PlayerState.run) {
			if (!isJump) {
				Idle ();
			} else {
				playerState = PlayerState.idle;
				_rig.velocity = new Vector2 (0, _rig.velocity.y);
			}
		}
		
	}

	void CheckAttack (float _dame)
	{
		AudioControl.Instance.OpenSound ("plattack1");
		// Casts from PosOrigin toward PosTarget over exactly the distance between them and hits
		// only colliders on layer 9; each one tagged enemy takes the damage.
		RaycastHit2D[] hit = Physics2D.RaycastAll (PosOrigin.position, PosTarget.position - PosOrigin.position, Vector3.Distance (PosOrigin.position, PosTarget.position), 1 << 9);
		if (hit.Length > 0) {
			for (int i = 0; i < hit.Length; i++) {
				if (hit [i].collider.gameObject.tag == "enemy") {
					hit [i].collider.gameObject.GetComponent<EnemyControl> ().hit (_dame);
					AudioControl.Instance.OpenSound ("plhit1");
				}
			}
		}
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		DoOnCollisionEnter (col);
	}

	protected void DoOnCollisionEnter (Collision2D col)
	{

		if (col.gameObject.tag == "ground") {
			// A single contact point counts as a landing. With two contacts, equal y means a flat
			// surface, which counts as a landing only when it lies below the player's y plus 0.2.
			// Equal x means a vertical side, which stops movement and records the wall and its x.
			if (col.contacts.Length < 2) {

				isJump = false;
				if (playerState != PlayerState.hit && playerState != PlayerState.attack) {
					playerState = PlayerState.idle;
					if (isClickLeft) {
						OnMoveLeft ();
					} else if (isClickRight) {
						OnMoveRight ();
					} else {
						Idle ();
					}
				}
			} else if (col.contacts [0].point.y == col.contacts [1].point.y) {
				if (col.contacts [0].point.y < transform.position.y + 0.2f) {
					isJump = false;
					if (playerState != PlayerState.hit && playerState != PlayerState.attack) {
						playerState = PlayerState.idle;
						if (isClickLeft) {
							OnMoveLeft ();
						} else if (isClickRight) {
							OnMoveRight ();
						} else {
							Idle ();
						}
					}
				}
			} else if (col.contacts [0].point.x == col.contacts [1].point.x) {
				isMove = false;
				stayGround = col.gameObject;
				PosGround = col.contacts [0].point.x;
			}
		}
	}

	void OnCollisionExit2D (Collision2D col)
	{
		DoOnCollisionExit (col);
	}

	protected void DoOnCollisionExit (Collision2D col)
	{
		// Leaving the recorded wall, or any collision when no wall is recorded, lets running
		// resume.
		if (stayGround == null || stayGround == col.gameObject) {
			isMove = true;
			stayGround = null;
		}
	}
	void OnCollisionStay2D (Collision2D col)
	{
		DoOnCollisionStay (col);
	}

	protected void DoOnCollisionStay (Collision2D col)
	{
		if (col.contacts.Length < 2) {
			PosGround = col.contacts [0].point.x;
			// A contact blocks movement only when the player faces it. A contact left of the
			// player blocks when the player faces left (y rotation 180); otherwise it blocks when
			// the player faces right (y rotation 0).
			if (PosGround < transform.position.x) {
				if (transform.eulerAngles.y == 180) {
					isMove = false;
					stayGround = col.gameObject;
				}
			}else if (transform.eulerAngles.y == 0) {
				isMove = false;
				stayGround = col.gameObject;
			}
		} else if (col.contacts [0].point.x == col.contacts [1].point.x) {
			PosGround = col.contacts [0].point.x;
			
			if (PosGround < transform.position.x) {
				if (transform.eulerAngles.y == 180) {
					isMove = false;
					stayGround = col.gameObject;
				}
			} else if (transform.eulerAngles.y == 0) {
				isMove = false;
				stayGround = col.gameObject;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{

		if (col.gameObject.tag == "next") {
			win.SetActive (true);
			// Reaching an object tagged next shows the win panel along with the game_over
			// interstitial.
			interAdControl.showAds ("game_over");
		}
	}

	void gdie ()
	{
		_gameOver.SetActive (true);
		Time.timeScale = 0f;
		interAdControl.showAds ("game_over");
	}

	public void hs ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ("rewardedVideo", new ShowOptions () {
				resultCallback = result => {
					// Only a finished video revives the player; a skipped or failed one leaves the
					// game over panel up.
					if (result.ToString ()=="Finished") {
						dismishs ();
					}
				}
			});
		}
	}

	void dismishs ()
	{
		Time.timeScale = 1f;
		_gameOver.SetActive (false);
		playerState = PlayerState.idle;
		Idle ();
		// The revive resumes time, restores hp to 3 and every health icon, and hides the revive
		// button. It then deals 15 damage to enemies on layer 9 within 1.5 units.
		hp = 3f;
		isAttack = false;
		isJump = false;
		for (int i = 0; i < _hp.Length; i++) {
			_hp [i].SetActive (true);

		}
		HsButton.SetActive (false);

		Collider2D[] hit = Physics2D.OverlapCircleAll (transform.position, 1.5f, 1 << 9);
		if (hit.Length > 0) {
			for (int i = 0; i < hit.Length; i++) {
				if (hit [i].gameObject.tag == "enemy") {
					hit [i].gameObject.GetComponent<EnemyControl> ().hit (15f);
					AudioControl.Instance.OpenSound ("plhit1");

				}
			}
		}
	}
	public void HandleAdLoaded (object sender, AdListenerEventAgr args)
	{
		if (args.param == "game_over") {
			isLoadedGameOver = true;
		}
		interAdControl.showTest ("HandleAdLoaded event received with param = " + args.param);
	}

	public void HandleAdError (object sender, AdListenerEventAgr args)
	{
	}
	public void HandleAdDismissed (object sender, AdListenerEventAgr args)
	{ 
		interAdControl.showTest ("HandleAdDismissed event received with param = " + args.param);

	}
}
