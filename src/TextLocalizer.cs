/*
 * Sets its TextMesh to the localized string for key in Start, reshaping it with ArabicFixer when
 * Arabic is loaded.
 */
using UnityEngine;

public class TextLocalizer : MonoBehaviour {

	public string key;
	private TextMesh textMesh;
	private void Awake() {
		textMesh = GetComponent<TextMesh>();
	}
	private void Start() {
		textMesh.text = AssetHolder.GetTextValue(key);
		if (SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ar") {
			textMesh.text = ArabicSupport.ArabicFixer.Fix(AssetHolder.GetTextValue(key), true, true);
		}
	}
}
