namespace Garveto
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The monster label.
    /// </summary>
    public class MonsterLabel : Text
    {
        /// <summary>
        /// The monster.
        /// </summary>
        private Monster monster;

        /// <summary>
        /// Initializes a new instance of the <see cref="MonsterLabel"/> class.
        /// </summary>
        /// <param name="monster">
        /// The monster.
        /// </param>
        /// <param name="f">
        /// The font.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="r">
        /// The r.
        /// </param>
        public MonsterLabel(Monster monster, SpriteFont f, string text, Vector2 r)
            : base(f, text, r)
        {
            this.monster = monster;
            // Sets the label from the monster's current quantity, so the text passed to the base
            // constructor is overwritten right away.
            this.Refresh();
        }

        /// <summary>
        /// Method for refreshing monster label.
        /// </summary>
        public void Refresh()
        {
            // Reads Quantity each time, so later purchases show up after Refresh.
            this.label = "" + this.monster.Quantity;
        }
    }
}
