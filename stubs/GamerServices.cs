// Stand-in for Microsoft.Xna.Framework.GamerServices (the console's sign-in service and guide),
// which MonoGame does not have. Only the members the game calls. A local profile counts as
// signed in on every index, and the guide is never on screen.
namespace Microsoft.Xna.Framework.GamerServices
{
	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Game game) : base(game)
		{
		}
	}

	public abstract class Gamer
	{
		public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
	}

	public sealed class SignedInGamer : Gamer
	{
	}

	public sealed class SignedInGamerCollection
	{
		readonly SignedInGamer localProfile = new SignedInGamer();

		public SignedInGamer this[PlayerIndex index]
		{
			get { return localProfile; }
		}
	}

	public static class Guide
	{
		public static bool IsVisible
		{
			get { return false; }
		}

		// The game is played as the trial. Only a test's own call sets this to false.
		public static bool IsTrialMode { get; set; } = true;

		public static void ShowSignIn(int paneCount, bool onlineOnly)
		{
		}
	}
}
