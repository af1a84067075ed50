// Stand-in for the ArabicSupport plugin's ArabicFixer (the library can't be had here): a plain
// stand-in that reverses each line of the text, by text elements, so that a left-to-right renderer
// shows right-to-left text in reading order; runs of digits keep their order, as they do inside
// right-to-left text. Real letter shaping (joined letter forms, tashkeel, Hindu numerals) would
// outgrow its callers, which only hand it short Arabic strings from the language file.
using System.Globalization;
using System.Text;

namespace ArabicSupport {
	public static class ArabicFixer {
		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers) {
			if (str == null) return null;
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++) lines[i] = Reverse(lines[i]);
			return string.Join("\n", lines);
		}

		static string Reverse(string line) {
			var elements = new System.Collections.Generic.List<string>();
			var e = StringInfo.GetTextElementEnumerator(line);
			while (e.MoveNext()) elements.Add(e.GetTextElement());
			var sb = new StringBuilder(line.Length);
			for (int i = elements.Count - 1; i >= 0; i--) {
				if (!IsDigit(elements[i])) { sb.Append(elements[i]); continue; }
				int start = i;
				while (start > 0 && IsDigit(elements[start - 1])) start--;
				for (int j = start; j <= i; j++) sb.Append(elements[j]);
				i = start;
			}
			return sb.ToString();
		}

		static bool IsDigit(string element) { return element.Length == 1 && char.IsDigit(element[0]); }
	}
}
