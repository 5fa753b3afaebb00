/*
 * Draws the whole map picture scaled into a small rectangle, with a marker at the current view's
 * top-left corner. Clicking it recentres the map's view on the matching map point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public class MiniMap : IClickable, IDrawable
    {
        private Map map;
        private Rectangle position;
        private double miniMapRatio;
        private double markerRatio;
        private Texture2D marker;
        private Rectangle rectMarker;

        public MiniMap(Map m, Rectangle r)
        {
            map = m;
            position = r;
            // Map pixels per mini-map pixel, used for both axes; e.g. a 1600-wide picture in a
            // 160-wide box gives 10.
            miniMapRatio = (double)m.Picture.Width / r.Width;
            markerRatio = m.Picture.Width / 640.0;
            marker = m.parent.parent.Content.Load<Texture2D>("Marker");
            rectMarker = new Rectangle(r.X, r.Y, (int)(marker.Width / markerRatio), (int)(marker.Height / markerRatio));


        }
        public bool isClicked(MouseState state)
        {
            return position.X <= state.X && position.X + position.Width >= state.X && position.Y <= state.Y && position.Y + position.Height >= state.Y;
        }

        public void Click(MouseState state)
        {
            // Centres the view on the click: 80 px into the box at ratio 10, with a 640-wide view,
            // gives TopX 800 − 320 = 480.
            map.TopX = (int)((state.X - this.position.X) * miniMapRatio - map.Rect.Width / 2);
            map.TopY = (int)((state.Y - this.position.Y) * miniMapRatio - map.Rect.Height / 2);

        }

        public void draw(SpriteBatch spriteBatch)
        {
          
            spriteBatch.Draw(map.Picture, position, Color.White);
            rectMarker.X = (int)(position.X + map.TopX / miniMapRatio);
            rectMarker.Y = (int)(position.Y + map.TopY / miniMapRatio);
            spriteBatch.Draw(marker, rectMarker, Color.White);
        }
    }
}
