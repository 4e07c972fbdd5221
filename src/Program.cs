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
			// The using block disposes the game after Run returns, and also when Run throws.
			// Disposing the game when Run returns releases its graphics and audio resources.
			using (Game1 g = new Game1())
			{
				g.Run();
			}
        }
    }
}
