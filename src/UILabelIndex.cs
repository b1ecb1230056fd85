// Indices of UIManager._UILabelList.
public enum UILabelIndex {
	orb = 6,
	diamond = 7
}
