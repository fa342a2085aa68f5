namespace BralaDor.Controllers
{
	/// <summary>
	/// Game states; the GUI children are named after them.
	/// </summary>
	public enum GameState
	{
		None,
		Intro,
		Menu,
		Locations,
		Levels,
		Load,
		Preview,
		Game,
		Pause,
		LevelResults,
		LocationOver,
		GameOver,
		Quit,
		ModalDialog
	}
}
