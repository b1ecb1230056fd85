// Indices of UIManager._UIObjList.
public enum UIObjIndex {
	noGold = 2
}
