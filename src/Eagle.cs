namespace Garveto
{
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The eagle.
    /// </summary>
    public class Eagle : Monster
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Eagle"/> class.
        /// </summary>
        /// <param name="tex">
        /// The texture.
        /// </param>
        public Eagle(Texture2D tex)
            : base(tex, 80, 1, 2, 7, false, 0)
        {
        }

    }
}
