// Stands in for the NGUI user-interface plug-in: the widgets and tweens the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

// Plays once over `duration` seconds while its GameObject is active and it is enabled, then turns
// itself off and tells eventReceiver once. Reset() rewinds it and turns it back on, so a stopped
// tween plays again as soon as its GameObject is (or becomes) active.
public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	public void Reset()
	{
		elapsed = 0;
		Sample(0);
		enabled = true;
	}

	public void Update()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		elapsed += Time.deltaTime;
		bool finished = duration <= 0 || elapsed >= duration;
		Sample(finished ? 1 : elapsed / duration);
		if (!finished) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	// factor runs from 0 at the start to 1 at the end.
	protected virtual void Sample(float factor) { }
}

// Blends the colour of the UISprite on its GameObject, if any, from `from` to `to`.
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample(float factor)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null) sprite.color = Color.Lerp(from, to, factor);
	}
}

public class UIStretch : MonoBehaviour
{
	public Vector2 relativeSize = new Vector2(1, 1);
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	public void Set(bool state)
	{
		isChecked = state;
	}
}

public class UIJoystick : MonoBehaviour
{
	public Vector2 position;

	public void ResetJoystick()
	{
		position = Vector2.zero;
	}

	public void ResetPoJoystick()
	{
		position = Vector2.zero;
	}
}
