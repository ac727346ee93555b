// Stand-in for the scenes' UI kit: the slider, UI camera, label and the position and rotation
// tweens, with only the members the scripts call.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	float value = 1f;

	/// <summary>
	/// Kept within 0–1. A change is sent by name to the event receiver, as a drag does.
	/// </summary>
	public float sliderValue
	{
		get => value;
		set
		{
			float clamped = Math.Clamp(value, 0f, 1f);
			if (clamped == this.value) return;
			this.value = clamped;
			if (eventReceiver != null) eventReceiver.SendMessage("OnSliderChange");
		}
	}
}

public class UICamera : MonoBehaviour
{
	public bool useMouse = true, useTouch = true;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>
/// Once Play enables it, moves its transform between the start and the end over duration seconds
/// as frames pass, then disables itself. A scene holds it disabled until it is played.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	int direction = 1;

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void Reset()
	{
		factor = direction > 0 ? 0 : 1;
	}

	protected void Update()
	{
		factor = Math.Clamp(factor + direction * Engine.deltaTime / duration, 0f, 1f);
		Sample(factor);
		if (factor == (direction > 0 ? 1 : 0)) enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.position = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localEulerAngles = Vector3.Lerp(from, to, factor);
}
