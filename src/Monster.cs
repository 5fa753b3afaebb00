using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    /// <summary>
    /// A stack of units of one kind: the kind's icon and numbers, and how many units it holds.
    /// </summary>
    public class Monster
    {
        public Texture2D Texture { get; private set; }
        public int Price { get; private set; }
        public int Attack { get; private set; }
        public int Defence { get; private set; }
        public int Health { get; private set; }
        public int Quantity { get; set; }

        public Monster(Texture2D texture, int price, int attack, int defence, int health, bool shooter, int quantity)
        {
            Texture = texture;
            Price = price;
            Attack = attack;
            Defence = defence;
            Health = health;
            Quantity = quantity;
        }

        /// <summary>
        /// Takes n units from the stack; false, with nothing taken, when n is not between 1 and
        /// Quantity.
        /// </summary>
        public bool removeCount(int n)
        {
            if (n < 1 || n > Quantity)
            {
                return false;
            }
            Quantity -= n;
            return true;
        }
    }
}
