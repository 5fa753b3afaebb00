/*
 * Draws itself into a sprite batch that is already begun.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    public interface IDrawable
    {
        void draw(SpriteBatch spriteBatch);
    }
}
