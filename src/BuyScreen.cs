namespace Garveto
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// The buy screen.
    /// </summary>
    class BuyScreen : ScreenOrigin
    {
        /// <summary>
        /// Hero's monsters.
        /// </summary>
        private List<IDrawable> heroDrawables;

        /// <summary>
        /// The do nothing.
        /// </summary>
        private static DelegateClass doNothing = (state, o) =>
        {
        };

        /// <summary>
        /// Closes this screen.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="o">
        /// The o.
        /// </param>
        private void back(MouseState state, ClickableObject o)
        {
            // Removes this screen from the parent's message screens and returns to the screen
            // underneath.
            this.parent.removeMessageScreen(this);
        }

        /// <summary>
        /// The draw method.
        /// </summary>
        /// <param name="game">
        /// The game.
        /// </param>
        /// <param name="spriteBatch">
        /// The sprite batch.
        /// </param>
        public override void draw(Game1 game, SpriteBatch spriteBatch)
        {
            foreach (IDrawable dr in this.drawables)
            {
                dr.draw(spriteBatch);
            }

            // Hero units are drawn after the other drawables so they are layered on top.
            foreach (IDrawable d in this.heroDrawables)
            {
                d.draw(spriteBatch);
            }

        }
    }
}
