// Stand-in for Unity's UI Text (the engine is not here): the string a label shows.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
}
