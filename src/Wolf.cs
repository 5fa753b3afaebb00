/*
 * A Monster built from the given texture and fixed base values.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    public class Wolf : Monster
    {
        public Wolf(Texture2D tex) : base(tex, 70, 2, 2, 8, false, 0)
        {
        }
    }
}
