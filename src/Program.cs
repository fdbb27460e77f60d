namespace OffenseDefense
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
			// Main is the game class declared in Main.cs; disposing it after Run returns releases
			// the graphics device and loaded content.
			using (var game = new Main())
				game.Run();
        }
    }
}
