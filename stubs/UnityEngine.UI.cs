// Stand-in for Unity's UI (UnityEngine.UI): the state of a text and an image, nothing drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
	}
}
