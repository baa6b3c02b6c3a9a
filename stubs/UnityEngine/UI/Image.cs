// Stand-in for Unity's UI Image (the engine is not here): the sprite an image shows.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
