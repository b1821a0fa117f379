// Stand-in for the Dungeonizer asset (a Unity dungeon generator), which is not here: only Generate().
using System;
using UnityEngine;

public class Dungeonizer : MonoBehaviour
{
	static readonly Random random = new Random();

	// Lays out a new random set of rooms as children, replacing those of the call before.
	public void Generate()
	{
		foreach (Transform room in transform)
			Destroy(room.gameObject);
		int count = random.Next(2, 9);
		for (int i = 0; i < count; i++)
		{
			GameObject room = new GameObject("Room " + i);
			room.transform.SetParent(transform, false);
			room.transform.localPosition = new Vector3(random.Next(-50, 50), 0, random.Next(-50, 50));
		}
	}
}
