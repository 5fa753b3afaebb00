using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Garveto;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Garveto.Tests
{
    /// <summary>
    /// The one Game1 of the test run. MonoGame takes the thread that first touches it for its
    /// graphics thread, so all game work runs through Run on one thread of its own.
    /// </summary>
    public static class TestGame
    {
        private static readonly BlockingCollection<Action> work = StartGameThread();
        public static Game1 TheGame;

        private static BlockingCollection<Action> StartGameThread()
        {
            var queue = new BlockingCollection<Action>();
            new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
            return queue;
        }

        public static void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        if (TheGame == null)
                        {
                            TheGame = new Game1();
                            TheGame.RunOneFrame();
                        }
                        action();
                    }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>
        /// Closes every screen over the map and starts a new map screen and player, the way
        /// Game1.LoadContent joins them.
        /// </summary>
        public static void NewMap()
        {
            while (TheGame.TopScreen != TheGame.GameScreen) TheGame.removeMessageScreen(TheGame.TopScreen);
            TheGame.oldstate = new MouseState();
            TheGame.GameScreen = new GameScreen(TheGame, "map", System.IO.Path.Combine(AppContext.BaseDirectory, "map.csv"));
            TheGame.GameScreen.AddPlayer(TheGame, new Player(TheGame));
        }

        public static Hero CurrentHero { get { return TheGame.GameScreen.hero; } }

        /// <summary>
        /// A press and a release at (x, y), each handed to the screen on top, as Game1.Update does.
        /// </summary>
        public static void Click(int x, int y)
        {
            TheGame.TopScreen.click(TheGame, new MouseState(x, y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            TheGame.TopScreen.click(TheGame, new MouseState(x, y, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
        }

        /// <summary>
        /// Plans the current hero's path to the tile and walks it until the hero stops.
        /// </summary>
        public static void WalkTo(int column, int row)
        {
            Click(column * 40 + 20, row * 40 + 20);
            Click(column * 40 + 20, row * 40 + 20);
            for (int i = 0; i < 50 && CurrentHero.heroIsMoving; i++) CurrentHero.path.CheckMovement();
        }

        public static string[] Labels(ScreenOrigin screen)
        {
            return screen.Drawables.OfType<Text>().Select(t => t.label).ToArray();
        }
    }
}
