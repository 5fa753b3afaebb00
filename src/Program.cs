namespace Garveto
{
    internal class Program
    {
        static void Main(string[] args)
        {
            // The Program instance z is never used; only the game loop matters.
            Program z = new Program();

            // using disposes the game and its graphics resources once Run returns.
            using (var game = new Game1())
                game.Run();
        }
    }
}
