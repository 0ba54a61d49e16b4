// Stand-in for the Spine runtime (AtlasPage, named by the game's TextureLoader interface): written from the Spine
// interfaces in 002_Rabbit/src/Spine, not from Spine's source.
namespace Spine
{
	public class AtlasPage
	{
		public string name;
		public Format format = Format.RGBA8888;
		public TextureFilter minFilter = TextureFilter.Nearest;
		public TextureFilter magFilter = TextureFilter.Nearest;
		public TextureWrap uWrap = TextureWrap.ClampToEdge;
		public TextureWrap vWrap = TextureWrap.ClampToEdge;
		public object rendererObject;
		public int width, height;
	}
}
