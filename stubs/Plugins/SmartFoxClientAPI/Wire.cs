// Stand-in for the SmartFox 1.x wire format: this project's own framing, shared by the client replacement
// and the server stand-in (GameServer links this file). One UTF-8 line per message, fields separated by
// tabs; backslash, tab, newline and CR inside a field are escaped.
using System.Text;

namespace SmartFoxClientAPI
{
	internal static class Wire
	{
		public static string Join(string[] fields)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < fields.Length; i++) {
				if (i > 0)
					sb.Append('\t');
				foreach (char c in fields[i] ?? string.Empty) {
					switch (c) {
					case '\\': sb.Append("\\\\"); break;
					case '\t': sb.Append("\\t"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					default: sb.Append(c); break;
					}
				}
			}
			return sb.ToString();
		}

		public static string[] Split(string line)
		{
			string[] parts = line.Split('\t');
			for (int i = 0; i < parts.Length; i++) {
				if (parts[i].IndexOf('\\') < 0)
					continue;
				StringBuilder sb = new StringBuilder();
				string s = parts[i];
				for (int j = 0; j < s.Length; j++) {
					if (s[j] != '\\' || j + 1 == s.Length) {
						sb.Append(s[j]);
						continue;
					}
					char c = s[++j];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				parts[i] = sb.ToString();
			}
			return parts;
		}
	}
}
