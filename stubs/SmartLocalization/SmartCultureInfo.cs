// Stand-in for SmartLocalization's SmartCultureInfo (the library can't be had here): a language's
// code and names. Its strings start empty, as a serialized field's would in a scene.
namespace SmartLocalization {
	[System.Serializable]
	public class SmartCultureInfo {
		public string languageCode = string.Empty;
		public string englishName = string.Empty;
		public string nativeName = string.Empty;

		public SmartCultureInfo() { }

		public SmartCultureInfo(string languageCode, string englishName, string nativeName) {
			this.languageCode = languageCode;
			this.englishName = englishName;
			this.nativeName = nativeName;
		}
	}
}
