using System.Collections.Generic;
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;
using State = GameState.CurrentGameState;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, each from the example's start, with the rules it rests on.
public class JobTests
{
	/// <summary>
	/// Looked up on each use, since a restart or a new level replaces these objects.
	/// </summary>
	static GameState Game { get { return GameState.Instance(); } }
	static UIScreenManager UI { get { return UIScreenManager.Instance(); } }
	static Character Hero { get { return Player.Instance().character; } }
	static CharacterInventory Inventory { get { return Hero.myInventory; } }
	static BallLauncher Launcher { get { return (BallLauncher)Hero.myWeapon; } }

	/// <summary>
	/// The press lasts that one frame; the input sets are cleared after it.
	/// </summary>
	static void Press(HashSet<int> buttons, int button) { buttons.Add(button); Frames(1); }
	static void Escape() { Input.keysUp.Add(KeyCode.Escape); Frames(1); }
	static string[] ScreensShown() { return UI.screens.Where(s => s.gameObject.activeSelf).Select(s => s.gameObject.name).ToArray(); }
	static void Enter(Component trigger, Component other) { trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>()); }
	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	// Gives the player a ball and throws it; returns the new ball, found where it was thrown.
	static Ball Throw()
	{
		Inventory.SwapItem("Ball");
		Press(Input.mouseButtonsDown, 0);
		Press(Input.mouseButtonsUp, 0);
		return BallManager.Instance().GetClosestBall(Launcher.ballModel.transform.position, 0.5f, 0);
	}

	[Fact]
	public void StartingALevelLoadsTheUIOnceAndPlays()
	{
		Start();
		Assert.Equal(State.Playing, Game.GetState());
		Assert.Equal(0, Game.GetLevelCount());
		Assert.NotNull(Find<Dungeonizer>().transform.FindChild("Room 0"));
		Assert.Equal(new[] { "HUD" }, ScreensShown());
		UnityEngine.Object.Destroy(UI.gameObject);
		Frames(1);
		// Nothing rebuilds the UI once it is destroyed, so its lookup now gives null.
		Assert.Null(UI);
	}

	[Fact]
	public void EscapeAndResumeTogglePauseButNotInGameOver()
	{
		Start();
		Escape();
		Assert.Equal(State.Paused, Game.GetState());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(UI.pauseMenu.activeSelf);
		Assert.Equal(new[] { "PauseMenu" }, ScreensShown());
		Escape();
		Assert.Equal(State.Playing, Game.GetState());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(UI.pauseMenu.activeSelf);
		Escape();
		UI.pauseMenu.GetComponent<UI_Pause>().Resume();
		Assert.Equal(State.Playing, Game.GetState());
		Assert.Equal(1f, Time.timeScale);

		Game.SetState(State.GameOver);
		// In GameOver Escape neither pauses nor stops time.
		Escape();
		Assert.Equal(State.GameOver, Game.GetState());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RestartFromThePauseMenuStartsAgainFromTheFirstLevel()
	{
		Start();
		Game.NextDungeon();
		// Loads are queued until the next frame, so frames run before the new level is checked.
		Frames(2);
		Player oldPlayer = Player.Instance();
		UIScreenManager oldUI = UI;
		Escape();
		UI.pauseMenu.GetComponent<UI_Pause>().Restart();
		Frames(2);
		Assert.False(oldPlayer);
		Assert.False(oldUI);
		Assert.NotNull(Player.Instance());
		Assert.Equal(State.Playing, Game.GetState());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Game.GetLevelCount());
		Assert.Equal(new[] { "HUD" }, ScreensShown());
		Escape();
		Assert.Equal(State.Paused, Game.GetState());
	}

	[Fact]
	public void QuitAsksTheApplicationToQuit()
	{
		Start();
		UI.pauseMenu.GetComponent<UI_Pause>().Quit();
		Assert.True(Application.quitRequested);
		Start();
		Game.DoQuit();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void NextDungeonRaisesTheLevelAndItsDifficultyUpToTheLastEntry()
	{
		Start();
		Dungeonizer first = Find<Dungeonizer>();
		Game.NextDungeon();
		Frames(2);
		Assert.False(first);
		Assert.NotNull(Find<Dungeonizer>().transform.FindChild("Room 0"));
		Assert.Equal(1, Game.GetLevelCount());
		// Difficulties are 1, 2 and 4, so level 1 gives 2; levels 2 and 3 both give 4, the last
		// entry.
		Assert.Equal(2, Game.GetLevelDifficulty());
		Assert.Equal(new[] { "HUD" }, ScreensShown());
		for (int i = 0; i < 2; i++)
		{
			Game.NextDungeon();
			Frames(2);
		}
		Assert.Equal(3, Game.GetLevelCount());
		Assert.Equal(4, Game.GetLevelDifficulty());
	}

	[Fact]
	public void HealthAtZeroIsGameOver()
	{
		Start();
		// Health starts at 3 (one damage leaves 2 in the label test), so 3 damage reaches zero.
		Hero.TakeDamage(new Character.DamageInfo { damage = 3 });
		Assert.Equal(State.GameOver, Game.GetState());
		Assert.True(UI.gameOverScreen.activeSelf);
		Assert.Equal(new[] { "GameOver" }, ScreensShown());
	}

	[Fact]
	public void ThrowingFiresABallAndSpendsOne()
	{
		Start();
		Inventory.SwapItem("Ball");
		Assert.True(Launcher.ballModel.activeSelf);
		Press(Input.mouseButtonsDown, 0);
		Assert.True(Launcher.weaponModel.activeSelf);
		Press(Input.mouseButtonsUp, 0);
		Ball ball = BallManager.Instance().GetClosestBall(Launcher.ballModel.transform.position, 0.5f, 0);
		Assert.Equal(Ball.BallState.Flying, ball.state);
		// With no rotation set the player faces +z, so all of the launch speed is along z.
		Assert.Equal(ball.flyingSpeed, ball.GetComponent<Rigidbody>().velocity.z);
		Assert.Equal(0, Inventory.ItemCount("Ball"));
		Assert.False(Launcher.ballModel.activeSelf);
		Assert.False(Launcher.weaponModel.activeSelf);
		Assert.True(Launcher.GetComponent<AudioSource>().isPlaying);
		// The thrower's own collider is ignored at launch and counted again six frames later.
		Assert.True(Physics.GetIgnoreCollision(ball.GetComponent<Collider>(), Hero.myCollider));
		Frames(6);
		Assert.False(Physics.GetIgnoreCollision(ball.GetComponent<Collider>(), Hero.myCollider));
	}

	[Fact]
	public void AFlyingBallDamagesAndBouncesUntilDead()
	{
		Start();
		Ball ball = Throw();
		Frames(6);
		Enemy enemy = Game.AllEnemies[0];
		AudioSource sound = ball.GetComponent<AudioSource>();
		// A collider other than enemy.myCollider does no damage; only the second hit takes health
		// from 3 to 2.
		Hit(ball.gameObject, enemy.gameObject.AddComponent<Collider>());
		Assert.Equal(3f, enemy.health);
		Hit(ball.gameObject, enemy.myCollider);
		Assert.Equal(2f, enemy.health);
		Assert.Equal(1.6f, sound.pitch, 3);
		Hit(ball.gameObject, Scenes.floor);
		Frames(10);
		Hit(ball.gameObject, Scenes.floor);
		Frames(10);
		// Two floor bounces take the pitch from 1.6 to 1.3 while the ball keeps flying.
		Assert.Equal(1.3f, sound.pitch, 3);
		Assert.Equal(Ball.BallState.Flying, ball.state);
		// The third floor bounce kills it: layer 17, gravity on and a quarter of its flying speed.
		Hit(ball.gameObject, Scenes.floor);
		Frames(1);
		Assert.Equal(Ball.BallState.Dead, ball.state);
		Assert.Equal(17, ball.gameObject.layer);
		Assert.True(ball.GetComponent<Rigidbody>().useGravity);
		Assert.Equal(ball.flyingSpeed * 0.25f, ball.GetComponent<Rigidbody>().velocity.magnitude, 3);

		ball.SetState(Ball.BallState.Dropped);
		// A dropped ball turns dead after more than 8 and at most 12 frames.
		Frames(8);
		Assert.Equal(Ball.BallState.Dropped, ball.state);
		Frames(4);
		Assert.Equal(Ball.BallState.Dead, ball.state);
	}

	[Fact]
	public void OnlyADeadBallIsPickedUp()
	{
		Start();
		Ball lying = Find<Ball>();
		Enter(lying.transform.FindChild("BallTrigger"), Hero);
		Frames(1);
		Assert.Equal(1, Inventory.ItemCount("Ball"));
		Assert.False(lying);
		Assert.True(Launcher.ballModel.activeSelf);

		// Emptied so that the throw's ball is the only one, and the count after firing is 0.
		Inventory.RemoveItem("Ball");
		Ball flying = Throw();
		Enter(flying.transform.FindChild("BallTrigger"), Hero);
		Frames(1);
		Assert.Equal(0, Inventory.ItemCount("Ball"));
		Assert.True(flying);
	}

	[Fact]
	public void TheRingCatchesABallInsideOrOneEnteringWithinTheWindow()
	{
		Start();
		CatchingRing ring = Hero.transform.FindChild("CatchingRing").GetComponent<CatchingRing>();
		Ball ball = Throw();
		Enter(ring, ball);
		Frames(1);
		Assert.True(ring.ringGraphic.activeSelf);
		Press(Input.mouseButtonsDown, 1);
		Assert.Equal(1, Inventory.ItemCount("Ball"));
		Assert.False(ball);
		Frames(1);
		Assert.False(ring.ringGraphic.activeSelf);

		ball = Throw();
		Press(Input.mouseButtonsDown, 1);
		// A ball entering five frames after the right click is still caught.
		Frames(5);
		Enter(ring, ball);
		Assert.Equal(2, Inventory.ItemCount("Ball"));

		Frames(1);
		ball = Throw();
		Press(Input.mouseButtonsDown, 1);
		// Eleven frames after the click the window has closed; the ball is not caught and lives.
		Frames(11);
		Enter(ring, ball);
		Assert.Equal(2, Inventory.ItemCount("Ball"));
		Assert.True(ball);
	}

	[Fact]
	public void TheClosestBallIsInTheRoomAndWithinReach()
	{
		Start();
		Ball near = Throw();
		near.transform.position = new Vector3(0, 0, 3);
		near.SetRoomId(1);
		Ball far = Throw();
		far.transform.position = new Vector3(0, 0, 5);
		far.SetRoomId(1);
		Ball otherRoom = Throw();
		otherRoom.transform.position = new Vector3(0, 0, 1);
		otherRoom.SetRoomId(2);
		BallManager manager = BallManager.Instance();
		// The ball at distance 1 is in room 2 and skipped; with reach 2, the nearest in room 1, at
		// 3, is out of reach.
		Assert.Same(near, manager.GetClosestBall(Vector3.zero, 10, 1));
		Assert.Null(manager.GetClosestBall(Vector3.zero, 2, 1));
		UnityEngine.Object.Destroy(near.gameObject);
		Frames(1);
		// A destroyed ball drops out of the search once the frame ends.
		Assert.Same(far, manager.GetClosestBall(Vector3.zero, 10, 1));
	}

	[Fact]
	public void TheBowFiresAnArrowThatSticksDamagesAndGoes()
	{
		Start();
		GameObject arrowPrefab = new GameObject("Arrow");
		arrowPrefab.AddComponent<Rigidbody>();
		arrowPrefab.AddComponent<Arrow>();
		Weapon_Bow bow = new GameObject("Bow").AddComponent<Weapon_Bow>();
		bow.arrowPrefab = Engine.MakePrefab(arrowPrefab);
		bow.weaponModel = new GameObject("BowModel");
		Hero.myWeapon = bow;
		bow.NotifyEquipped(Hero);
		Press(Input.mouseButtonsDown, 0);
		Press(Input.mouseButtonsUp, 0);
		Arrow arrow = Find<Arrow>();
		Frames(1);
		float z = arrow.transform.position.z;
		Assert.True(z > 0);

		Enemy enemy = Game.AllEnemies[0];
		Enter(arrow, enemy);
		// Entering the enemy takes health from 3 to 2 and parents the arrow to it.
		Assert.Equal(2f, enemy.health);
		Assert.Same(enemy.transform, arrow.transform.parent);
		Frames(1);
		Assert.Equal(z, arrow.transform.position.z, 3);
		Frames(150);
		Assert.False(arrow);
	}

	[Fact]
	public void TheInventoryListShowsAnEntryPerItemHeld()
	{
		Start();
		Transform list = Hud("InventoryList");
		Inventory.SwapItem("Ball");
		Inventory.SwapItem("Ball");
		Frames(1);
		Transform entry = list.Cast<Transform>().Single();
		Assert.Equal("2", entry.FindChild("label_Count").GetComponent<Text>().text);
		Assert.Equal("BallIcon(Clone)", entry.FindChild("iconRoot").Cast<Transform>().Single().gameObject.name);
		Inventory.SwapItem("BallLauncher");
		Frames(1);
		// The launcher has no UIPrefab, so holding it adds no entry.
		Assert.Single(list);
		Inventory.RemoveItem("Ball");
		Inventory.RemoveItem("Ball");
		Inventory.RemoveItem("BallLauncher");
		Frames(1);
		Assert.Empty(list);

		// An unknown item stops the refresh before the entries of items gone are removed.
		Inventory.SwapItem("Ball");
		Inventory.SwapItem("Rock");
		Inventory.RemoveItem("Ball");
		Frames(1);
		Assert.Single(list);
	}

	[Fact]
	public void ALabelShowsItsKeysValueThroughItsPattern()
	{
		Start();
		Text label = Hud("Health").GetComponent<Text>();
		Hero.TakeDamage(new Character.DamageInfo { damage = 1 });
		Assert.Equal("Health: 2", label.text);
		UI.UpdateData("score", 5);
		Assert.Equal("Health: 2", label.text);
		label.GetComponent<UI_LabelUpdater>().defaultString = null;
		UI.UpdateData("health", 7);
		Assert.Equal("7", label.text);
	}

	[Fact]
	public void APlayerMessageShowsOnTheLabelOfItsIndexOnly()
	{
		Start();
		Player.Instance().ShowMessage("Hello", 0);
		Player.Instance().ShowMessage("Other", 1);
		Assert.Equal("Hello", Hud("Message").GetComponent<Text>().text);
	}

	[Fact]
	public void EachScreenIsShownInItsOwnStateOnly()
	{
		Start();
		foreach (State state in new[] { State.Paused, State.Playing, State.GameOver, State.Intro })
		{
			Game.SetState(state);
			foreach (UI_Screen screen in UI.screens)
				Assert.Equal(screen.showForState == state, screen.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheHueCubeSpreadsOneHueACornerRoundTheWheel()
	{
		Start();
		pb_Object cube = Find<pb_Object>();
		// Hues 0, 45, ... 315 degrees: every 60-degree sector of the wheel.
		float[,] rgb = { { 1, 0, 0 }, { 1, .75f, 0 }, { .5f, 1, 0 }, { 0, 1, .25f }, { 0, 1, 1 }, { 0, .25f, 1 }, { .5f, 0, 1 }, { 1, 0, .75f } };
		Assert.Equal(8, cube.sharedIndices.Length);
		for (int i = 0; i < 8; i++)
			foreach (int vertex in cube.sharedIndices[i].array)
			{
				Color c = cube.colors[vertex];
				Assert.Equal(new[] { rgb[i, 0], rgb[i, 1], rgb[i, 2] }, new[] { c.r, c.g, c.b });
			}
	}
}
