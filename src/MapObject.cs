namespace Garveto
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The map object.
    /// </summary>
    public class MapObject : Background
    {
        /// <summary>
        /// The map.
        /// </summary>
        protected Map map;

        /// <summary>
        /// Initializes a new instance of the <see cref="MapObject"/> class.
        /// </summary>
        /// <param name="picture">
        /// The picture.
        /// </param>
        /// <param name="rect">
        /// The rectangle.
        /// </param>
        /// <param name="map">
        /// The map.
        /// </param>
        public MapObject(Texture2D picture, Rectangle rect, Map map)
            : base(picture, rect)
        {
            this.map = map;
        }

        /// <summary>
        /// Draw method.
        /// </summary>
        /// <param name="spriteBatch">
        /// The sprite batch.
        /// </param>
        public override void draw(SpriteBatch spriteBatch)
        {
            // Copies are made because getPosition takes them by ref and may change them into
            // on-screen destination and source rectangles.
            var rect1 = new Rectangle(this.rect.X, this.rect.Y, this.rect.Width, this.rect.Height);
            var rect2 = new Rectangle(0, 0, this.picture.Width, this.picture.Height);

            // Draws only when getPosition returns true, so objects the map reports as out of view
            // are skipped.
            if (this.map.getPosition(ref rect1, ref rect2))
            {
                spriteBatch.Draw(this.picture, rect1, rect2, Color.White);
            }
        }
    }
}
