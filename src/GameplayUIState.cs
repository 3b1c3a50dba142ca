/// <summary>
/// A race starts in CountDown.
/// </summary>
public enum GameplayUIState
{
	CountDown,
	Gameplay,
	Pause,
	GameOver,
	Won,
	Garage
}
