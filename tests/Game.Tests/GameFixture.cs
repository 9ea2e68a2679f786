using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, empty saves and closed SDK gates.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "game-tests-prefs"));
		PlayerLoop.Reset();
	}

	/// <summary>Boots the game as the player stand-in does, to the main menu.</summary>
	protected static void Boot() => Assert.True(UnityPlayer.Boot(), "the main menu did not show");

	protected static GameObject Panel(string name) => PlayerLoop.FindActive(name);

	public void Dispose() => PlayerLoop.Reset();
}
