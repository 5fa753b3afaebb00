/*
 * Holds one side's game state: its heroes and the selected one, gold, day counter, castles and a
 * fog-of-war grid sized from the game screen's map. The constructor needs parent.GameScreen and
 * its Bground to exist, since it places a castle and two heroes on them. Uncover clears fog around
 * a cell, and draw paints the remaining fog and then the heroes. Losing the last castle calls
 * parent.EndGame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Garveto
{
    public class Player : IDrawable
    {
        private Game1 parent;
        public Hero currentHero;
        private List<Hero> heroes;
        public int gold;
        private int heroInd;
        /// <summary>
        /// The fog grid is indexed [row, column], the same way drawMap and Uncover read it; true
        /// means the cell is still hidden.
        /// </summary>
        private bool[,] covered;
        public Time time;
        private int rows;
        private int cols;
        private Texture2D coveredTex;
        private List<Castle> castles;

        public Player(Game1 game)
        {
            this.parent = game;
            castles = new List<Castle>();
            int[] cstl_pos = { 0, 1 };
            // The starting castle is added to the map's drawables and objects and to this player's
            // list, which RemoveCastle later shrinks.
            Castle cstl = new Castle(parent.Content.Load<Texture2D>("castle"), parent.GameScreen.Bground, cstl_pos,this);
            parent.GameScreen.Bground.AddToDrawablesAndObjectsOnMap(cstl);
            castles.Add(cstl);
            coveredTex = game.Content.Load<Texture2D>("covered");
            rows = game.GameScreen.Bground.Rows;
            cols = game.GameScreen.Bground.Cols;
            // The grid is sized from the map, so checkIfCovered and Uncover need coordinates below
            // rows and cols.
            covered = new bool[rows,cols];
            // Every cell starts hidden.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    covered[i, j] = true;
                }
            }
            gold = 10000;
            time = new Time();
            // Heroes are created at (0, 0) and (3, 0) and placed on the map; the first becomes
            // current, matching heroInd 0.
            Hero hero1 = new Hero(parent.Content.Load<Texture2D>("arab"),this.parent,0,0,this);
            parent.GameScreen.addHeroToMap(hero1);
            Hero hero2 = new Hero(parent.Content.Load<Texture2D>("warrior"), this.parent, 3, 0,this);
            parent.GameScreen.addHeroToMap(hero2);
            currentHero = hero1;
            heroes = new List<Hero>();
            heroInd = 0;
            // The order of heroes sets ChangeHero's cycle: hero1, then hero2.
            heroes.Add(currentHero);
            heroes.Add(hero2);
        }

        /// <summary>
        /// Returns true while the cell is still covered, and indexes [x,y] without a bounds check.
        /// </summary>
        public bool checkIfCovered(int x, int y)
        {
            return covered[x,y];
        }

        /// <summary>
        /// Clears fog with a breadth-first walk over all eight neighbours, each one level lower in
        /// depth. A cell at depth −1 is cleared but not expanded, so every cell within depth + 1
        /// steps is cleared, with diagonals counting as one step; depth 0 clears the cell and its
        /// eight neighbours. X is checked against rows and Y against cols.
        /// </summary>
        public void Uncover(int x,int y,int depth)
        {
            List<BlockElement> blocksToCheck = new List<BlockElement>();
            List<BlockElement> blocksChecked = new List<BlockElement>();
            blocksToCheck.Add(new BlockElement(x, y,depth));
            while (blocksToCheck.Count != 0)
            {
                // Taking from the front keeps the walk breadth-first, so each cell is first
                // reached along its shortest route and with its highest remaining depth.
                BlockElement block = blocksToCheck[0];
                blocksToCheck.Remove(block);
                blocksChecked.Add(block);
                covered[block.X, block.Y] = false;
                if (block.depth != -1)
                {
                    BlockElement blockLeft = new BlockElement(block.X - 1, block.Y, block.depth - 1);
                    // Contains uses BlockElement.Equals, which ignores depth, so a cell already
                    // queued or visited is not added again whatever its depth.
                    if (block.X > 0 && !blocksChecked.Contains(blockLeft) && !blocksToCheck.Contains(blockLeft))
                    {
                        blocksToCheck.Add(blockLeft);
                    }
                    BlockElement blockDiagonalLD = new BlockElement(block.X - 1, block.Y - 1, block.depth - 1);
                    if (block.X > 0 && block.Y > 0 && !blocksChecked.Contains(blockDiagonalLD) && !blocksToCheck.Contains(blockDiagonalLD))
                    {
                        blocksToCheck.Add(blockDiagonalLD);
                    }
                    BlockElement blockRight = new BlockElement(block.X + 1, block.Y, block.depth - 1);
                    if (block.X < rows - 1 && !blocksChecked.Contains(blockRight) && !blocksToCheck.Contains(blockRight))
                    {
                        blocksToCheck.Add(blockRight);
                    }
                    BlockElement blockDiagonalRD = new BlockElement(block.X + 1, block.Y + 1, block.depth - 1);
                    // Diagonal neighbours need both coordinates in range; e.g. at X = rows − 1 no
                    // neighbour with X + 1 is queued.
                    if (block.X < rows - 1 && block.Y < cols - 1 && !blocksChecked.Contains(blockDiagonalRD) && !blocksToCheck.Contains(blockDiagonalRD))
                    {
                        blocksToCheck.Add(blockDiagonalRD);
                    }
                    BlockElement blockUp = new BlockElement(block.X, block.Y - 1, block.depth - 1);
                    if (block.Y > 0 && !blocksChecked.Contains(blockUp) && !blocksToCheck.Contains(blockUp))
                    {
                        blocksToCheck.Add(blockUp);
                    }
                    BlockElement blockDiagonalRU = new BlockElement(block.X + 1, block.Y - 1, block.depth - 1);
                    if (block.Y > 0 && block.X < rows - 1 && !blocksChecked.Contains(blockDiagonalRU) && !blocksToCheck.Contains(blockDiagonalRU))
                    {
                        blocksToCheck.Add(blockDiagonalRU);
                    }
                    BlockElement blockDown = new BlockElement(block.X, block.Y + 1, block.depth - 1);
                    if (block.Y < cols - 1 && !blocksChecked.Contains(blockDown) && !blocksToCheck.Contains(blockDown))
                    {
                        blocksToCheck.Add(blockDown);
                    }
                    BlockElement blockDiagonalLU = new BlockElement(block.X - 1, block.Y + 1, block.depth - 1);
                    if (block.Y < cols - 1 && block.X > 0 && !blocksChecked.Contains(blockDiagonalLU) && !blocksToCheck.Contains(blockDiagonalLU))
                    {
                        blocksToCheck.Add(blockDiagonalLU);
                    }
                }
            }
        }

        /// <summary>
        /// Advances time through time.NewDay, passing this player, then resets every hero's daily
        /// moves.
        /// </summary>
        public void NewDay()
        {
            time.NewDay(this);
            foreach (Hero hero in heroes)
            {
                hero.refreshMoves();
            }
        }

        /// <summary>
        /// A castle not in the list only prints a message, but the end check still runs either way.
        /// </summary>
        public void RemoveCastle(Castle castle)
        {
            if (castles.Contains(castle))
            {
                castles.Remove(castle);
            }else
            {
                Console.Out.WriteLine("Error");
            }
            CheckCastles();
        }

        private void CheckCastles()
        {
            if (castles.Count == 0)
            {
                parent.EndGame();
            }
        }

        /// <summary>
        /// The fog is drawn first, under the heroes. The current hero is drawn last so it sits on top
        /// of the others, then its planned path is drawn over it.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            drawMap(spriteBatch);
            foreach (Hero hero in heroes)
            {
                if (hero != currentHero)
                    hero.draw(spriteBatch);
            }
            currentHero.draw(spriteBatch);  
            currentHero.path.draw(spriteBatch);
        }

        private void drawMap(SpriteBatch spriteBatch)
        {
            // Only hidden cells are drawn. Cell (i, j) lands at x = j·40, y = i·40 in map space,
            // and getPosition maps it to the screen and trims the 40×40 source, returning false
            // when it falls outside.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (covered[i, j])
                    {
                        Rectangle destinationRectangle = new Rectangle(j * 40, i * 40, 40, 40);
                        Rectangle sourceRectangle = new Rectangle(0, 0, 40, 40);
                        if (!parent.GameScreen.Bground.getPosition(ref destinationRectangle, ref sourceRectangle))
                        {
                            continue;
                        }
                        spriteBatch.Draw(coveredTex, destinationRectangle, sourceRectangle, Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Steps to the next hero, wrapping to 0 past the end, then lets GameScreen react to the
        /// new currentHero.
        /// </summary>
        internal void ChangeHero()
        {
            
            Console.Out.WriteLine("herehere");
            heroInd++;
            if (heroInd >= heroes.Count)
            {
                heroInd = 0;
            }
            currentHero = heroes[heroInd];
            parent.GameScreen.changeHero();
            
        }

        /// <summary>
        /// After removing a hero, ChangeHero moves to the next one, if one is left. The index is not
        /// moved back first, so the hero that slid into the removed hero's place can be skipped.
        /// </summary>
        public void RemoveHero(Hero h)
        {
            if (heroes.Contains(h))
            {
                heroes.Remove(h);
                parent.GameScreen.RemoveHeroFromMap(h);
                if (heroes.Count > 0) ChangeHero();
            }
        }

        /// <summary>
        /// A fog cell in Uncover's walk, with the depth it was reached at; equality and hashing use
        /// only X and Y.
        /// </summary>
        private class BlockElement
        {
            public int X;
            public int Y;
            public int depth;
            /// <summary>
            /// Builds a new two-element array on each read.
            /// </summary>
            public int[] Value
            {
                get { return new int[] { X, Y }; }
            }

            public BlockElement(int x,int y,int depth)
            {
                this.X = x;
                this.Y = y;
                this.depth = depth;
            }

            public override bool Equals(object obj)
            {
                BlockElement other = (BlockElement)obj;
                // If both are null, or both are same instance, return true.
                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                // If one is null, but not both, return false.
                if ((this == null) || (other == null))
                {
                    return false;
                }

                // Return true if the fields match:
                bool flag = true;

                // Both Value arrays always have two elements, so this amounts to comparing X and
                // Y.
                if (Value.Length != other.Value.Length)
                {
                    return false;
                }
                for (int i = 0; i < Value.Length; i++)
                {
                    if (Value[i] != other.Value[i])
                    {
                        flag = false;
                        break;
                    }
                }

                return flag;
            }
            public override int GetHashCode()
            {
                if (this == null)
                {
                    return 0;
                }
                // Hashes only X and Y, matching Equals, so depth does not affect lookups.
                return X.GetHashCode() ^ Y.GetHashCode();
            }

        }
    }
}
