/*
 * Plays level scenes through keys, messages and direct calls on the player, enemies and UI,
 * checking movement, walls, combat, hearts, pause, level progression and rewarded videos. Touch
 * pairs two named objects into a contact and sends it as a collision or trigger message. Tap
 * presses a key and steps one frame without releasing it, so a tapped key stays held until
 * Engine.Release. Video tests call Advertisement.Initialize first, since without it no video is
 * shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Looked up on each access, so after a scene is reopened it refers to the new scene's player.
	/// </summary>
	static PlayerControl Player { get { return Get<PlayerControl> ("Player"); } }

	static void Touch (string self, string other, string message = "OnCollisionEnter2D")
	{
		// Send asserts that some component handled the message, so a misspelled or removed handler
		// fails here.
		Send (self, message, Scenes.Contact (Find (self), Find (other)));
	}

	[Fact]
	public void PlayerRunsTurnsJumpsAndStaysNearTheCamera ()
	{
		// Saved before Open so the scene's Start reads it; the animator receives it as a float
		// parameter.
		PlayerPrefs.SetInt ("indexnv", 2);
		Open ("a");
		Assert.Equal (2, Player._ani.GetFloat ("indexnv"));
		Touch ("Player", "Ground");
		Engine.Press (KeyCode.RightArrow);
		// 30 frames at the default 1/60 s are half a second of game time.
		Frames (30);
		Assert.Equal (1, Player.transform.position.x, 3);
		Assert.Equal ("run", Player._ani.state);
		// Tap leaves LeftArrow held together with RightArrow; left wins while both are down, and
		// releasing it hands the direction back to the still-held RightArrow.
		Tap (KeyCode.LeftArrow);
		Assert.Equal (-1, Player.directioonMove);
		Assert.Equal (180, Player.transform.eulerAngles.y);
		Engine.Release (KeyCode.LeftArrow);
		Frames (1);
		Assert.Equal (1, Player.directioonMove);
		Frames (240);
		// After four more seconds of holding right, x is held at about 3.2; the slack of 2/60
		// allows a single frame of overshoot.
		Assert.InRange (Player.transform.position.x, 3.2f, 3.2f + 2 / 60f);
		Engine.Release (KeyCode.RightArrow);
		Frames (1);
		Assert.Equal (PlayerControl.PlayerState.idle, Player.playerState);
		Assert.Equal (0, Player._rig.velocity.x);

		Tap (KeyCode.UpArrow);
		Assert.Equal (5, Player._rig.velocity.y);
		Assert.Equal ("jump_up", Player._ani.state);
		// Zeroing the velocity and tapping again checks that there is no second jump without a new
		// ground contact.
		Player._rig.velocity = Vector2.zero;
		Tap (KeyCode.UpArrow);
		Assert.Equal (0, Player._rig.velocity.y);
		Touch ("Player", "Ground");
		Tap (KeyCode.UpArrow);
		Assert.Equal (5, Player._rig.velocity.y);
	}

	[Fact]
	public void WallsBlockAndUnblock ()
	{
		Open ("a");
		// Placed against the wall's right face, so holding left must not move it while the contact
		// lasts.
		Player.transform.position = new Vector2 (-2.2f, 0);
		Touch ("Player", "Wall");
		Engine.Press (KeyCode.LeftArrow);
		Frames (10);
		Assert.Equal (-2.2f, Player.transform.position.x, 3);
		Engine.Release (KeyCode.LeftArrow);
		Engine.Press (KeyCode.RightArrow);
		Frames (10);
		Assert.True (Player.transform.position.x > -2.1f);
		Engine.Release (KeyCode.RightArrow);
		Frames (1);

		Player.transform.position = new Vector2 (-2.2f, 0);
		// LeftArrow stays held through the helper, pushing into the wall during the stay and
		// carrying the player away once the contact exits.
		Tap (KeyCode.LeftArrow);
		StaysAtTheWallUntilItLeaves ("Player");

		// Made visible so the enemy moves; the player is placed to its left and above, and the
		// helper needs its movement after the exit to take it past -2.3.
		Send ("Enemy2", "OnBecameVisible");
		Find ("Enemy2").transform.position = new Vector2 (-2.2f, 0);
		Player.transform.position = new Vector2 (-3.5f, 2);
		StaysAtTheWallUntilItLeaves ("Enemy2");
	}

	/// <summary>
	/// Runs left against the wall's right face at -2.5, then leaves it.
	/// </summary>
	static void StaysAtTheWallUntilItLeaves (string name)
	{
		// Ten frames in contact must leave x at -2.2 to three decimals, then ten free frames must
		// carry it left.
		Touch (name, "Wall", "OnCollisionStay2D");
		Frames (10);
		Assert.Equal (-2.2f, Find (name).transform.position.x, 3);
		Touch (name, "Wall", "OnCollisionExit2D");
		Frames (10);
		Assert.True (Find (name).transform.position.x < -2.3f);
	}

	[Fact]
	public void AttackHitsEnemiesOnItsLine ()
	{
		Open ("a");
		Touch ("Player", "Ground");
		// Enemy1 is moved next to the player so the attack reaches it, while Enemy2 stays where it
		// was.
		Find ("Enemy1").transform.position = new Vector2 (0.6f, 0);
		Tap (KeyCode.Space);
		Assert.Equal ("attack1", Player._ani.state);
		// A second press during attack1 is ignored until ChangeIsAttack allows the combo step to
		// attack2.
		Tap (KeyCode.Space);
		Assert.Equal ("attack1", Player._ani.state);
		Send ("Player", "ChangeIsAttack");
		Tap (KeyCode.Space);
		Assert.Equal ("attack2", Player._ani.state);
		// The 5f reaches the handler through Call, which converts IConvertible values when the
		// parameter is a primitive type; Enemy1 falls to 5 while Enemy2 keeps 10.
		Send ("Player", "CheckAttack", 5f);
		Assert.True (Said ("sound plattack1"));
		Assert.Equal (5, Get<EnemyControl> ("Enemy1")._hp);
		Assert.Equal (10, Get<EnemyControl> ("Enemy2")._hp);
		// OutAttack ends the combo, so the next Space starts over at attack1.
		Send ("Player", "OutAttack");
		Assert.Equal ("idle", Player._ani.state);
		Tap (KeyCode.Space);
		Assert.Equal ("attack1", Player._ani.state);
	}

	[Fact]
	public void HitsTakeHeartsThenDeathEndsTheGame ()
	{
		Open ("a");
		Frames (1);
		// From full health one hit removes Heart2; two more end at 0 with Heart0 gone and the die
		// animation playing.
		Player.hit (1);
		Assert.Equal ("hit", Player._ani.state);
		Assert.True (Said ("sound plhit1"));
		Assert.Null (Find ("Heart2"));
		Assert.NotNull (Find ("Heart1"));
		Player.hit (2);
		Assert.Equal ("die", Player._ani.state);
		Assert.Null (Find ("Heart0"));
		// A hit after death keeps hp at 0 rather than going negative.
		Player.hit (1);
		Assert.Equal (0, Player.hp);
		// gdie shows GameOver, freezes time with timeScale 0 and shows the game_over interstitial.
		Send ("Player", "gdie");
		Assert.NotNull (Find ("GameOver"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (Said ("interstitial shown game_over"));
	}

	[Fact]
	public void HeartsStayLitWhileHpIsAboveTheirIndex ()
	{
		Open ("a");
		// Worked example: 2.5 - 1 = 1.5, and a heart stays while hp is above its index, so Heart0
		// (1.5 > 0) and Heart1 (1.5 > 1) remain and Heart2 goes.
		Player.hp = 2.5f;
		Player.hit (1);
		Assert.NotNull (Find ("Heart0"));
		Assert.NotNull (Find ("Heart1"));
		Assert.Null (Find ("Heart2"));
	}

	[Fact]
	public void FinishedVideoRevivesAndPushesBackNearEnemies ()
	{
		Advertisement.Initialize ("game");
		Open ("a");
		// Only Enemy1 is moved next to the player, so the revive reaches it and Enemy2 keeps its
		// 10.
		Find ("Enemy1").transform.position = new Vector2 (1, 0);
		Player.hit (3);
		Send ("Player", "gdie");
		// hs shows the video, then restores time, full hp and every heart, hides GameOver and the
		// revive button, and drives the nearby enemy's _hp down to -5.
		Player.hs ();
		Assert.True (Said ("ad shown rewardedVideo"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (3, Player.hp);
		Assert.NotNull (Find ("Heart0"));
		Assert.NotNull (Find ("Heart2"));
		Assert.Null (Find ("GameOver"));
		Assert.False (Player.HsButton.activeSelf);
		Assert.Equal (-5, Get<EnemyControl> ("Enemy1")._hp);
		Assert.Equal (10, Get<EnemyControl> ("Enemy2")._hp);
	}

	[Fact]
	public void EscapePausesThenLeavesUnlessTheGameEnded ()
	{
		Open ("a");
		// The first Escape opens Pause and stops time; the second leaves for the menu with the
		// banner hidden, a backtomenu interstitial and the button sound.
		Tap (KeyCode.Escape);
		Assert.NotNull (Find ("Pause"));
		Assert.Equal (0, Time.timeScale);
		Tap (KeyCode.Escape);
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.True (Said ("banner hidden"));
		Assert.True (Said ("interstitial shown backtomenu"));
		Assert.True (Said ("sound bt"));

		Open ("a");
		// With the win panel up, Escape opens no Pause.
		Player.win.SetActive (true);
		Tap (KeyCode.Escape);
		Assert.Null (Find ("Pause"));
	}

	[Fact]
	public void TheWayOnOpensWhenAllEnemiesDieAndWins ()
	{
		Open ("a");
		// Next stays absent while an enemy lives; once both are dead it appears, and entering its
		// trigger wins.
		Get<EnemyControl> ("Enemy1").hit (10);
		Assert.Null (Find ("Next"));
		Get<EnemyControl> ("Enemy2").hit (10);
		// The Collider2D itself is the argument here, not a contact.
		Send ("Player", "OnTriggerEnter2D", Get<Collider2D> ("Next"));
		Assert.NotNull (Find ("Win"));
		Assert.True (Said ("interstitial shown game_over"));
	}

	[Fact]
	public void LevelButtonsGoHomeReplayAndNext ()
	{
		Open ("a");
		// home shows the backtomenu interstitial at once and loads the menu on the next frame.
		Send ("UI", "home");
		Assert.True (Said ("interstitial shown backtomenu"));
		Frames (1);
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.True (Said ("sound bt"));
		Open ("b");
		// replay reloads the current scene; Next then loads the following index, 4.
		Send ("UI", "replay");
		Frames (1);
		Assert.Equal ("b", Application.loadedLevelName);
		Send ("UI", "Next");
		Frames (1);
		Assert.Equal (4, Application.loadedLevel);
	}

	[Theory]
	[InlineData (3, false, 4)]
	[InlineData (4, true, 5)]
	[InlineData (7, true, 8)]
	[InlineData (8, false, 1)]
	public void OnlyLevelsFourToSevenWaitForAVideo (int level, bool video, int next)
	{
		Advertisement.Initialize ("game");
		// Opens the scene at position level in Scenes.Order, and the same number forms the
		// unlocklv key. Level 8 shows no video and wraps to 1; levels 4 and 7, the ends of the
		// video range, set their key to 1 and advance.
		Open (Scenes.Order [level]);
		Send ("UI", "Next");
		Frames (1);
		Assert.Equal (video, Said ("ad shown rewardedVideo"));
		Assert.Equal (next, Application.loadedLevel);
		Assert.Equal (video ? 1 : 0, PlayerPrefs.GetInt ("unlocklv" + level));
	}

	[Fact]
	public void UnlockedOrVideolessLevelsAdvanceAndAnyVideoResultAdvances ()
	{
		// A saved unlock for level 5 lets Next reach 6 without a video; 6 then reaches 7 although
		// Advertisement was never initialized, so a video that cannot show does not block.
		PlayerPrefs.SetInt ("unlocklv5", 1);
		Open ("d");
		Send ("UI", "Next");
		Frames (1);
		Assert.Equal (6, Application.loadedLevel);
		Send ("UI", "Next");
		Frames (1);
		Assert.Equal (7, Application.loadedLevel);
		Advertisement.Initialize ("game");
		// A failed result still advances to 8 but leaves unlocklv7 at 0.
		Advertisement.result = ShowResult.Failed;
		Send ("UI", "Next");
		Frames (1);
		Assert.True (Said ("ad shown rewardedVideo"));
		Assert.Equal (8, Application.loadedLevel);
		Assert.Equal (0, PlayerPrefs.GetInt ("unlocklv7"));
	}

	[Fact]
	public void EnemyChasesAttacksDiesAndLeavesTheHitLayer ()
	{
		Open ("a");
		var enemy = Get<Enemy1Control> ("Enemy1");
		// Not yet visible, so 30 frames leave Enemy1 at its start of 2.5.
		Frames (30);
		Assert.Equal (2.5f, enemy.transform.position.x);
		Send ("Enemy1", "OnBecameVisible");
		// Once visible it closes on the player within 150 frames, 2.5 s, stopping at most 0.4 to
		// its right and attacking.
		Frames (150);
		Assert.InRange (enemy.transform.position.x - Player.transform.position.x, 0, 0.4f);
		Assert.Equal ("attack", enemy._ani.state);
		// The enemy attack takes the player from 3 hp to 2.
		Send ("Enemy1", "CheckAttack");
		Assert.Equal (2, Player.hp);
		Assert.True (Said ("sound attack1"));
		enemy.hit (10);
		Assert.Equal ("die", enemy._ani.state);
		// Physics2D queries only see colliders whose bit 1 << layer is set in the mask, so the
		// move to layer 10 changes which casts can find the dead enemy.
		Assert.Equal (10, enemy.gameObject.layer);
		Assert.True (Said ("sound die"));
		// The one argument both makes the body kinematic and becomes the x scale.
		Send ("Enemy1", "ChangeVelocityToZero", 0.5f);
		Assert.True (enemy._rig.isKinematic);
		Assert.Equal (0.5f, enemy.transform.localScale.x);
		Send ("Enemy1", "Destroythis");
		Assert.Null (Find ("Enemy1"));

		var other = Get<Enemy1Control> ("Enemy2");
		Send ("Enemy2", "OnBecameVisible");
		Frames (10);
		// After OnBecameInvisible, with its velocity cleared, it no longer moves on its own.
		Send ("Enemy2", "OnBecameInvisible");
		float x = other.transform.position.x;
		other._rig.velocity = Vector2.zero;
		Frames (10);
		Assert.Equal (x, other.transform.position.x);
	}

	[Fact]
	public void EnemyKnockbackGrowsOnTheThirdHit ()
	{
		Open ("a");
		var enemy = Get<Enemy1Control> ("Enemy1");
		// Both hp and _hp are raised to 100 so four hits cannot kill it.
		enemy.hp = enemy._hp = 100;
		enemy.hit (1);
		Assert.Equal (new Vector2 (0.5f, 0), enemy._rig.velocity);
		enemy.hit (1);
		Assert.Equal (new Vector2 (0.5f, 0), enemy._rig.velocity);
		enemy.hit (1);
		// The third hit knocks back harder: hits 1, 2 and 4 give (0.5, 0) and hit 3 gives (3, 2).
		Assert.Equal (new Vector2 (3, 2), enemy._rig.velocity);
		enemy.hit (1);
		Assert.Equal (new Vector2 (0.5f, 0), enemy._rig.velocity);
	}

	[Fact]
	public void JumpPointLaunchesOnlyEnemiesMovingItsWay ()
	{
		Open ("a");
		Send ("Enemy1", "OnBecameVisible");
		Send ("Enemy2", "OnBecameVisible");
		Frames (1);
		Send ("Enemy1", "OnTriggerStay2D", Get<Collider2D> ("JumpPoint"));
		Assert.Equal (4, Get<Enemy1Control> ("Enemy1")._rig.velocity.y);
		// A Ground collision carrying one default contact point.
		var corner = new Collision2D { gameObject = Find ("Ground"), contacts = new[] { new ContactPoint2D () } };
		Send ("Enemy1", "OnCollisionStay2D", corner);
		// A ground contact after the launch puts the enemy back into run.
		Send ("Enemy1", "OnCollisionEnter2D", corner);
		Assert.Equal ("run", Get<Enemy1Control> ("Enemy1")._ani.state);
		Send ("Enemy2", "OnTriggerStay2D", Get<Collider2D> ("JumpPoint"));
		Assert.Equal (0, Get<Enemy1Control> ("Enemy2")._rig.velocity.y);
	}

	[Fact]
	public void SoundsPlayByNameAndEffectsRemoveThemselves ()
	{
		Open ("a");
		var audio = AudioControl.Instance;
		Get<EnemyControl> ("Enemy1").hit (1);
		// Hitting an enemy spawns a Hit(Clone) effect; OpenSound on it plays dalua and Dis removes
		// it.
		Send ("Hit(Clone)", "OpenSound");
		Assert.True (Said ("sound dalua"));
		Send ("Hit(Clone)", "Dis");
		Assert.Null (Find ("Hit(Clone)"));
		// AudioControl.Instance survives the load of another scene as the same object and still
		// plays sounds by name.
		Open ("menu");
		Assert.Same (audio, AudioControl.Instance);
		AudioControl.Instance.OpenSound ("die");
		Assert.True (Said ("sound die"));
	}
}
