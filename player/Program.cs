// The start (host's part): as Unity's player, registers the scenes, takes the user's taps from standard input
// (ConsoleInput), loads the first scene and runs frames until Application.Quit or the frame count of --frames; it prints
// a line on each scene load, on each of the village's scenes and on each of the battle's steps. The rest of the command
// line is the game's own (StartUpScene reads _L, _T, _H, _S and _W itself and passes over this option).
using System;
using UnityEngine;

namespace Player
{
	static class Program
	{
		static int Main(string[] args)
		{
			int frames = int.MaxValue;
			int at = Array.IndexOf(args, "--frames");
			if (at >= 0 && (at + 1 >= args.Length || !int.TryParse(args[at + 1], out frames)))
			{
				Console.Error.WriteLine("usage: Player.exe [--frames N] [_L loginId] [_T Y|N] [_H hashKey] [_S test|stage|stage2|apple] [_W d|q|p] < taps (lines \"tap X Y\", \"type TEXT\", \"wait FRAMES\", \"look\", \"until TEXT\")");
				return 2;
			}
			// The store's billing plugin, which LanbeTix.PurchaseAndroid reaches through AndroidJavaClass: it answers unpaid.
			AndroidJavaObject.RegisterJavaClass(new Billing.BillingManager());
			Scenes.RegisterAll();
			GameObject host = ConsoleInput.Begin();
			host.AddComponent<VillageSceneLog>();
			host.AddComponent<BattleStepLog>();
			Application.LoadLevel(SceneDef.m_SceneTbl[(int)SceneDef.eSceneId.START_UP].m_Name);
			Application.RunFrames(frames);
			return 0;
		}
	}

	// A line on each change of the village's own scenes (VillageMain.eVilScene: the entry load's steps, HOME, MAP, ...),
	// as the player prints its level loads.
	class VillageSceneLog : MonoBehaviour
	{
		VillageMain m_Main;
		VillageMain.eVilScene m_Scene;

		void Update()
		{
			VillageMain main = VillageDefine.VillageMain;
			if (main == null || (main == m_Main && main.VilScene == m_Scene)) return;
			m_Main = main;
			m_Scene = main.VilScene;
			Debug.Log("Player: frame " + Time.frameCount + ", village scene " + m_Scene);
		}
	}

	// A line on each change of the battle's steps (BattleMain.eMainStep: the start, the load, the intro, the battle, its
	// end), as for the village's scenes. The scene keeps its BattleMain to itself; the host reads it as Unity's inspector would.
	class BattleStepLog : MonoBehaviour
	{
		static readonly System.Reflection.FieldInfo s_Main = typeof(BattleScene).GetField("m_BattleMain", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		BattleMain m_Main;
		BattleMain.eMainStep m_Step;

		void Update()
		{
			BattleScene scene = (BattleScene)FindObjectOfType(typeof(BattleScene));
			BattleMain main = scene == null ? null : (BattleMain)s_Main.GetValue(scene);
			if (main == null || (main == m_Main && main.MainStep == m_Step)) return;
			m_Main = main;
			m_Step = main.MainStep;
			Debug.Log("Player: frame " + Time.frameCount + ", battle step " + m_Step);
		}
	}
}
