// Values of UIManager._uiState (the screen the back key closes).
public enum UINowState {
	nothing = 0,
	shop = 1,
	sellingBox = 8,
	notification = 13
}
