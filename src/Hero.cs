using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    /// <summary>
    /// A player's hero on its 40-pixel tile: X is the column and Y the row, as in Path's points.
    /// It walks its path step by step, paying for each step from the day's moves.
    /// </summary>
    public class Hero : MapObject
    {
        private const int MovesPerDay = 20;
        private const int SightDepth = 2;
        private Game1 game;
        public Player owner;
        public int X;
        public int Y;
        public Path path;
        public bool heroIsMoving;
        public int leftForTheDay;
        public List<Monster> units;

        public Hero(Texture2D t, Game1 game, int x, int y, Player owner)
            : base(t, new Rectangle(x * 40, y * 40, 40, 40), game.GameScreen.Bground)
        {
            this.game = game;
            this.owner = owner;
            X = x;
            Y = y;
            path = new Path(t, rect, map, game, this);
            units = new List<Monster>();
            refreshMoves();
            owner.Uncover(Y, X, SightDepth);
        }

        public void refreshMoves()
        {
            leftForTheDay = MovesPerDay;
        }

        public void NewDay()
        {
            owner.NewDay();
        }

        /// <summary>
        /// Takes the next step of WalkingPath when the day's moves cover its cost of cellValue + 1;
        /// else the hero stops. A step onto another hero is not taken; when that hero is the path's
        /// goal, the two trade.
        /// </summary>
        public void AbleToMove(int cellValue)
        {
            int cost = cellValue + 1;
            int[] next = path.WalkingPath[0];
            Hero other = map.getHeroAt(next);
            if (leftForTheDay < cost || other != null)
            {
                heroIsMoving = false;
                if (other != null && path.movesToObject)
                {
                    path.WalkingPath.Clear();
                    path.DrawingPath.Clear();
                    path.movesToObject = false;
                    new TradeScreen(game, this, other);
                }
                return;
            }
            X = next[0];
            Y = next[1];
            rect = new Rectangle(X * 40, Y * 40, 40, 40);
            leftForTheDay -= cost;
            path.WalkingPath.RemoveAt(0);
            path.DrawingPath.RemoveAt(0);
            owner.Uncover(Y, X, SightDepth);
            foreach (IMoveable o in map.objectsOnMap)
            {
                if (o.isMovedOn(this, next))
                {
                    o.Act(game.GameScreen);
                }
            }
            game.GameScreen.UpdateText();
        }

        /// <summary>
        /// Adds count units of kind's type to this hero's stack of that type, or to a new stack;
        /// false when count is below 1.
        /// </summary>
        public bool addMonster(Monster kind, int count)
        {
            if (count < 1)
            {
                return false;
            }
            Monster stack = units.Find(m => m.GetType() == kind.GetType());
            if (stack == null)
            {
                stack = (Monster)Activator.CreateInstance(kind.GetType(), kind.Texture);
                units.Add(stack);
            }
            stack.Quantity += count;
            return true;
        }

        /// <summary>
        /// Removes the empty stacks; true when one was removed.
        /// </summary>
        public bool CheckMonsters()
        {
            return units.RemoveAll(m => m.Quantity == 0) > 0;
        }
    }
}
