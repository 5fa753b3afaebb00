using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    /// <summary>
    /// The tile map under a scrolling view: the picture, its grid from the csv file, the objects
    /// and heroes standing on it, and the hero that map clicks move.
    /// </summary>
    public class Map : Background, IClickable
    {
        private const int ScrollSpeed = 10;
        public GameScreen parent;
        public int[,] map;
        private MapCalculator calculator;
        private Hero hero;
        private List<Hero> heroesOnMap;
        private List<IDrawable> drawables;
        public List<IMoveable> objectsOnMap;
        private int topX;
        private int topY;

        public Map(Texture2D picture, Rectangle view, string csvPath, GameScreen parent) : base(picture, view)
        {
            this.parent = parent;
            calculator = new MapCalculator(picture, csvPath);
            map = calculator.map;
            heroesOnMap = new List<Hero>();
            drawables = new List<IDrawable>();
            objectsOnMap = new List<IMoveable>();
        }

        public int Rows { get { return calculator.rows; } }
        public int Cols { get { return calculator.cols; } }

        /// <summary>
        /// The view's origin in map pixels, kept so that the view stays inside the picture.
        /// </summary>
        public int TopX
        {
            get { return topX; }
            set { topX = MathHelper.Clamp(value, 0, picture.Width - rect.Width); }
        }
        public int TopY
        {
            get { return topY; }
            set { topY = MathHelper.Clamp(value, 0, picture.Height - rect.Height); }
        }

        public void addForbidden(int type)
        {
            calculator.forbidden.Add(type);
        }

        /// <summary>
        /// Turns dest from map pixels into its place in the view, cutting dest and source alike
        /// where it crosses the view's edge; false when it lies wholly outside the view.
        /// </summary>
        public bool getPosition(ref Rectangle dest, ref Rectangle source)
        {
            dest.X += rect.X - topX;
            dest.Y += rect.Y - topY;
            if (!dest.Intersects(rect))
            {
                return false;
            }
            Rectangle cut = Rectangle.Intersect(dest, rect);
            source = new Rectangle(
                source.X + (cut.X - dest.X) * source.Width / dest.Width,
                source.Y + (cut.Y - dest.Y) * source.Height / dest.Height,
                cut.Width * source.Width / dest.Width,
                cut.Height * source.Height / dest.Height);
            dest = cut;
            return true;
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(picture, rect, new Rectangle(topX, topY, rect.Width, rect.Height), Color.White);
            foreach (IDrawable d in drawables)
            {
                d.draw(spriteBatch);
            }
        }

        public void Move(Game1 game, KeyboardState keyboard)
        {
            if (keyboard.IsKeyDown(Keys.Left)) TopX -= ScrollSpeed;
            if (keyboard.IsKeyDown(Keys.Right)) TopX += ScrollSpeed;
            if (keyboard.IsKeyDown(Keys.Up)) TopY -= ScrollSpeed;
            if (keyboard.IsKeyDown(Keys.Down)) TopY += ScrollSpeed;
        }

        public void setHero(Game1 game, Hero h)
        {
            hero = h;
        }

        public void addHeroOnMap(Hero h)
        {
            heroesOnMap.Add(h);
        }

        public void removeHeroFromMap(Hero h)
        {
            heroesOnMap.Remove(h);
        }

        public void AddToDrawablesAndObjectsOnMap(SpecialObjectsMap o)
        {
            drawables.Add(o);
            objectsOnMap.Add(o);
        }

        /// <summary>
        /// The hero standing on the {column, row} point, or null.
        /// </summary>
        public Hero getHeroAt(int[] point)
        {
            return heroesOnMap.Find(h => h.X == point[0] && h.Y == point[1]);
        }

        public bool isClicked(MouseState state)
        {
            return rect.Contains(state.X, state.Y);
        }

        /// <summary>
        /// The first click on a tile plans the hero's path there; a second click on the path's end
        /// sets the hero walking. A click on another hero of the same player plans the walk to it,
        /// with that hero left out of the obstacles.
        /// </summary>
        public void Click(MouseState state)
        {
            if (hero.heroIsMoving)
            {
                return;
            }
            int[] point = { (state.X - rect.X + topX) / 40, (state.Y - rect.Y + topY) / 40 };
            List<int[]> drawingPath = hero.path.DrawingPath;
            if (drawingPath.Count != 0 && new Comparator().Equals(drawingPath[drawingPath.Count - 1], point))
            {
                hero.path.WalkingPath = new List<int[]>(drawingPath);
                hero.heroIsMoving = true;
                return;
            }
            Hero target = getHeroAt(point);
            if (target != null && target.owner != hero.owner)
            {
                target = null;
            }
            List<int[]> obstacles = new List<int[]>();
            foreach (Hero h in heroesOnMap)
            {
                if (h != hero && h != target)
                {
                    obstacles.Add(new[] { h.Y, h.X });
                }
            }
            List<int[]> path = calculator.DeterminePath(hero.Y, hero.X, point[1], point[0], obstacles, hero.owner);
            if (path == null)
            {
                hero.path.DrawingPath = new List<int[]>();
                new MessageScreen(parent, "No path", "This tile is hidden or out of reach.");
                return;
            }
            hero.path.DrawingPath = path;
            hero.path.movesToObject = target != null;
        }
    }
}
