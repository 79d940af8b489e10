// Stand-in of the engine's UI (not the engine itself): labels and images hold their values; the
// start prints what changes.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color = Color.white;
	}
}
