/// <summary>
/// The game modes PlayerController plays; Fruit is the author's placeholder.
/// </summary>
public enum GameMode
{
	FreePlay,
	TimeAttack,
	Contest,
	Fruit
}
