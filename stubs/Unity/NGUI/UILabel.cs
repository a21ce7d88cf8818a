// Replacement for NGUI's UILabel: keeps the values and does the work without drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A text widget: holds its text (with NGUI's [..] markup) and its text settings.</summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	UIFont mFont;

	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public int fontSize = 16;
	public FontStyle fontStyle = FontStyle.Normal;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public int maxLineCount = 0;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	/// <summary>
	/// The [url=..] link under a world point. Without glyph layout, the label's visible characters are
	/// spread evenly over its width (one line), so the point's x picks a character and that
	/// character's link is returned; null when it is not inside a link.
	/// </summary>
	public string GetUrlAtPosition (Vector3 worldPos)
	{
		List<string> urls = new List<string>();
		string current = null;
		for (int i = 0; i < mText.Length; )
		{
			int n = NGUIText.ParseSymbol(mText, i);
			if (n > 0)
			{
				string sym = mText.Substring(i + 1, n - 2);
				if (sym.StartsWith("url=")) current = sym.Substring(4);
				else if (sym == "/url") current = null;
				i += n;
				continue;
			}
			urls.Add(current);
			++i;
		}
		if (urls.Count == 0) return null;
		Vector3[] c = worldCorners;
		float w = c[2].x - c[0].x;
		float f = w != 0f ? (worldPos.x - c[0].x) / w : 0f;
		return urls[Mathf.Clamp(Mathf.FloorToInt(f * urls.Count), 0, urls.Count - 1)];
	}
}
