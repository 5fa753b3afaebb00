namespace Garveto
{
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The warrior.
    /// </summary>
    public class Warrior : Monster
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Warrior"/> class.
        /// </summary>
        /// <param name="tex">
        /// The tex.
        /// </param>
        public Warrior(Texture2D tex)
            : base(tex, 100, 2, 3, 10, false, 0)
        {
        }

    }
}
