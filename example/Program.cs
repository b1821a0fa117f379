// The start: does the Unity player's part. It loads the dungeon scene and runs frames, giving the
// input and contacts that a player and the physics engine would, and prints what the game shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		Show("level started");
		Player player = Player.Instance();
		UnityEngine.Object.FindObjectOfType<BallTrigger>().gameObject.SendMessage("OnTriggerEnter", player.character.myCollider);
		Frames(1);
		Show("ball picked up");

		Input.mouseButtonsDown.Add(0);
		Frames(1);
		Input.mouseButtonsUp.Add(0);
		Frames(1);
		Show("ball thrown");
		Ball ball = UnityEngine.Object.FindObjectOfType<Ball>();
		Frames(10);
		Hit(ball.gameObject, GameState.Instance().AllEnemies[0].myCollider);
		Show("ball hit the enemy");
		while (ball.state == Ball.BallState.Flying)
		{
			Frames(10);
			Hit(ball.gameObject, Scenes.floor);
			Frames(1);
			Show("bounce, pitch " + ball.GetComponent<AudioSource>().pitch.ToString("F1") + ": " + ball.state);
		}

		for (int i = 0; i < 2; i++)
		{
			Input.keysUp.Add(KeyCode.Escape);
			Frames(1);
			Show("escape");
		}
		Input.keysUp.Add(KeyCode.Escape);
		Frames(1);
		UIScreenManager.Instance().pauseMenu.GetComponent<UI_Pause>().Quit();
		while (!Application.quitRequested)
			Frames(1);
		Console.WriteLine("quit from the pause menu: the run ends");
	}

	// Loads the dungeon scene, which loads the UI scene, and runs the two frames that takes.
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene(1);
		Frames(2);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	// The physics engine's part: a contact reaches the body unless its collider ignores the other.
	public static void Hit(GameObject body, Collider other)
	{
		if (!Physics.GetIgnoreCollision(body.GetComponent<Collider>(), other))
			body.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other });
	}

	public static Transform Hud(string name)
	{
		return UIScreenManager.Instance().transform.FindChild("HUD").FindChild(name);
	}

	static void Show(string step)
	{
		GameState game = GameState.Instance();
		var screens = UIScreenManager.Instance().screens.Where(s => s.gameObject.activeSelf).Select(s => s.gameObject.name);
		var entries = Hud("InventoryList").Cast<Transform>().Select(e =>
			e.FindChild("iconRoot").Cast<Transform>().First().gameObject.name + " x" + e.FindChild("label_Count").GetComponent<Text>().text);
		Console.WriteLine("{0,-26}| {1}, time x{2} | screens: {3} | inventory: {4} | '{5}' | enemy health {6}",
			step, game.GetState(), Time.timeScale, string.Join(" ", screens), string.Join(" ", entries),
			Hud("Health").GetComponent<Text>().text, game.AllEnemies[0].health);
	}
}
