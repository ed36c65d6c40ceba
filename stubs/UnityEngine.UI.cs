// Stand-in for the Unity engine's UI classes: only the members that src/ calls, and the click that the host
// (example/, tests/) makes. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		// What the scene wires to the button's click.
		public Action onClick;

		// A button that is switched off or not shown takes no click, as in the engine.
		public void Click()
		{
			if (enabled && gameObject.activeInHierarchy)
			{
				onClick?.Invoke();
			}
		}
	}

	public class Image : Behaviour
	{
		float fill = 1f;

		public float fillAmount
		{
			get => fill;
			set => fill = Mathf.Clamp01(value);
		}

		public Transform rectTransform => transform;
	}
}
