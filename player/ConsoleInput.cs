// The start (host's part): the user's taps and keys, as this windowless player takes them: lines on standard input,
// typed while it runs or given as a file. "tap X Y" touches a point of the 960x640 screen (origin top left, as in the
// layouts) for two frames; "drag X1 Y1 X2 Y2" touches X1 Y1, moves to X2 Y2 in 15 frames and lets go 5 frames later
// (a list's scroll, a piece moved by hand); "type TEXT" types TEXT on the keyboard; "wait N" holds the next line back N frames; "look"
// prints what the screen shows now, each text and each button that a tap reaches with the point to tap (Look.cs); "until
// TEXT" holds the next line back until what "look" prints holds TEXT (a battle's end, a request's answer, whatever their
// length in frames); "#" starts a comment.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Player
{
	public class ConsoleInput : MonoBehaviour
	{
		static readonly Queue<string> s_Lines = new Queue<string>();
		int m_Wait, m_Hold, m_Drag;
		string m_Until;
		Vector3 m_At, m_From;

		// Made before the first scene, so each frame it moves the mouse before the game's scripts read it.
		public static GameObject Begin()
		{
			new Thread(() => { for (string l; (l = Console.ReadLine()) != null;) lock (s_Lines) s_Lines.Enqueue(l); }) { IsBackground = true }.Start();
			GameObject go = new GameObject("ConsoleInput");
			go.AddComponent<ConsoleInput>();
			DontDestroyOnLoad(go);
			return go;
		}

		void Update()
		{
			if (m_Hold > 0) { if (--m_Hold == 0) Input.SetMouse(m_At, false); return; }
			if (m_Drag > 0) { m_Drag--; Input.SetMouse(Vector3.Lerp(m_From, m_At, Mathf.Min(1f, (20 - m_Drag) / 15f)), m_Drag > 0); return; }
			if (m_Wait > 0) { m_Wait--; return; }
			if (m_Until != null)
			{
				if (Time.frameCount % 10 != 0 || !Look.Text().Contains(m_Until)) return;
				Debug.Log("Player: frame " + Time.frameCount + ", until " + m_Until);
				m_Until = null;
			}
			string line;
			lock (s_Lines) { if (s_Lines.Count == 0) return; line = s_Lines.Dequeue(); }
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			if (w.Length >= 3 && w[0] == "tap" && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))
			{
				Debug.Log("Player: frame " + Time.frameCount + ", tap " + x + " " + y);
				m_At = new Vector3(x, Screen.height - y, 0f);
				Input.SetMouse(m_At, true);
				m_Hold = 2;
			}
			else if (w.Length >= 5 && w[0] == "drag" && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))
			{
				Debug.Log("Player: frame " + Time.frameCount + ", drag " + x + " " + y + " " + w[3] + " " + w[4]);
				m_From = new Vector3(x, Screen.height - y, 0f);
				m_At = new Vector3(float.Parse(w[3]), Screen.height - float.Parse(w[4]), 0f);
				Input.SetMouse(m_From, true);
				m_Drag = 20;
			}
			else if (w.Length >= 2 && w[0] == "type")
			{
				string text = line.Substring(line.IndexOf("type") + 5);
				Debug.Log("Player: frame " + Time.frameCount + ", type " + text);
				Input.SetInputString(text);
			}
			else if (w.Length >= 2 && w[0] == "wait" && int.TryParse(w[1], out m_Wait)) { }
			else if (w[0] == "look") Look.Print();
			else if (w.Length >= 2 && w[0] == "until") m_Until = line.Substring(line.IndexOf("until") + 6);
			else Console.Error.WriteLine("Player: an input line is \"tap X Y\", \"drag X1 Y1 X2 Y2\", \"type TEXT\", \"wait FRAMES\", \"look\" or \"until TEXT\", not \"" + line + "\"");
		}
	}
}
