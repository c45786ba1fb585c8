// Stand-in for Unity's ad service (UnityEngine.Advertisements): no ads, only what was asked for.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		// The service has an ad ready once it is initialized.
		public static bool IsReady () {
			return initialized;
		}

		public static void Show () {
			Engine.Print ("Video ad asked for");
		}
	}
}
