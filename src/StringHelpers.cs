/*
 * Escapes and unescapes string contents for the hand-built JSON in DynamicShortcut. ToJsonString
 * puts a backslash before quotes, backslashes and slashes and encodes five control characters, and
 * FromJsonString reverses this.
 */
using System.Text;

public class StringHelpers
{
	public static string ToJsonString(string s)
	{
		// Null and empty both give "", so a null field comes back as an empty string after a round
		// trip.
		if (s == null || s.Length == 0)
		{
			return string.Empty;
		}

		char c;
		int i;
		int len = s.Length;
		StringBuilder sb = new StringBuilder(len + 4);

		for (i = 0; i < len; i += 1)
		{
			c = s[i];
			switch (c)
			{
			case '\\':
			case '"':
				sb.Append('\\');
				sb.Append(c);
				break;
			case '/':
				sb.Append('\\');
				sb.Append(c);
				break;
			case '\b':
				sb.Append("\\b");
				break;
			case '\t':
				sb.Append("\\t");
				break;
			case '\n':
				sb.Append("\\n");
				break;
			case '\f':
				sb.Append("\\f");
				break;
			case '\r':
				sb.Append("\\r");
				break;
			default:
				sb.Append(c);
				break;
			}
		}

		return sb.ToString();
	}

	public static string FromJsonString(string s)
	{
		if (s == null || s.Length == 0)
		{
			return string.Empty;
		}

		int len = s.Length;
		StringBuilder sb = new StringBuilder(len);

		for (int i = 0; i < len; i += 1)
		{
			char c = s[i];
			if (c == '\\')
			{
				// Skips the backslash and keeps the next character unchanged unless it is b, t, n,
				// f or r, so \" and \/ become " and /; a lone trailing backslash is dropped.
				i += 1;
				if (i >= len)
				{
					break;
				}
				c = s[i];
				switch (c)
				{
				case 'b':
					c = '\b';
					break;
				case 't':
					c = '\t';
					break;
				case 'n':
					c = '\n';
					break;
				case 'f':
					c = '\f';
					break;
				case 'r':
					c = '\r';
					break;
				}
			}
			sb.Append(c);
		}

		return sb.ToString();
	}
}
