// Starts the game through the host as a player would, each test with its own PlayerPrefs file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// Saved data to start from, then the scene.
	public static Host Start(int scene, params (string key, int value)[] saved)
	{
		Host host = new Host(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".prefs"));
		foreach (var s in saved) PlayerPrefs.SetInt(s.key, s.value);
		host.Start(scene);
		return host;
	}

	// A level scene (3) with waves up to `wave` unlocked and the given weapon (and more saved
	// data), the wave chosen from the level select and its zombies on their way.
	public static Host Wave(int wave, int weapon = 0, params (string key, int value)[] more)
	{
		Host host = Start(Scenes.LevelA, more.Concat(new[] { ("3_last_unlocked_event_id", wave), ("equiped_weapon_id", weapon), ("unlocked_weapon_id" + weapon, 1), ("tutorial_done", 1) }).ToArray());
		host.Frames(2);
		host.Run("click Wave" + (wave + 1));
		host.Wait(3);
		return host;
	}

	// The health script of the zombie of that name (every wave's zombies are in the list).
	public static Enemy_Health Zombie(string name)
	{
		return Enemy_Manager.Instance.healthScripts.Find(h => h.name == name);
	}

	// The centre of the screen, where the scope points.
	public const string Centre = "tap 480 320";
}
