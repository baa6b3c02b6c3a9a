// Stand-in for Unity's SpriteRenderer (the engine is not here): the sprite and tint it would draw.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
