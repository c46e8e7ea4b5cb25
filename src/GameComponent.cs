/*
 * Base of the game's services that live as long as the game runs (ads, banner, analytics,
 * monetization data, quality). Main creates one of each, calls Init once and serves them
 * through Main.Get<T>().
 */
public class GameComponent
{
	public GameComponent()
	{
	}

	public virtual void Init()
	{
	}
}
