/*
 * Logging wrappers that forward to Unity's Debug log only in development builds.
 */
using UnityEngine;

namespace Util {
	public sealed class UtilModule {
		private UtilModule() {
		}

		public static void Log(object obj) {
			if (Debug.isDebugBuild)
				Debug.Log(obj);
		}

		public static void LogWarning(object obj) {
			if (Debug.isDebugBuild)
				Debug.LogWarning(obj);
		}

		public static void LogError(object obj) {
			if (Debug.isDebugBuild)
				Debug.LogError(obj);
		}
	}
}
