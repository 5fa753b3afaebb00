namespace Garveto
{
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The dragon.
    /// </summary>
    public class Dragon : Monster
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Dragon"/> class.
        /// </summary>
        /// <param name="tex">
        /// The tex.
        /// </param>
        public Dragon(Texture2D tex)
            : base(tex, 750, 10, 10, 50, false, 0)
        {
        }
    }
}
