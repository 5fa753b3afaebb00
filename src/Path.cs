/*
 * Draws a hero's planned route as 40-pixel tile arrows and tells the hero whether it can take the
 * next step. WalkingPath and DrawingPath hold [x, y] cells, while map.map is read as [y, x]. Each
 * arrow points toward the following cell, and the last cell shows the x mark. Steps beyond the
 * hero's moves for the day turn red.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    public class Path : MapObject, IDrawable
    {
        private Texture2D arrRight, arrDown,arrUp,Ex;
        public List<int[]> WalkingPath, DrawingPath;
        public bool movesToObject;
        private Hero hero;
        public Path(Texture2D t, Rectangle r, Map map,Game1 game,Hero hero) : base(t, r, map) {
            movesToObject = false;
            this.hero = hero;
            Ex = game.Content.Load<Texture2D>("x");
            arrRight = game.Content.Load<Texture2D>("arr");
            arrDown = game.Content.Load<Texture2D>("arr-down");
            arrUp = game.Content.Load<Texture2D>("arr-up");
            WalkingPath = new List<int[]>();
            DrawingPath = new List<int[]>();
        }

        internal void CheckMovement()
        {
            if (WalkingPath.Count != 0)
            {
                // Passes map.map's value for the first remaining cell; with no steps left the hero
                // stops moving.
                hero.AbleToMove(map.map[WalkingPath[0][1], WalkingPath[0][0]]);
            }else
            {
                hero.heroIsMoving = false;
            }
        }
        public override void draw(SpriteBatch spriteBatch)
        {
            Color color = Color.White;
            int movesLeft = hero.leftForTheDay;
            Texture2D usedTexture = arrRight;
            SpriteEffects effect = SpriteEffects.None;
            if (DrawingPath.Count != 0)
            {
                for (int i = 0; i < DrawingPath.Count; i++)
                {

                    Rectangle sourceRectangle = new Rectangle(0, 0, usedTexture.Width, usedTexture.Height);

                    // Each step costs its cell value plus one. color is never reset, so once the
                    // budget goes negative every later arrow is red; e.g. 5 moves over values 0, 1
                    // and 2 leave 4, then 2, then −1, so the third arrow is red.
                    movesLeft -= map.map[DrawingPath[i][1], DrawingPath[i][0]] + 1;
                    if (movesLeft < 0)
                    {
                        color = Color.Red;
                    }
                    Rectangle destinationRectangle = new Rectangle(DrawingPath[i][0] * 40, DrawingPath[i][1] * 40, 40, 40);
                    // If the next cell is to the left, the right arrow is flipped; if it is below
                    // or above, those textures are used; otherwise the right arrow stays.
                    if (i != DrawingPath.Count - 1 && DrawingPath[i][0] > DrawingPath[i + 1][0])
                    {
                        effect = SpriteEffects.FlipHorizontally;
                    }
                    else if (i != DrawingPath.Count - 1 && DrawingPath[i][1] < DrawingPath[i + 1][1])
                    {
                        usedTexture = arrDown;
                    }
                    else if (i != DrawingPath.Count - 1 && DrawingPath[i][1] > DrawingPath[i + 1][1])
                    {
                        usedTexture = arrUp;
                    }
                    float rotation = 0f;
                    if (i == DrawingPath.Count - 1)
                    {
                        usedTexture = Ex;
                        effect = SpriteEffects.None;
                    }
                    // getPosition turns map coordinates into screen ones and trims the source. A
                    // false result means the cell is off-screen, so the step is skipped after
                    // texture and effect are reset.
                    if (!map.getPosition(ref destinationRectangle, ref sourceRectangle))
                    {
                        effect = SpriteEffects.None;
                        usedTexture = arrRight;
                        continue;
                    }
                    spriteBatch.Draw(usedTexture, destinationRectangle, sourceRectangle, color, rotation, Vector2.Zero, effect, 0f);
                    effect = SpriteEffects.None;
                    usedTexture = arrRight;
                }
            }
        }
    }
}
