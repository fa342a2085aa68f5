// Stand-in for Google Play Games: the BasicApi namespace, which the game imports but takes nothing from.
namespace GooglePlayGames.BasicApi
{
	internal static class BasicApi
	{
	}
}
