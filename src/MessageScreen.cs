/*
 * Builds a modal box over an existing screen. It copies that screen's drawables, adds a centred
 * panel, a title and a text area, and registers itself with the game as the message screen. A
 * full-screen 640×480 clickable, added last, closes it through parent.removeMessageScreen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public class MessageScreen : ScreenOrigin
    {
        public MessageScreen(Screen screen, string title, String text) : base(screen.parent)
        {
            // A new list, so the added box does not change the source screen's drawables, while
            // the old content stays visible underneath.
            this.drawables = new List<IDrawable>(screen.Drawables);
            parent.setMessageScreen(this);
            this.commingFrom = screen;
            Texture2D backgroundTexture = parent.Content.Load<Texture2D>("message");
            // The panel is 100 wider and 75 taller than the texture and is centred; e.g. a 300×150
            // texture gives a 400×225 box at (120, 127).
            Rectangle position = new Rectangle((640 - (backgroundTexture.Width + 100)) / 2,(480 - (backgroundTexture.Height+75))/2,backgroundTexture.Width+100,backgroundTexture.Height+75);
            ClickableObject background = new ClickableObject(backgroundTexture, position, delegate (MouseState state,ClickableObject o) { });
            drawables.Add(background);

            SpriteFont font = parent.Content.Load<SpriteFont>("font2");
            Vector2 middle = font.MeasureString(title);
            Text name = new Text(font,title,new Vector2(position.X+(position.Width-middle.X)/2,position.Y+5));
            drawables.Add(name);

            SpriteFont descFont = parent.Content.Load<SpriteFont>("font3");
            TextArea textArea = new TextArea(descFont, text, new Rectangle(position.X+10,position.Y+45,300,90),parent);
            drawables.Add(textArea);
            Texture2D exitTex = screen.Background.Picture;
            Rectangle exitRec = new Rectangle(0,0,640,480);
            // The exit object goes into clickables only, not drawables.
            ClickableObject exit = new ClickableObject(exitTex, exitRec, delegate (MouseState state, ClickableObject o) { parent.removeMessageScreen(this); });
            clickables.Add(textArea);
            clickables.Add(background);
            clickables.Add(exit);
            

        }

    }
}
