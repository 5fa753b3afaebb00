namespace Garveto
{
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// The special objects map.
    /// </summary>
    public class SpecialObjectsMap : MapObject, IDrawable, IMoveable
    {
        /// <summary>
        /// The place.
        /// </summary>
        private int[] place;

        /// <summary>
        /// The function.
        /// </summary>
        private MoveOnAction func;

        /// <summary>
        /// Gets Coordinates.
        /// </summary>
        public int[] Coordinates
        {
            get
            {
                return this.place;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialObjectsMap"/> class.
        /// </summary>
        /// <param name="t">
        /// The t.
        /// </param>
        /// <param name="map">
        /// The map.
        /// </param>
        /// <param name="coordinates">
        /// The coordinates.
        /// </param>
        /// <param name="func">
        /// The func.
        /// </param>
        public SpecialObjectsMap(Texture2D t, Map map, int[] coordinates, MoveOnAction func)
            : base(t, new Rectangle(coordinates[1] * 40, coordinates[0] * 40, 40, 40), map)
        {
            this.func = func;
            this.place = coordinates;
        }

        /// <summary>
        /// The is moved on.
        /// </summary>
        /// <param name="hero">
        /// The hero.
        /// </param>
        /// <param name="coor">
        /// The coords.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool isMovedOn(Hero hero, int[] coor)
        {
            // coor is in {column, row} order, the reverse of place, matching the {y, x} pairs that
            // DeterminePath returns.
            return this.place[1] == coor[0] && this.place[0] == coor[1];
        }

        /// <summary>
        /// Activation method.
        /// </summary>
        /// <param name="mapParent">
        /// The object that places it on map.
        /// </param>
        public void Act(GameScreen mapParent)
        {
            // The object's behaviour comes entirely from the delegate passed at construction.
            this.func(mapParent, this);
        }
    }
}
