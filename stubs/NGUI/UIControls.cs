// Stand-in for NGUI's UIGrid, UIInput, UIButtonColor, UIButton, UIButtonMessage, UIButtonActivate and UICamera (NGUI stand-in; no input is read, the host drives it).
using UnityEngine;

// The scripts switch it on to lay out its children again; nothing reads where a child stands, so no layout is made.
public class UIGrid : MonoBehaviour { }

// The host types the player's text into value.
public class UIInput : MonoBehaviour {
	public string value { get; set; } = "";
}

public class UIButtonColor : MonoBehaviour {
	public Color defaultColor { get; set; } = Color.white;
}

// A click runs the onClick delegates set in the inspector; like NGUI's, they reach their target even when its object is off.
public class UIButton : UIButtonColor {
	public System.Collections.Generic.List<EventDelegate> onClick = new System.Collections.Generic.List<EventDelegate>();
	void OnClick() { if (enabled) foreach (EventDelegate d in onClick.ToArray()) d.Execute(); }
}

// On a click sets target active or inactive (state), like NGUI.
public class UIButtonActivate : MonoBehaviour {
	public GameObject target;
	public bool state = true;

	void OnClick() { if (target != null) target.SetActive(state); }
}

// On a click (the host sends OnClick), sends functionName to target with this button's object, like NGUI.
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() { if (enabled) Send(); }

	void Send() {
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// The host sets these from its typed input.
public class UICamera : MonoBehaviour {
	public static Vector2 lastEventPosition;
	public static RaycastHit lastHit;
	public static Camera mainCamera;
}
