using Bentley.DgnPlatformNET;

namespace CSTools {
	/// <summary>
	/// Singleton, uchováva tzv. glovars/globaly/premenné, s ktorými sa v celej aplikácii sa bude pracovať
	/// </summary>
	public sealed class Glovars {
		private Glovars() {}

		private static Glovars instance = null;
		public static Glovars Instance {
			get {
				if (instance == null) {
					instance = new Glovars();
				}
				return instance;
			}
		}
	}
}
