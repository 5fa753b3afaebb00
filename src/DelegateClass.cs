using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public delegate void DelegateClass(MouseState state, ClickableObject o);
}
