/*
 * A Background that hit-tests a mouse position against its rectangle and, when clicked, runs the
 * ClickAction it was given with the mouse state and itself.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public class ClickableObject : Background,IDrawable,IClickable
    {
        private ClickAction func;
        public ClickableObject(Texture2D t, Rectangle r,ClickAction f) : base(t, r) {
            this.func = f;
        }

        //Function to check if Clicked
        public bool isClicked(MouseState state)
        {
            // Edges count as inside, so a point exactly on the right or bottom edge still hits.
            return Rect.X <= state.X && Rect.X + Rect.Width >= state.X && Rect.Y <= state.Y && Rect.Y + Rect.Height >= state.Y;
        }

        //Function for Object to do, when Clicked
        public void Click(MouseState state)
        {           
            func(state,this);
        }

    }
}
