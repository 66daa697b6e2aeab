/*
 * The start program: does the engine's part for the game scripts. It builds the scene, steps
 * frames and prints what the game does. The first argument names the job; the rest is its input.
 */
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string job = args.Length > 0 ? args[0] : "start";
		switch (job)
		{
		case "start": Start(); break;
		default:
			Console.WriteLine("unknown job " + job);
			return 1;
		}
		return 0;
	}

	static void Start()
	{
		Scene.BuildStart();
		Console.WriteLine("started: frame " + Time.frameCount + ", UI screen " + Scene.ActiveScreen() + ", textures " + Scene.LoadedSlots());
		TextureManager.Load(MaterialIndex.UI_MAINPAGE);
		EngineLoop.Run(1);
		Console.WriteLine("after 1 s: frame " + Time.frameCount + ", player at " + Player.Singleton.Position + ", textures " + Scene.LoadedSlots());
	}
}
