// Stand-in for Unity's UI package (UnityEngine.UI): a text and a filled image, drawn by nothing.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		private float _fillAmount = 1f;

		public float fillAmount
		{
			get => _fillAmount;
			set => _fillAmount = Mathf.Clamp(value, 0f, 1f);
		}
	}
}
