namespace PrilaVio
{
    /// <summary>
    /// Entry point: builds the game object, runs it and tears it down on exit.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
			// The using block disposes the game after Run returns, and also when Run throws.
			using (Game1 g = new Game1())
			{
				g.Run();
			}
        }
    }
}
