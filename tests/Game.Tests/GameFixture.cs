using System;
using System.IO;
using System.Reflection;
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
		ResetGameStatics();
	}

	/// <summary>The game's plain C# singletons and pause count are static: a new player process starts them afresh, so each test (and each restart in a test) does too.</summary>
	protected static void ResetGameStatics()
	{
		foreach (var t in typeof(UIManager).Assembly.GetTypes())
			if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
				t.BaseType.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(TimeScale).GetField("pauseNum", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		typeof(TimeScale).GetField("normalTimeScale", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 1f);
	}

	/// <summary>Boots the game as the player stand-in does, to the main menu.</summary>
	protected static void Boot() => Assert.True(UnityPlayer.Boot(), "the main menu did not show");

	protected static GameObject Panel(string name) => PlayerLoop.FindActive(name);

	public void Dispose() => PlayerLoop.Reset();
}
