using Microsoft.Xna.Framework;

namespace PrilaVio
{
	/// <summary>
	/// エントリ ポイント クラス。
	/// </summary>
	static class Program
	{
		/// <summary>
		/// ゲーム アプリケーションのメイン エントリ ポイント。
		/// </summary>
		static void Main()
		{
			// Disposing the game when Run returns releases its graphics and audio resources.
			using (Game1 game = new Game1()) {
				game.Run();
			}
		}
	}
}
