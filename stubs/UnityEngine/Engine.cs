// Stand-in for the game engine: its frame loop, coroutines, time, level loads, resources and
// saved settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The host's loop: runs frames of the scene's scripts and their coroutines.
	/// </summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		static readonly List<Routine> routines = new List<Routine>();

		internal static void Start (MonoBehaviour owner, IEnumerator body) => Resume(new Routine { owner = owner, body = body });

		static void Resume (Routine r) {
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			r.wait = (r.body.Current as WaitForSeconds)?.seconds ?? 0;
			routines.Add(r);
		}

		/// <summary>
		/// Runs that many frames of 1/60 s: Start, Update and LateUpdate, then the coroutines that were
		/// waiting when the frame began.
		/// </summary>
		public static void Run (int frames) {
			for (int f = 0; f < frames; f++) {
				Time.deltaTime = Time.timeScale / 60f;
				Time.time += Time.deltaTime;
				var waiting = routines.ToArray();
				var scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
				foreach (var b in scripts.Where(b => b.enabled && !b.started)) {
					b.started = true;
					b.Call("Start");
				}
				foreach (var method in new[] { "Update", "LateUpdate" })
					foreach (var b in scripts)
						if (b && b.enabled && b.gameObject.activeInHierarchy) b.Call(method);
				foreach (var r in waiting.Where(routines.Contains)) {
					if (!r.owner) routines.Remove(r);
					else if ((r.wait -= Time.deltaTime) <= 0) Resume(r);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application {
		public static int loadedLevel;

		/// <summary>
		/// Destroys every object that is not kept by DontDestroyOnLoad, nor under one that is.
		/// </summary>
		public static void LoadLevel (int index) {
			foreach (var g in GameObject.all.ToArray())
				if (!g.transform.root.gameObject.kept) Object.Destroy(g);
			loadedLevel = index;
		}
	}

	public static class Resources {
		/// <summary>
		/// A sound file of that name in the Resources folder beside the program, as an AudioClip.
		/// </summary>
		public static Object Load (string path) {
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			var sounds = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0];
			return sounds.Any(f => new[] { ".wav", ".ogg", ".mp3" }.Contains(Path.GetExtension(f))) ? new AudioClip { name = path } : null;
		}
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) => ints.TryGetValue(key, out var value) ? value : 0;

		public static void SetInt (string key, int value) => ints[key] = value;
	}
}
