/*
 * Entry point that creates the Core game, runs its loop, then disposes it.
 */
namespace BAH
{
    public static class Program
    {
        static void Main()
        {
            using (var game = new Core())
                game.Run();
        }
    }
}
