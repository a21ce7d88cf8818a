// Stand-in for UniPasteBoard: the clipboard is a string kept in memory.
public static class UniPasteBoard
{
	static string s_Text = "";

	public static void SetClipBoardString(string text) => s_Text = text ?? "";
	public static string GetClipBoardString() => s_Text;
}
