using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    /// <summary>
    /// A player's castle on the map; a hero that steps onto its tile enters the castle screen.
    /// </summary>
    public class Castle : SpecialObjectsMap
    {
        public Player owner;

        public Castle(Texture2D t, Map map, int[] position, Player owner)
            : base(t, map, position, delegate(GameScreen mapParent, SpecialObjectsMap o)
            {
                mapParent.parent.setMessageScreen(new CastleScreen((Castle)o, mapParent.parent, "CastleBackground"));
            })
        {
            this.owner = owner;
        }
    }
}
