// Stand-in for Unity's static services that the game's scripts call (Application, Screen, Time,
// Input, GUI, Debug, PlayerPrefs): values come from Engine's frame loop and what the host feeds.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 and writable, where Unity reports the real screen size through
		/// read-only properties.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool lockCursor;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		// In pixels from the bottom left of the screen.
		public Vector2 position;
	}

	public static class Input
	{
		static KeyCode[] keysDown = new KeyCode[0];
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void Feed(Touch[] frameTouches, KeyCode[] keys = null)
		{
			touches = frameTouches ?? new Touch[0];
			keysDown = keys ?? new KeyCode[0];
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.Add(message + ""); }
		public static void LogError(object message)
		{
			Engine.log.Add("Error: " + message);
			Engine.errors.Add(message + "");
		}
	}

	// No renderer: what OnGUI draws this frame is kept, as text, in drawn.
	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		public static readonly List<string> drawn = new List<string>();
		public static GUISkin skin { get { return current; } set { current = value ? value : defaultSkin; } }
		public static Color color = Color.white, contentColor = Color.white;
		public static void Box(Rect position, string text) { drawn.Add(text); }
		public static void Label(Rect position, string text) { drawn.Add(text); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and are gone when the process ends, unlike Unity's
		/// PlayerPrefs, which are saved on the device.
		/// </summary>
		internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static string GetString(string key) { string v; return prefs.TryGetValue(key, out v) ? v : ""; }
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal string level;
		int framesAllowed;
		public bool isDone { get; private set; }
		public bool allowSceneActivation { get; set; } = true;
		// Unity holds progress at 0.9 until the scene activates.
		public float progress { get { return isDone ? 1 : 0.9f; } }

		// The scene activates at the end of the third frame that allows it.
		internal void Tick()
		{
			if (allowSceneActivation && ++framesAllowed == 3)
			{
				isDone = true;
				Engine.LoadLevel(level);
				return;
			}
			Engine.Later(0, Tick);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		// A folder the host may set.
		public static string persistentDataPath { get; set; } = Path.GetTempPath();
		public static int targetFrameRate = -1;

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Debug.Log("LoadLevelAsync " + levelName);
			var op = new AsyncOperation { level = levelName };
			Engine.Later(0, op.Tick);
			return op;
		}

		/// <summary>
		/// Only logs; Unity's Quit closes the running player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }

		// No renderer: a blank (black) PNG of the screen's size times superSize.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int scale = Math.Max(1, superSize), w = Screen.width * scale, h = Screen.height * scale;
			using (var file = File.Create(Path.Combine(persistentDataPath, filename)))
			{
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				var header = new byte[13];
				BigEndian(header, 0, w);
				BigEndian(header, 4, h);
				header[8] = 8;
				Chunk(file, "IHDR", header);
				var data = new MemoryStream();
				using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
				{
					var row = new byte[w + 1];
					for (var y = 0; y < h; y++) z.Write(row, 0, row.Length);
				}
				Chunk(file, "IDAT", data.ToArray());
				Chunk(file, "IEND", new byte[0]);
			}
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			for (var i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			BigEndian(b, 0, data.Length);
			for (var i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (var i = 4; i < b.Length - 4; i++)
			{
				crc ^= b[i];
				for (var k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			BigEndian(b, b.Length - 4, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}
}
