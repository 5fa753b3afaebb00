/*
 * Entry point: creates a Game1, runs it, and disposes it once Run returns.
 */
namespace Garveto
{
    internal class Program
    {
        static void Main(string[] args)
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
