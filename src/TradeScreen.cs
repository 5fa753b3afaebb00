/*
 * Shows two heroes' armies side by side and lets the player move units between them with one, half
 * and all arrows beside each stack. DrawHeros builds the pictures, quantity labels and buttons for
 * each hero into separate draw and click lists. It is rebuilt whenever a stack appears or
 * disappears; otherwise only the labels are refreshed. The screen registers itself as the game's
 * message screen, and its back button removes it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Garveto
{
    public class TradeScreen : ScreenOrigin
    {

        /// <summary>
        /// The first hero's first stack sits at (236, 43). Stacks go 77 down each, and the second
        /// hero's column is 101 to the right.
        /// </summary>
        private const int FirstHeroBlockX = 236;
        private const int FirstHeroBlockY = 43;
        private const int offsetHeight = 77;
        private const int offsetWidth = 101;
        /// <summary>
        /// Arrow columns are relative to FirstHeroBlockX: 236 − 39 = 197 for the first hero and 236
        /// + 174 = 410 for the second.
        /// </summary>
        private const int offsetForArrowsFirst = -39;
        private const int offsetForArrowsSecond = 174;
        Texture2D singleRight, singleLeft, doubleRight, doubleLeft, allRight, allLeft;
        private Hero hero1;
        private Hero hero2;
        private List<MonsterLabel> labels;
        private List<IDrawable> hero1Draw;
        private List<IDrawable> hero2Draw;
        private List<IClickable> hero1Click;
        public List<IClickable> hero2Click;
        public TradeScreen(Game1 game, Hero hero1, Hero hero2) : base(game)
        {
            this.hero1 = hero1;
            this.hero2 = hero2;
            commingFrom = game.GameScreen;
            singleRight = game.Content.Load<Texture2D>("singleRight");
            singleLeft = game.Content.Load<Texture2D>("singleLeft");
            doubleRight = game.Content.Load<Texture2D>("doubleRight");
            doubleLeft = game.Content.Load<Texture2D>("doubleLeft");
            allRight = game.Content.Load<Texture2D>("allRight");
            allLeft = game.Content.Load<Texture2D>("allLeft");
            drawables.Add(new Background(game.Content.Load<Texture2D>("TradeBackground"), new Rectangle(0, 0, 640, 480)));
            Texture2D backTexture = game.Content.Load<Texture2D>("Back_button");
            // The back button is shrunk by 1.2 and right-aligned 10 px from the edge at y 420; a
            // 120-wide texture gives 100 wide at x 530.
            addToLists(new ClickableObject(backTexture,
                new Rectangle(640 - ((int)(backTexture.Width / 1.2) + 10), 420, (int)(backTexture.Width / 1.2), (int)(backTexture.Height / 1.2)),
                delegate (MouseState state, ClickableObject o) { parent.removeMessageScreen(this); }));
            // DrawHeros must run before draw or click, since it creates the per-hero lists they
            // read.
            DrawHeros();
            game.setMessageScreen(this);
        }

        /// <summary>
        /// Draws the shared drawables first, then each hero's pictures, labels and arrows.
        /// </summary>
        public override void draw(Game1 game, SpriteBatch spriteBatch)
        {
            foreach(IDrawable drawable in drawables)
            {
                drawable.draw(spriteBatch);
            }
            foreach (IDrawable drawable in hero1Draw)
            {
                drawable.draw(spriteBatch);
            }
            foreach (IDrawable drawable in hero2Draw)
            {
                drawable.draw(spriteBatch);
            }
        }

        /// <summary>
        /// Checks the first hero's buttons, then the second's, then the screen's own clickables
        /// such as the back button, stopping once a check returns true.
        /// </summary>
        public override void click(Game1 game, MouseState state)
        {
            if (CheckForClickableObject(game, state, hero1Click))
            {

            }else if(CheckForClickableObject(game, state, hero2Click))
            {
                return;
            }
            else
            {
                CheckForClickableObject(game, state, clickables);
            }
        }

        /// <summary>
        /// Starts all per-hero lists and labels afresh, so buttons for stacks that no longer exist
        /// are dropped.
        /// </summary>
        private void DrawHeros()
        {
            hero1Draw = new List<IDrawable>();
            hero2Draw = new List<IDrawable>();
            hero1Click = new List<IClickable>();
            hero2Click = new List<IClickable>();
            labels = new List<MonsterLabel>();
            drawHeroMonsters(hero1, 0, offsetHeight, offsetForArrowsFirst, false, hero1Draw);
            drawHeroMonsters(hero2, offsetWidth, offsetHeight, offsetForArrowsSecond, true, hero2Draw);
            
        }
        private void drawHeroMonsters(Hero hero, int offsetX, int offsetY, int offsetArrows, bool inversed, List<IDrawable> list)
        {
            SpriteFont font = parent.Content.Load<SpriteFont>("font");
            for (int i = 0; i < hero.units.Count; i++)
            {
                Monster monster = hero.units[i];
                Texture2D heroMonsterTexture = monster.Texture;
                // Stack i sits offsetY·i below the first; e.g. the second hero's third stack (i =
                // 2) is at (337, 197).
                Rectangle monsterRectangle = new Rectangle(FirstHeroBlockX + offsetX, FirstHeroBlockY + offsetY * i, heroMonsterTexture.Width, heroMonsterTexture.Height);
                Background monstPictureBg = new Background(heroMonsterTexture, monsterRectangle);
                // The label sits near the picture's bottom edge, raised by the measured width of
                // "1" plus 5.
                MonsterLabel monsterQuantityLabel = new MonsterLabel(monster, font, "" + monster.Quantity, new Vector2(monsterRectangle.X, monsterRectangle.Y + (monsterRectangle.Height - (font.MeasureString("1").X + 5))));
                labels.Add(monsterQuantityLabel);
                list.Add(monstPictureBg);
                list.Add(monsterQuantityLabel);
                

                Texture2D moveOne;
                if (inversed)
                    moveOne = singleLeft;
                else
                    moveOne = singleRight;
                // The three arrows stack downward from the stack's top, each placed below the
                // previous texture's height.
                Rectangle moveOneRectangle = new Rectangle(FirstHeroBlockX + offsetArrows, FirstHeroBlockY + offsetY * i, moveOne.Width, moveOne.Height);
                ClickableObject moveOneButton = new ClickableObject(moveOne, moveOneRectangle, delegate (MouseState state, ClickableObject o)
                {
                    // Each closure captures this iteration's monster, so each button acts on its
                    // own stack.
                    exchange(hero, monster, 1);
                });
                addToHeroLists(hero,moveOneButton);

                Texture2D moveHalf;
                if (inversed)
                    moveHalf = doubleLeft;
                else
                    moveHalf = doubleRight;
                moveOneRectangle = new Rectangle(moveOneRectangle.X, moveOneRectangle.Y + moveOneRectangle.Height, moveHalf.Width, moveHalf.Height);
                ClickableObject moveHalfButton = new ClickableObject(moveHalf, moveOneRectangle, delegate (MouseState state, ClickableObject o){
                    // Half is computed at click time with integer division: 7 units moves 3, and 1
                    // unit moves 0.
                    exchange(hero, monster, monster.Quantity/2);
                });
                addToHeroLists(hero, moveHalfButton);


                Texture2D moveAll;
                if (inversed)
                    moveAll = allLeft;
                else
                    moveAll = allRight;
                moveOneRectangle = new Rectangle(moveOneRectangle.X, moveOneRectangle.Y + moveOneRectangle.Height, moveAll.Width, moveAll.Height);
                ClickableObject moveAllButton = new ClickableObject(moveAll, moveOneRectangle, delegate (MouseState state, ClickableObject o) {
                    exchange(hero, monster, monster.Quantity);
                });
                addToHeroLists(hero, moveAllButton);
            }
        }

        /// <summary>
        /// Moves count units of monster from hero to the other hero. otherHeroCount is taken before
        /// the move, so a new stack on the receiver can be noticed.
        /// </summary>
        private void exchange(Hero hero,Monster monster,int count)
        {
            int otherHeroCount = otherHero(hero).units.Count;
            // If removeCount succeeds but addMonster fails, the removed units are put back below.
            bool removed = monster.removeCount(count);
            if (removed && otherHero(hero).addMonster(monster, count))
            {
                // A change in stack count on either side needs a full rebuild: hero.CheckMonsters
                // returning true, or the receiver's unit count changing. Otherwise only quantities
                // changed, so the labels are refreshed.
                if (hero.CheckMonsters() || otherHeroCount != otherHero(hero).units.Count)
                {
                    DrawHeros();
                    return;
                }
                else
                {
                    RefreshLabels();
                    return;
                }                
            }
            if (removed) monster.Quantity += count;
        }
        /// <summary>
        /// Any hero other than hero1 maps to hero1.
        /// </summary>
        private Hero otherHero(Hero h)
        {
            if (h == hero1)
            {
                return hero2;
            }else
            {
                return hero1;
            }
        }
        private void RefreshLabels()
        {
            foreach(MonsterLabel label in labels)
            {
                label.Refresh();
            }
        }

        /// <summary>
        /// Routes a button into the draw and click lists of the matching hero, keyed by reference
        /// to hero1.
        /// </summary>
        protected void addToHeroLists(Hero hero, ClickableObject b)
        {
            if (hero == hero1)
            {
                hero1Draw.Add(b);
                hero1Click.Add(b);
            }else
            {
                hero2Draw.Add(b);
                hero2Click.Add(b);
            }
        }
        /// <summary>
        /// Removes the button only from lists that hold it; a missing button is left alone.
        /// </summary>
        protected void removeFromHeroLists(Hero hero, ClickableObject b)
        {
            if (hero == hero1)
            {
                if(hero1Draw.Contains(b))
                    hero1Draw.Remove(b);
                if(hero1Click.Contains(b))
                    hero1Click.Remove(b);
            }
            else
            {
                if(hero2Draw.Contains(b))
                    hero2Draw.Remove(b);
                if(hero2Click.Contains(b))
                    hero2Click.Remove(b);
            }
        }
    }
}
