using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DancingEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/Program.cs does and plays it on the engine stand-in.
/// </summary>
static class Play
{
	public static void Menu(bool android = false)
	{
		Host.Reset();
		gameplay.count = gameplay.skipCount = 0;
		if (android) Application.platform = RuntimePlatform.Android;
		Program.Register();
		Application.LoadLevel("MainMenu");
		Host.Frame();
	}

	public static GameManager Manager { get { return (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager)); } }

	// Loads the saved zero-based level through the Loading scene, up to its start panel.
	public static GameManager Level(int saved = 0, bool android = false)
	{
		Menu(android);
		PlayerPrefs.SetInt("Level", saved);
		Application.LoadLevel("Loading");
		Host.Run(9);
		return Manager;
	}

	// Closes the start panel and counts down to the first combo.
	public static GameManager Dance()
	{
		var gm = Level();
		gm.OnCloseInfoStartCountDown();
		Host.Run(6);
		return gm;
	}

	// Taps the shown combo; off by one, every tap is wrong.
	public static void TapCombo(GameManager gm, int off = 0)
	{
		var first = gm.danceSequenceFirst;
		foreach (var image in new[] { first.taskImage1, first.taskImage2, first.taskImage3 })
		{
			gm.OnActionSequenceFirst(Array.IndexOf(first.spritePerImage, image.GetComponent<Image>().sprite) + 1 + off);
		}
	}

	public static Animator Model(GameObject dancer)
	{
		return dancer.GetComponent<DancerController>().mainModel.GetComponent<Animator>();
	}

	// What the game printed, that is, what a player saw or heard, while it played.
	public static string Heard(Action play)
	{
		var was = Console.Out;
		var told = new StringWriter();
		Console.SetOut(told);
		try { play(); }
		finally { Console.SetOut(was); }
		return told.ToString();
	}
}
