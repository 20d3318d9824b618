/// <summary>
/// The "GameOver" scene's screen; the chapters leave here whether the user won and which chapter
/// was played.
/// </summary>
public class GameOverScreen : GenericScreen
{
	public static bool userWon;
	public static int currentChapter;
} //end of GameOverScreen
