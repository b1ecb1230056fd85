// Stand-in for the UniPasteBoard clipboard plugin (no clipboard here; the text is not kept, as nothing reads it back).
public static class UniPasteBoard {
	public static void SetClipBoardString(string text) { }
}
