namespace BelteRo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main()
        {
            using (BelteRoGame game = new BelteRoGame())
            {
                game.Run();
            }
        }
    }
}
