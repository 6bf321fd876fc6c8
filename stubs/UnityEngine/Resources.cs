// Plain stand-in of the Unity engine, which cannot run here: resources and project settings read
// from beside the running assembly, with only the members that Bacon calls.
using System;
using System.Buffers.Binary;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// Loads Resources/PATH.png as a Texture2D or Resources/PATH.prefab as a GameObject; null
		/// when missing or not of systemTypeInstance.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object loaded = null;
			if (File.Exists(file + ".png")) {
				loaded = LoadTexture(file + ".png");
			} else if (File.Exists(file + ".prefab")) {
				loaded = LoadPrefab(file + ".prefab");
			}
			if (!systemTypeInstance.IsInstanceOfType(loaded)) return null;
			loaded.name = Path.GetFileName(path);
			return loaded;
		}

		/// <summary>
		/// The size comes from the PNG header.
		/// </summary>
		private static Texture2D LoadTexture(string file) {
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
		}

		/// <summary>
		/// Adds the component named on the line after each "--- !u!N &amp;id" header of the YAML;
		/// GameObject, Transform and names without a stand-in type are skipped.
		/// </summary>
		private static GameObject LoadPrefab(string file) {
			var prefab = new GameObject(null, false);
			string[] lines = File.ReadAllLines(file);
			for (int i = 0; i + 1 < lines.Length; i++) {
				if (!lines[i].StartsWith("--- !u!")) continue;
				Type type = typeof(Component).Assembly.GetType("UnityEngine." + lines[i + 1].TrimEnd(':'));
				if (type != null && type != typeof(Transform) && typeof(Component).IsAssignableFrom(type)) {
					prefab.AddComponent(type);
				}
			}
			return prefab;
		}
	}

	public struct LayerMask {
		/// <summary>
		/// The index of layerName in the layers list of ProjectSettings/TagManager.asset; -1 when
		/// absent.
		/// </summary>
		public static int NameToLayer(string layerName) {
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
			int first = Array.FindIndex(lines, line => line.Trim() == "layers:") + 1;
			for (int i = first; i < lines.Length && lines[i].TrimStart().StartsWith("-"); i++) {
				if (lines[i].TrimStart().Substring(1).Trim() == layerName) return i - first;
			}
			return -1;
		}
	}
}
