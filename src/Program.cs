using Microsoft.Xna.Framework;

namespace PrilaVio
{
    /// <summary>
    /// エントリ ポイント クラス。
    /// Entry point: builds the game object, runs it and tears it down on exit.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// ゲーム アプリケーションのメイン エントリ ポイント。
        /// </summary>
        static void Main(string[] args)
        {
			// The using block disposes the game, releasing its graphics and audio, after Run
			// returns or throws.
			using (Game1 g = new Game1())
			{
				g.Run();
			}
        }
    }
}
