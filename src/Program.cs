/*
 * Creates the game, runs its loop, and disposes it afterward.
 */
namespace slime
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
