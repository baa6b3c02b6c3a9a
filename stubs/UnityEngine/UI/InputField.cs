// Stand-in for Unity's UI InputField (the engine is not here): the text typed into a field.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public string text = "";
	}
}
