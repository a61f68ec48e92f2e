// Stand-in for the Unity engine, not the engine: the scene manager, with the build's scenes laid out in code
// by what hosts the run, and only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

	public struct Scene {

		public int buildIndex;

		public string name;
	}

	public static class SceneManager {

		/// <summary>
		/// Stand-in only: the build's scenes in order, each a name and the code that lays it out.
		/// </summary>
		public static readonly List<(string name, Action layout)> build = new List<(string, Action)>();

		static int active = -1, pending = -1;

		/// <summary>
		/// The scenes loaded now: one.
		/// </summary>
		public static int sceneCount => 1;

		public static int sceneCountInBuildSettings => build.Count;

		public static Scene GetActiveScene() {
			return GetSceneByBuildIndex(active);
		}

		public static Scene GetSceneByBuildIndex(int buildIndex) {
			return new Scene { buildIndex = buildIndex, name = build[buildIndex].name };
		}

		/// <summary>
		/// Replaces every object of the scene with the new scene's at the end of the frame.
		/// </summary>
		public static void LoadScene(int buildIndex) {
			pending = buildIndex;
		}

		internal static void LoadPending() {
			if (pending < 0) {
				return;
			}
			foreach (GameObject g in EngineLoop.objects) {
				g.destroyed = true;
			}
			EngineLoop.objects.Clear();
			active = pending;
			pending = -1;
			build[active].layout();
		}
	}
}
