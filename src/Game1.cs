/*
 * Runs the game: on load it builds the map screen from map.csv and adds one player, then keeps a
 * stack of screens over the map. Each frame only the top screen gets the mouse and is drawn; that
 * is the last screen pushed, or the map screen when none is. Keyboard scrolling and the timed hero
 * walk run only while nothing is stacked over the map, so an open screen pauses both.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    /// <summary>
    /// The game: the map screen, with a stack of screens shown over it (messages, the castle, buying
    /// and trading), each of which gets the mouse while it is on top.
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// A moving hero takes at most one step per 150 ms of game time.
        /// </summary>
        private const double StepMilliseconds = 150;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Stack of screens over the map; setMessageScreen pushes one and removeMessageScreen drops
        /// a given one.
        /// </summary>
        private List<ScreenOrigin> messageScreens;
        private double sinceLastStep;
        public GameScreen GameScreen;
        public MouseState oldstate;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 640;
            graphics.PreferredBackBufferHeight = 640;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
            messageScreens = new List<ScreenOrigin>();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // The grid file is read from beside the executable, not through Content.
            GameScreen = new GameScreen(this, "map", System.IO.Path.Combine(AppContext.BaseDirectory, "map.csv"));
            Player player = new Player(this);
            GameScreen.AddPlayer(this, player);
        }

        public void setMessageScreen(ScreenOrigin screen)
        {
            messageScreens.Add(screen);
        }

        public void removeMessageScreen(ScreenOrigin screen)
        {
            messageScreens.Remove(screen);
        }

        public void EndGame()
        {
            Exit();
        }

        internal ScreenOrigin TopScreen
        {
            get { return messageScreens.Count != 0 ? messageScreens[messageScreens.Count - 1] : GameScreen; }
        }

        protected override void Update(GameTime gameTime)
        {
            TopScreen.click(this, Mouse.GetState());
            if (messageScreens.Count == 0)
            {
                GameScreen.updateKeyboard(this, Keyboard.GetState());
                // Time keeps adding up while the hero stands, so the first step after a walk
                // starts can come on the very next frame.
                sinceLastStep += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (GameScreen.hero.heroIsMoving && sinceLastStep >= StepMilliseconds)
                {
                    // Time past 150 ms is dropped, not carried over to the next step.
                    sinceLastStep = 0;
                    GameScreen.hero.path.CheckMovement();
                }
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            TopScreen.draw(this, spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
