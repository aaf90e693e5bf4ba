/*
 * Builds each scene's objects in code and fills in the fields the game's scripts read. Install
 * hands the engine the scene list and Build. From then on, each Engine.Load destroys whatever is
 * not kept, calls Build with the scene name, and then wakes only the new objects that are active.
 * Contact stands apart: the program calls it to make the collision it passes with an OnCollision
 * message.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes each scene's objects in code, as the scene files would, with the references that the
/// scripts use. Shared by the program and the tests.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Build order: index 0 is the first scene loaded, and Application.LoadLevel(int) and
	/// loadedLevel count places in this array.
	/// </summary>
	public static readonly string[] Order = { "splash", "menu", "a", "b", "c", "d", "e", "f", "g", "demo", "game" };

	/// <summary>
	/// Must run before the first Engine.Load, because Load calls BuildScene.
	/// </summary>
	public static void Install ()
	{
		Engine.Scenes = Order;
		Engine.BuildScene = Build;
	}

	static void Build (string scene)
	{
		// Added in every scene, but once an earlier AudioControl has been kept through the load,
		// Awake on this new copy destroys its own object, so only the first one plays.
		var audio = Add<AudioControl> ("Audio");
		audio.source = audio.gameObject.AddComponent<AudioSource> ();
		// OpenSound picks a clip by comparing these names with the name it is given.
		audio.clips = new[] { "bt", "die", "attack1", "plhit1", "plattack1", "dalua" }.Select (n => new AudioClip { name = n }).ToArray ();
		switch (scene) {
		case "splash":
			Add<splControl> ("Splash");
			break;
		case "menu":
			Menu ();
			break;
		case "demo":
			Add<DemoScript> ("Demo");
			break;
		case "game":
			var game = Add<GamePlay> ("Game");
			game.loadingTH2 = Inactive ("LoadingTH2");
			game.loadingTH3 = Inactive ("LoadingTH3");
			break;
		default:
			// Scenes a to g all get this same level.
			Level ();
			break;
		}
	}

	/// <summary>
	/// GetComponent comes first because every new object already has a Transform, or a
	/// RectTransform when ui is set, and T may be one of them; ui also lets callers cast the
	/// object's transform to RectTransform.
	/// </summary>
	static T Add<T> (string name, Transform parent = null, bool ui = false) where T : Component
	{
		var go = ui ? new GameObject (name, typeof(RectTransform)) : new GameObject (name);
		go.transform.parent = parent;
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}

	/// <summary>
	/// Made inactive, so the wake after the build skips it, and Engine.Find cannot reach it until a
	/// script activates it.
	/// </summary>
	static GameObject Inactive (string name, Transform parent = null)
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// The box is centred on the position, so its edges sit at position plus or minus size/2; the
	/// ground at y -1 with height 1 has its top at -0.5, where the bottom of a height-1 box at y 0
	/// rests.
	/// </summary>
	static Collider2D Box (GameObject go, float x, float y, float width, float height)
	{
		go.transform.position = new Vector2 (x, y);
		var box = go.AddComponent<Collider2D> ();
		box.size = new Vector2 (width, height);
		return box;
	}

	static void Menu ()
	{
		var menu = Add<MenuControl> ("Menu");
		menu.logo = new GameObject ("Logo");
		menu.moregame = new GameObject ("MoreGames");
		menu.slnv = Inactive ("HeroSelect");
		var video = Inactive ("VideoPanel", menu.slnv.transform);
		for (int i = 0; i < 4; i++) {
			var hero = Add<nvControl> ("Hero" + i, menu.slnv.transform);
			hero.indexnv = i;
			hero.namespr = "hero" + i;
			hero.Showvideo = video;
			hero.spr = hero.gameObject.AddComponent<UISprite> ();
		}
		var item = Add<itemMoreGame> ("MoreItem", null, true);
		item._img = item.gameObject.AddComponent<Image> ();
		item._rect = (RectTransform)item.transform;
		item._ani = item.gameObject.AddComponent<Animator> ();
		// The item becomes a template that leaves the scene; the three list controls below each
		// get it as ObjMore.
		Engine.Prefab (item.gameObject);
		string[] games = { "game.one", "game.two", "game.three" };
		var list = Add<Type1Control> ("MoreList", menu.moregame.transform, true);
		list._rect = (RectTransform)list.transform;
		list._rectContent = Add<RectTransform> ("ListContent", list.transform, true);
		list.sizeObj = new Vector2 (200, 200);
		list.distanceObj = new Vector2 (20, 20);
		list.SizeScrollView = new Vector2 (300, 500);
		list.ObjProfile = games.Select (g => new Obj { _package = g, _sprite = new Sprite { name = g } }).ToArray ();
		list.ObjMore = item.gameObject;
		var row = Add<Type2Control> ("MoreRow", menu.moregame.transform, true);
		row._rect = (RectTransform)row.transform;
		row._rectContent = Add<RectTransform> ("RowContent", row.transform, true);
		row.sizeObj = new Vector2 (150, 150);
		row.distanceObj = new Vector2 (10, 10);
		row.ObjProfile = games.Select (g => new Obj1 { _package = g, _sprite = new Sprite { name = g } }).ToArray ();
		row.ObjMore = item.gameObject;
		var one = Add<Type3Control> ("MoreOne", menu.moregame.transform, true);
		one.sizeObj = new Vector2 (120, 120);
		one.PosObj = new Vector2 (0, -300);
		one.ObjProfile = games.Select (g => new Obj2 { _package = g, _sprite = new Sprite { name = g } }).ToArray ();
		one.ObjMore = item.gameObject;
	}

	/// <summary>
	/// A level: the camera, the hero, two enemies, a jump point, the ground with a wall, and the
	/// way on that opens when both enemies are dead.
	/// </summary>
	static void Level ()
	{
		Add<Camera> ("Main Camera");
		var player = Add<LeonardoControl> ("Player");
		player.gameObject.tag = "Player";
		player.gameObject.layer = 8;
		Box (player.gameObject, 0, 0, 0.6f, 1);
		player._rig = player.gameObject.AddComponent<Rigidbody2D> ();
		player._ani = player.gameObject.AddComponent<Animator> ();
		player.hp = 3;
		player.dame = 5;
		player.speedMove = 2;
		player.speedJump = 5;
		player.PosOrigin = Add<Transform> ("AttackFrom", player.transform);
		player.PosTarget = Add<Transform> ("AttackTo", player.transform);
		// The attack end point sits 0.8 along +x from the player, while AttackFrom stays at the
		// player's own position.
		player.PosTarget.localPosition = new Vector2 (0.8f, 0);
		player._hp = new[] { "Heart0", "Heart1", "Heart2" }.Select (n => new GameObject (n)).ToArray ();
		Add<UIControl> ("UI");
		player._gameOver = Inactive ("GameOver");
		player.HsButton = new GameObject ("Revive");
		player.HsButton.transform.parent = player._gameOver.transform;
		player.win = Inactive ("Win");
		player.PausePanel = Inactive ("Pause");
		// The ground and the wall both carry the ground tag; the wall spans x -3.5 to -2.5, to the
		// player's left.
		Box (new GameObject ("Ground") { tag = "ground" }, 0, -1, 40, 1);
		Box (new GameObject ("Wall") { tag = "ground" }, -3, 0, 1, 1);
		var effect = new GameObject ("Hit");
		effect.AddComponent<destroythis> ();
		effect.AddComponent<opensounddalua> ();
		// The hit effect becomes a template that each enemy gets as effhit.
		Engine.Prefab (effect);
		// The two enemies stand at x 2.5 and -2, one on each side of the player at 0.
		foreach (var (name, x) in new[] { ("Enemy1", 2.5f), ("Enemy2", -2f) }) {
			var enemy = Add<Enemy1Control> (name);
			enemy.gameObject.tag = "enemy";
			enemy.gameObject.layer = 9;
			Box (enemy.gameObject, x, 0, 0.6f, 1);
			enemy._rig = enemy.gameObject.AddComponent<Rigidbody2D> ();
			enemy._ani = enemy.gameObject.AddComponent<Animator> ();
			enemy.hp = 10;
			enemy.dame = 1;
			enemy.SpeedMove = 1;
			enemy.effhit = effect;
		}
		var jump = Add<OnjumpControl> ("JumpPoint");
		jump.gameObject.tag = "onjump";
		jump.directionJump = -1;
		jump.forceJump = 4;
		Box (jump.gameObject, 1, 0, 0.2f, 1);
		var check = Add<CheckNextControl> ("CheckNext");
		// Two, matching the two enemies the loop above makes; Check activates next on its second
		// call.
		check.countEnemy = 2;
		check.next = Inactive ("Next");
		check.next.tag = "next";
		Box (check.next, 3, 0, 0.5f, 2);
	}

	/// <summary>
	/// The contact of self's box with other's, as Unity reports it: two points on the face where
	/// they meet, at one height for a floor or ceiling, at one x for a side. Landing on a floor or
	/// running into a side stops self there, which is Unity's part.
	/// </summary>
	public static Collision2D Contact (GameObject self, GameObject other)
	{
		Collider2D a = self.GetComponent<Collider2D> (), b = other.GetComponent<Collider2D> ();
		var body = self.GetComponent<Rigidbody2D> ();
		// x0..x1 and y0..y1 bound the rectangle where the two boxes overlap.
		float x0 = Math.Max (a.min.x, b.min.x), x1 = Math.Min (a.max.x, b.max.x);
		float y0 = Math.Max (a.min.y, b.min.y), y1 = Math.Min (a.max.y, b.max.y);
		ContactPoint2D[] points;
		// An overlap at least as wide as it is tall counts as a floor or ceiling, otherwise as a
		// side; for example, a 0.6 by 1 player at y -0.1 overlaps the ground 0.6 wide and 0.1
		// tall, so it is a floor.
		if (x1 - x0 >= y1 - y0) {
			bool below = b.max.y <= a.max.y;
			float y = below ? b.max.y : b.min.y;
			points = new[] { new ContactPoint2D { point = new Vector2 (x0, y) }, new ContactPoint2D { point = new Vector2 (x1, y) } };
			// Only a body landing on something below is lifted; in the example y is -0.5 and
			// a.min.y is -0.6, so it rises by 0.1 and its vertical speed becomes 0.
			if (below && body != null) {
				self.transform.position += new Vector3 (0, y - a.min.y);
				body.velocity = new Vector2 (body.velocity.x, 0);
			}
		} else {
			bool left = b.max.x <= a.max.x;
			float x = left ? b.max.x : b.min.x;
			points = new[] { new ContactPoint2D { point = new Vector2 (x, y0) }, new ContactPoint2D { point = new Vector2 (x, y1) } };
			// A side stops the body only while it moves toward other; a body moving away keeps its
			// place and its speed.
			if (body != null && (left ? body.velocity.x < 0 : body.velocity.x > 0)) {
				self.transform.position += new Vector3 (left ? x - a.min.x : x - a.max.x, 0);
				body.velocity = new Vector2 (0, body.velocity.y);
			}
		}
		return new Collision2D { gameObject = other, contacts = points };
	}
}
