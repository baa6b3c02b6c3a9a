// Stand-in for Unity's Color32 (the engine is not here): an RGBA colour of bytes.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
