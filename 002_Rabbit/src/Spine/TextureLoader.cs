namespace Spine
{
	/// <summary>
	/// Loads and unloads the textures behind atlas pages; Unload receives the same object that Load
	/// stored on the page.
	/// </summary>
	public interface TextureLoader
	{
		/// <summary>Loads the texture data for a texture atlas page.</summary>
		/// <param name="page">The <see cref="AtlasPage"/> the texture is for. The <see cref="AtlasPage.rendererObject"/> should be set to the platform specific texture object.</param>
		/// <param name="path">The path to the texture, relative to the atlas file.</param>
		void Load (AtlasPage page, string path);

		/// <summary>Unloads the specified texture <see cref="AtlasPage.rendererObject"/>. If the atlas loader does not load anything, this method should do nothing.</summary>
		void Unload (object texture);
	}
}
