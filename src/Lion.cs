namespace Garveto
{
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The lion.
    /// </summary>
    public class Lion : Monster
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Lion"/> class.
        /// </summary>
        /// <param name="tex">
        /// The texture.
        /// </param>
        public Lion(Texture2D tex)
            : base(tex, 200, 4, 5, 20, false, 0)
        {
        }
    }
}
