/*
 * Lets an object say whether a mouse state hits it, then act.
 */
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public interface IClickable
    {
        bool isClicked(MouseState state);
        void Click(MouseState state);
    }
}
