/*
 * Signature for a click callback given the mouse state and clicked object.
 */
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public delegate void ClickAction(MouseState state, ClickableObject o);
}
