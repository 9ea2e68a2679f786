// Stands in for the company SDK: the hooks through which only a test opens its gates; the next-frame queue of its answers.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SdkTest
{
	// Purchases succeed (goods delivered through the registered LSDKInf) while true.
	public static bool PaySucceeds;
	// The next ad finishes (one ad only).
	public static bool AdFinishes;

	// What the platform clipboard holds.
	public static string Clipboard
	{
		get { return LAldenia.Instance.clipboard; }
		set { LAldenia.Instance.clipboard = value ?? string.Empty; }
	}

	// The SDK reports a month gift result to the game's Initialize callback (true: bought, now on record).
	public static void MonthGiftResult(bool result, bool isBuy)
	{
		LMonthGiftManager.Report(result, isBuy);
	}

	// The SDK offers the small charge gift through the game's payment listener.
	public static void ShowLittleChargeGift()
	{
		LPayment.Instance.listener.ShowLittleChargeGift();
	}

#pragma warning disable CA2255
	[System.Runtime.CompilerServices.ModuleInitializer]
#pragma warning restore CA2255
	internal static void HookReset()
	{
		PlayerLoop.OnReset += Reset;
	}

	// Clears the SDK's static state (hooks, listeners, registered handler, queued answers); runs on
	// PlayerLoop.Reset. PlayerPrefs are the engine's.
	static void Reset()
	{
		PaySucceeds = false;
		AdFinishes = false;
		SdkLoop.Clear();
		LGameEventDispatcher.Clear();
		LJoymeng.Reset();
		LMonthGiftManager.Reset();
		GMGSDK.Reset();
		LAldenia.Reset();
	}
}

// Runs the SDK's answers on the next engine frame.
static class SdkLoop
{
	static readonly List<Action> queue = new List<Action>();

	internal static void Post(Action action)
	{
		queue.Add(action);
		PlayerLoop.OnFrame -= Run;
		PlayerLoop.OnFrame += Run;
	}

	static void Run()
	{
		PlayerLoop.OnFrame -= Run;
		Action[] due = queue.ToArray();
		queue.Clear();
		for (int i = 0; i < due.Length; i++)
		{
			try
			{
				due[i]();
			}
			catch
			{
				// The rest wait for the next frame; the engine reports the exception.
				queue.InsertRange(0, new ArraySegment<Action>(due, i + 1, due.Length - i - 1));
				if (queue.Count > 0)
				{
					PlayerLoop.OnFrame += Run;
				}
				throw;
			}
		}
	}

	internal static void Clear()
	{
		queue.Clear();
		PlayerLoop.OnFrame -= Run;
	}
}
