// Stand-in for the PersianFix plug-in, written from its callers (not from any published code):
// letters take their joined presentation forms by their neighbours, lines are broken at spaces to at
// most charsPerLine characters, and each line is turned right to left for a left-to-right renderer,
// runs of digits and Latin kept in reading order.
using System.Collections.Generic;
using System.Text;

namespace PersianFix
{
	public static class Persian
	{
		// letter -> isolated, final, initial, medial (right-joining letters have no initial or medial)
		static readonly Dictionary<char, char[]> Forms = new Dictionary<char, char[]>();
		static void Right (char c, int iso) { Forms[c] = new char[] { (char)iso, (char)(iso + 1) }; }
		static void Dual (char c, int iso) { Forms[c] = new char[] { (char)iso, (char)(iso + 1), (char)(iso + 2), (char)(iso + 3) }; }

		static Persian ()
		{
			Right('\u0622', 0xFE81); Right('\u0623', 0xFE83); Right('\u0624', 0xFE85); Right('\u0625', 0xFE87);
			Dual('\u0626', 0xFE89); Right('\u0627', 0xFE8D); Dual('\u0628', 0xFE8F); Right('\u0629', 0xFE93);
			Dual('\u062A', 0xFE95); Dual('\u062B', 0xFE99); Dual('\u062C', 0xFE9D); Dual('\u062D', 0xFEA1);
			Dual('\u062E', 0xFEA5); Right('\u062F', 0xFEA9); Right('\u0630', 0xFEAB); Right('\u0631', 0xFEAD);
			Right('\u0632', 0xFEAF); Dual('\u0633', 0xFEB1); Dual('\u0634', 0xFEB5); Dual('\u0635', 0xFEB9);
			Dual('\u0636', 0xFEBD); Dual('\u0637', 0xFEC1); Dual('\u0638', 0xFEC5); Dual('\u0639', 0xFEC9);
			Dual('\u063A', 0xFECD); Dual('\u0641', 0xFED1); Dual('\u0642', 0xFED5); Dual('\u0643', 0xFED9);
			Dual('\u0644', 0xFEDD); Dual('\u0645', 0xFEE1); Dual('\u0646', 0xFEE5); Dual('\u0647', 0xFEE9);
			Right('\u0648', 0xFEED); Right('\u0649', 0xFEEF); Dual('\u064A', 0xFEF1);
			Dual('\u067E', 0xFB56); Dual('\u0686', 0xFB7A); Right('\u0698', 0xFB8A); Dual('\u06A9', 0xFB8E);
			Dual('\u06AF', 0xFB92); Dual('\u06CC', 0xFBFC);
		}

		static bool Joins (char c) { return Forms.ContainsKey(c) || c == '\u0640'; }
		static bool JoinsNext (char c) { char[] f; return c == '\u0640' || Forms.TryGetValue(c, out f) && f.Length == 4; }
		static bool Transparent (char c) { return c >= '\u064B' && c <= '\u0652'; }

		public static string Fix (string text, int charsPerLine)
		{
			StringBuilder outText = new StringBuilder();
			foreach (string paragraph in text.Split('\n'))
				foreach (string line in Wrap(Shape(paragraph), charsPerLine))
				{
					if (outText.Length > 0) outText.Append('\n');
					outText.Append(Reverse(line));
				}
			return outText.ToString();
		}

		static string Shape (string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				char prev = Neighbour(s, i, -1), next = Neighbour(s, i, 1);
				char[] f;
				if (c == '\u0644' && "\u0622\u0623\u0625\u0627".IndexOf(next) >= 0)
				{
					// lam with alef: one ligature, isolated or final
					int lig = next == '\u0622' ? 0xFEF5 : next == '\u0623' ? 0xFEF7 : next == '\u0625' ? 0xFEF9 : 0xFEFB;
					b.Append((char)(lig + (JoinsNext(prev) ? 1 : 0)));
					i = s.IndexOf(next, i + 1);
					continue;
				}
				if (!Forms.TryGetValue(c, out f)) { b.Append(c); continue; }
				bool before = JoinsNext(prev), after = f.Length == 4 && Joins(next);
				b.Append(before && after ? f[3] : before ? f[1] : after ? f[2] : f[0]);
			}
			return b.ToString();
		}
		static char Neighbour (string s, int i, int step)
		{
			for (int j = i + step; j >= 0 && j < s.Length; j += step)
				if (!Transparent(s[j])) return s[j];
			return ' ';
		}

		static List<string> Wrap (string s, int max)
		{
			List<string> lines = new List<string>();
			string line = "";
			foreach (string word in s.Split(' '))
			{
				if (line.Length > 0 && line.Length + 1 + word.Length > max) { lines.Add(line); line = word; }
				else line = line.Length > 0 ? line + " " + word : word;
			}
			lines.Add(line);
			return lines;
		}

		static bool LeftToRight (char c) { return c < 128 && char.IsLetterOrDigit(c) || c >= '\u06F0' && c <= '\u06F9'; }

		// right to left, but runs of digits and Latin (with the marks inside them) stay in reading order
		static string Reverse (string s)
		{
			StringBuilder b = new StringBuilder();
			int i = s.Length - 1;
			while (i >= 0)
			{
				if (!LeftToRight(s[i])) { b.Append(Mirror(s[i])); i--; continue; }
				int end = i;
				while (i >= 0 && (LeftToRight(s[i]) || i > 0 && ".,:/-_ ".IndexOf(s[i]) >= 0 && LeftToRight(s[i - 1]) && LeftToRight(s[i + 1]))) i--;
				b.Append(s, i + 1, end - i);
			}
			return b.ToString();
		}
		static char Mirror (char c) { return c == '(' ? ')' : c == ')' ? '(' : c == '[' ? ']' : c == ']' ? '[' : c; }
	}
}
