// The two scenes as the editor's scene files would hold them, built in code; art and sound are blank
// placeholders. Scene 1 is the dungeon, scene 2 the UI.
using System.Linq;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static Collider floor;

	public static void Register()
	{
		Engine.scenes[1] = BuildDungeon;
		Engine.scenes[2] = BuildUI;
	}

	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static GameObject BuildBall(Ball.BallState state)
	{
		GameObject ball = Make("Ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		ball.AddComponent<AudioSource>().clip = new AudioClip { length = 0.15f };
		ball.AddComponent<Ball>().state = state;
		// The pickup trigger gets its own child object and collider, apart from the collider on
		// the ball itself.
		GameObject trigger = Make("BallTrigger", ball.transform);
		trigger.AddComponent<Collider>();
		trigger.AddComponent<BallTrigger>();
		return ball;
	}

	static void BuildDungeon()
	{
		GameState gameState = Make("GameState").AddComponent<GameState>();
		// Levels 0, 1 and 2 get 1, 2 and 4; later levels keep the last entry, so level 3 is still
		// 4.
		gameState.LevelDifficulties = new[] { 1, 2, 4 };
		Make("Dungeon").AddComponent<Dungeonizer>();
		Make("BallManager").AddComponent<BallManager>();
		// Held statically for the tests, which hit balls against it.
		floor = Make("Floor").AddComponent<Collider>();

		GameObject player = Make("Player");
		Character character = player.AddComponent<Character>();
		character.myInventory = player.AddComponent<CharacterInventory>();
		character.myCollider = player.AddComponent<Collider>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Player>().character = character;

		GameObject weapon = Make("BallLauncher", player.transform);
		BallLauncher launcher = weapon.AddComponent<BallLauncher>();
		// Must match an itemID in the ItemDefinitions built with the UI scene, since an unknown id
		// stops the inventory list's refresh.
		launcher.itemID = "BallLauncher";
		launcher.ballPrefab = Engine.MakePrefab(BuildBall(Ball.BallState.Fired));
		launcher.weaponModel = Make("WeaponModel", weapon.transform);
		// Hidden until the player holds a ball.
		launcher.ballModel = Make("HeldBall", weapon.transform, false);
		weapon.AddComponent<AudioSource>().clip = new AudioClip { length = 0.3f };
		character.myWeapon = launcher;

		GameObject ring = Make("CatchingRing", player.transform);
		ring.AddComponent<Collider>();
		// Shown only while a ball is inside the ring.
		ring.AddComponent<CatchingRing>().ringGraphic = Make("RingGraphic", ring.transform, false);

		BuildBall(Ball.BallState.Dead).transform.position = new Vector3(0, 0, 2);

		GameObject enemyObject = Make("Enemy");
		enemyObject.transform.position = new Vector3(0, 0, 10);
		Enemy enemy = enemyObject.AddComponent<Enemy>();
		enemy.myCollider = enemyObject.AddComponent<Collider>();
		gameState.AllEnemies = new[] { enemy };

		Make("HueCube").AddComponent<HueCube>();
	}

	static GameObject Screen(string name, Transform parent, GameState.CurrentGameState state, bool active)
	{
		GameObject screen = Make(name, parent, active);
		screen.AddComponent<UI_Screen>().showForState = state;
		return screen;
	}

	static GameObject Label(string name, Transform parent)
	{
		GameObject label = Make(name, parent);
		label.AddComponent<Text>().text = string.Empty;
		return label;
	}

	static void BuildUI()
	{
		GameObject root = Make("UI");
		UIScreenManager manager = root.AddComponent<UIScreenManager>();

		GameObject hud = Screen("HUD", root.transform, GameState.CurrentGameState.Playing, true);
		UI_LabelUpdater health = Label("Health", hud.transform).AddComponent<UI_LabelUpdater>();
		health.dataKey = "health";
		health.defaultString = "Health: {0}";

		UI_InventoryList list = Make("InventoryList", hud.transform).AddComponent<UI_InventoryList>();
		// Entries are made as children of the list itself, so its child count is the number of
		// entries shown.
		list.itemListParent = list.transform;
		GameObject entry = Make("Entry");
		// The tests find the icon and the count by these names.
		Make("iconRoot", entry.transform);
		Label("label_Count", entry.transform);
		list.inventoryEntryPrefab = Engine.MakePrefab(entry);

		GameObject message = Label("Message", hud.transform);
		message.AddComponent<UI_PlayerMessage>().textObj = message.GetComponent<Text>();

		manager.pauseMenu = Screen("PauseMenu", root.transform, GameState.CurrentGameState.Paused, false);
		manager.pauseMenu.AddComponent<UI_Pause>();
		manager.gameOverScreen = Screen("GameOver", root.transform, GameState.CurrentGameState.GameOver, false);
		manager.gameOverScreen.AddComponent<UI_Pause>();
		manager.screens = new[] { hud, manager.pauseMenu, manager.gameOverScreen }.Select(s => s.GetComponent<UI_Screen>()).ToArray();

		ItemDefinitions definitions = Make("ItemDefinitions", root.transform).AddComponent<ItemDefinitions>();
		// An item with no UIPrefab, like the launcher, gets no entry in the inventory list; the
		// ball's icon is cloned into its entry.
		definitions.items = new[] {
			new ItemDefinition { itemID = "Ball", UIPrefab = Engine.MakePrefab(Make("BallIcon")) },
			new ItemDefinition { itemID = "BallLauncher" },
		};
	}
}
