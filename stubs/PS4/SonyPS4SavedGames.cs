// Stand-in for the console's saved-games plug-in: PauseScreen imports its namespace and calls nothing of it.
namespace SonyPS4SavedGames
{
	internal static class SavedGames { }
}
