namespace Garveto
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// The buy screen.
    /// </summary>
    class BuyScreen : ScreenOrigin
    {
        /// <summary>
        /// Hero's monsters.
        /// </summary>
        private List<IDrawable> heroDrawables;

        /// <summary>
        /// The do nothing.
        /// </summary>
        private static ClickAction doNothing = (state, o) =>
        {
        };

        /// <summary>
        /// How many units are to be bought, between 0 and what the player's gold pays for.
        /// </summary>
        private int count;

        /// <summary>
        /// Initializes a new instance of the <see cref="BuyScreen"/> class, shown over the castle
        /// screen.
        /// </summary>
        /// <param name="screen">
        /// The castle screen.
        /// </param>
        /// <param name="title">
        /// The title.
        /// </param>
        /// <param name="player">
        /// The player.
        /// </param>
        /// <param name="monster">
        /// The kind of unit sold.
        /// </param>
        /// <param name="picture">
        /// The unit's picture.
        /// </param>
        public BuyScreen(CastleScreen screen, string title, Player player, Monster monster, string picture)
            : base(screen.parent)
        {
            this.commingFrom = screen;
            this.drawables = new List<IDrawable>(screen.Drawables);
            this.heroDrawables = screen.heroDraw;

            var panel = new Rectangle(120, 60, 400, 360);
            this.drawables.Add(new ClickableObject(this.parent.Content.Load<Texture2D>("message"), panel, doNothing));
            var titleFont = this.parent.Content.Load<SpriteFont>("font2");
            this.drawables.Add(new Text(titleFont, title, new Vector2(panel.X + (panel.Width - titleFont.MeasureString(title).X) / 2, panel.Y + 10)));
            this.drawables.Add(new ClickableObject(this.parent.Content.Load<Texture2D>(picture), new Rectangle(panel.X + 20, panel.Y + 60, 160, 160), doNothing));

            var font = this.parent.Content.Load<SpriteFont>("font");
            this.drawables.Add(new Text(font, "Price: " + monster.Price + "\nAttack: " + monster.Attack + "\nDefence: " + monster.Defence + "\nHealth: " + monster.Health, new Vector2(panel.X + 200, panel.Y + 60)));
            var countText = new Text(font, "Count: 0", new Vector2(panel.X + 200, panel.Y + 190));
            this.drawables.Add(countText);
            this.addToLists(new ClickableObject(this.parent.Content.Load<Texture2D>("up"), new Rectangle(panel.X + 320, panel.Y + 185, 16, 16), delegate
                {
                    if ((this.count + 1) * monster.Price <= player.gold)
                    {
                        countText.label = "Count: " + ++this.count;
                    }
                }));
            this.addToLists(new ClickableObject(this.parent.Content.Load<Texture2D>("down"), new Rectangle(panel.X + 320, panel.Y + 205, 16, 16), delegate
                {
                    if (this.count > 0)
                    {
                        countText.label = "Count: " + --this.count;
                    }
                }));

            // Buying refreshes the castle screen as TradeScreen.exchange refreshes its own.
            var buyTexture = this.parent.Content.Load<Texture2D>("Buy_button");
            this.addToLists(new ClickableObject(buyTexture, new Rectangle(panel.X + 20, panel.Bottom - 60, buyTexture.Width, buyTexture.Height), delegate
                {
                    int stacks = player.currentHero.units.Count;
                    if (player.currentHero.addMonster(monster, this.count))
                    {
                        player.gold -= monster.Price * this.count;
                        this.count = 0;
                        countText.label = "Count: 0";
                        if (stacks != player.currentHero.units.Count)
                        {
                            screen.drawHero();
                        }
                        else
                        {
                            screen.RefreshLables();
                        }
                        screen.UpdateText();
                    }
                }));

            var backTexture = this.parent.Content.Load<Texture2D>("Back_button");
            this.addToLists(new ClickableObject(backTexture, new Rectangle(panel.Right - 20 - (int)(backTexture.Width / 1.2), panel.Bottom - 60, (int)(backTexture.Width / 1.2), (int)(backTexture.Height / 1.2)), this.back));
            this.parent.setMessageScreen(this);
        }

        /// <summary>
        /// Closes this screen.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="o">
        /// The o.
        /// </param>
        private void back(MouseState state, ClickableObject o)
        {
            // Removes this screen from the parent's message screens and returns to the screen
            // underneath.
            this.parent.removeMessageScreen(this);
        }

        /// <summary>
        /// The draw method.
        /// </summary>
        /// <param name="game">
        /// The game.
        /// </param>
        /// <param name="spriteBatch">
        /// The sprite batch.
        /// </param>
        public override void draw(Game1 game, SpriteBatch spriteBatch)
        {
            foreach (IDrawable dr in this.drawables)
            {
                dr.draw(spriteBatch);
            }

            // Hero units are drawn after the other drawables so they are layered on top.
            foreach (IDrawable d in this.heroDrawables)
            {
                d.draw(spriteBatch);
            }

        }
    }
}
