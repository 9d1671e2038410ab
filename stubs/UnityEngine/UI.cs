// Stand-in for the Unity engine's UI (UnityEngine.UI), plain: Image and Text store their sprite,
// text and colour. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
