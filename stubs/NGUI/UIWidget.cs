// Stand-in for NGUI's widgets UIWidget, UILabel, UISprite and UITexture (NGUI stand-in; they keep their values, nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color { get; set; } = Color.white;
	public float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget {
	public string text { get; set; } = "";
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}

public class UISprite : UIWidget {
	float fill = 1f;
	public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}

public class UITexture : UIWidget {
	public Texture mainTexture { get; set; }
}
