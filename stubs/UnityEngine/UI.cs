// Stand-in for UnityEngine.UI: images, texts, buttons and the scroll view.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Material material;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
	}

	/// <summary>
	/// Scrolls its content horizontally: a normalized position of 0 to 1 moves the content's x from 0 to
	/// -(content width - own width). Every change raises onValueChanged.
	/// </summary>
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

		float Range => content.sizeDelta.x - ((RectTransform) transform).sizeDelta.x;

		public float horizontalNormalizedPosition
		{
			get => Range > 0f ? -content.anchoredPosition.x / Range : 0f;
			set
			{
				content.anchoredPosition = new Vector2(-value * Range, content.anchoredPosition.y);
				onValueChanged.Invoke(new Vector2(value, 0f));
			}
		}
	}
}
