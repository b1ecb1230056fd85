// Stand-in for the UniPasteBoard clipboard plugin (keeps the text in memory).
public static class UniPasteBoard {
	static string text = "";
	public static void SetClipBoardString(string text) { UniPasteBoard.text = text; }
	public static string GetClipBoardString() => text;
}
