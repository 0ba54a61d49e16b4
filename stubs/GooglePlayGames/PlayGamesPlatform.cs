// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): written from the game's callers, not from
// the plug-in's source. Always signed out.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Instance { get { return instance; } }

		public void SignOut()
		{
		}
	}
}
