namespace Garveto
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    using System;

    /// <summary>
    /// The castle screen.
    /// </summary>
    public class CastleScreen : Screen
    {
        /// <summary>
        /// Icon anchor points in screen pixels on the 640x480 castle background; each value is the
        /// top-left corner of an icon rectangle.
        /// </summary>
        private const int CenterX = 286;

        private const int CenterY = 203;

        private const int CornerTopLeftX = 36;

        private const int CornerTopLeftY = 20;

        private const int CornerTopRightX = 546;

        private const int CornerTopRightY = 20;

        /// <summary>
        /// Although named bottom-left, this X equals the top-right X, and the wolf icon uses
        /// CornerTopRightX with this Y, so the bottom-left pair is only read for its Y.
        /// </summary>
        private const int CornerBottomLeftX = 546;

        private const int CornerBottomLeftY = 396;

        private const int MiddleBottomLeftX = 162;

        private const int MiddleBottomLeftY = 292;

        private const int MiddleTopRightX = 409;

        private const int MiddleTopRightY = 113;

        /// <summary>
        /// Background picture.
        /// </summary>
        private Background Bground;

        /// <summary>
        /// All labels with monster's name and quantity.
        /// </summary>
        private List<MonsterLabel> labels;

        /// <summary>
        /// Hero and her units.
        /// </summary>
        public List<IDrawable> heroDraw;

        /// <summary>
        /// Castle.
        /// </summary>
        private Castle castle;

        /// <summary>
        /// Gets background picture.
        /// </summary>
        public override Background Background
        {
            get
            {
                return this.Bground;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CastleScreen"/> class.
        /// </summary>
        /// <param name="castle">
        /// The castle.
        /// </param>
        /// <param name="game">
        /// The game.
        /// </param>
        /// <param name="background">
        /// The background.
        /// </param>
        public CastleScreen(Castle castle, Game1 game, string background)
            : base(game)
        {
            this.castle = castle;
            // Remembers the map screen so this screen can be closed back onto it.
            this.commingFrom = game.GameScreen;

            this.labels = new List<MonsterLabel>();
            
            // adding background:
            this.Bground = new Background(
                game.Content.Load<Texture2D>(background), new Rectangle(0, 0, 640, 480));
            this.drawables.Add(this.Bground);

            this.heroDraw = new List<IDrawable>();

            var backTexture = game.Content.Load<Texture2D>("CastleTabWindowed");
            // The tab strip starts at Y 480, directly under the background, at its natural texture
            // size.
            var backImage = new Background(backTexture, new Rectangle(0, 480, backTexture.Width, backTexture.Height));
            this.drawables.Add(backImage);

            // create button for quitting this screen:
            Texture2D texture = game.Content.Load<Texture2D>("Back_button");
            // The back button is drawn at 1/1.2 of its texture size and kept 10 pixels from the
            // window's right edge; a 120-wide texture gives a 100-wide button at X = width - 110.
            var destRecBack = new Rectangle(
                game.Window.ClientBounds.Width - ((int)(texture.Width / 1.2) + 10), 490, (int)(texture.Width / 1.2), (int)(texture.Height / 1.2));

            var label = new ClickableObject(texture, destRecBack, delegate(MouseState state, ClickableObject o)
                {
                    System.Console.Out.WriteLine("here");

                    // delete this screen
                    this.parent.removeMessageScreen(this);
                });
            this.drawables.Add(label);
            this.clickables.Add(label);

            // The icons are added before the player is set, so their click handlers read
            // this.player when clicked rather than when the icon is built.
            this.AddDragon();
            this.AddEagle();
            this.AddWarrior();
            this.AddLion();
            this.AddWolf();
            // gold must exist before AddPlayer, because AddPlayer calls UpdateText, which may
            // write to it.
            gold = new Text(game.Content.Load<SpriteFont>("font"), "G: ", new Vector2(5, 490));

            // AddPlayer sets this.hero, and drawHero reads it, so this order is required.
            this.AddPlayer(castle.owner);
            this.drawHero();
            // add gold count
            this.drawables.Add(gold);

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

            // Hero units are drawn after the screen's drawables so they appear on top of the tab
            // strip.
            foreach (IDrawable h in this.heroDraw)
            {
                h.draw(spriteBatch);
            }

        }

        /// <summary>
        /// The add player.
        /// </summary>
        /// <param name="player">
        /// The player.
        /// </param>
        public override void AddPlayer(Player player)
        {
            // Switching the player also switches the shown hero to that player's current hero.
            this.player = player;
            this.hero = player.currentHero;

            this.UpdateText();
        }

        /// <summary>
        /// Draw hero and his units on the bottom.
        /// </summary>
        public void drawHero()
        {
           // Rebuilds the unit strip from scratch; calling it again replaces the old sprites and
           // labels instead of adding duplicates.
           var font = this.parent.Content.Load<SpriteFont>("font");

           this.heroDraw.Clear();

           this.labels.Clear();

            // Units sit 120 pixels apart, starting at X 41 on row Y 529; unit 2 is at X 281.
            for (int i = 0; i < this.hero.units.Count; ++i)
            {
                var r = new Rectangle(41 + 120 * i, 529, this.hero.units[i].Texture.Width, this.hero.units[i].Texture.Height);
                var currMon = new Background(this.hero.units[i].Texture, r);
                this.heroDraw.Add(currMon);

                // The quantity label is placed inside the icon, one character width plus 5 pixels
                // above the bottom.
                var textlabel = new MonsterLabel(this.hero.units[i], font, "" + this.hero.units[i].Quantity,
                    new Vector2(r.X, r.Y + (r.Height - (font.MeasureString("1").X + 5))));
                this.labels.Add(textlabel);

                this.heroDraw.Add(textlabel);
            }
        }

        /// <summary>
        /// Method for refreshing monster labels quantities.
        /// </summary>
        public void RefreshLables()
        {
            // Updates only the labels' text; it does not add or remove labels when the number of
            // units changes.
            foreach (var monsterLabel in this.labels)
            {
                monsterLabel.Refresh();
            }
        }

        /// <summary>
        /// add dragon.
        /// </summary>
        public void AddDragon()
        {
            var dragon = this.parent.Content.Load<Texture2D>("DragonIcon");
            var destRecDrag = new Rectangle(MiddleBottomLeftX, MiddleBottomLeftY, dragon.Width, dragon.Height);
            var lab = new ClickableObject(
                dragon, destRecDrag,  delegate // define function, which will be invoked when clicked
                                                  {
                                                      // The BuyScreen is given this screen and the player, and
                                                      // puts itself on the game's screen stack.
                                                      new BuyScreen(this, "Dragons", this.player, new Dragon(dragon), "dragon");
                                                          });

            this.clickables.Add(lab);
            this.drawables.Add(lab);
        }

        /// <summary>
        /// add warrior.
        /// </summary>
        public void AddWarrior()
        {
            var warrior = this.parent.Content.Load<Texture2D>("WarriorIcon");
            var destRecWar = new Rectangle(CornerTopLeftX, CornerTopLeftY, warrior.Width, warrior.Height);

            var lab = new ClickableObject(
                warrior, destRecWar, delegate // define function, which will be invoked when clicked
                {
                    new BuyScreen(this, "Warriors", this.player, new Warrior(warrior), "warrior");
                });

            this.clickables.Add(lab);
            this.drawables.Add(lab);
        }

        /// <summary>
        /// add lion.
        /// </summary>
        internal void AddLion()
        {
            var lion = this.parent.Content.Load<Texture2D>("LionIcon");
            var destRecLio = new Rectangle(CornerTopRightX, CornerTopRightY, lion.Width, lion.Height);
            var lab = new ClickableObject(lion, destRecLio, delegate // define function, which will be invoked when clicked
                                                                 {
                                                                     new BuyScreen(this, "Lion", this.player, new Lion(lion), "lion");
                                                                         });
                
            this.clickables.Add(lab);
            this.drawables.Add(lab);
        }

        /// <summary>
        /// add wolf.
        /// </summary>
        internal void AddWolf()
        {
            var wolf = this.parent.Content.Load<Texture2D>("WolfIcon");
            var destRecWol = new Rectangle(CornerTopRightX, CornerBottomLeftY, wolf.Width, wolf.Height);

            var lab = new ClickableObject(
                wolf, destRecWol, delegate // define function, which will be invoked when clicked
                {
                    new BuyScreen(this, "Wolf", this.player, new Wolf(wolf), "wolf");
                });
                
            this.clickables.Add(lab);
            this.drawables.Add(lab);
        }

        /// <summary>
        /// add eagle.
        /// </summary>
        public void AddEagle()
        {
            var eagle = this.parent.Content.Load<Texture2D>("EagleIcon");
            var destRecEag = new Rectangle(MiddleTopRightX, MiddleTopRightY, eagle.Width, eagle.Height);
            var lab = new ClickableObject(eagle, destRecEag, delegate // define function, which will be invoked when clicked
                                                                 {
                                                                     new BuyScreen(this, "Eagle", this.player, new Eagle(eagle), "eagle");
                                                                         });

            this.clickables.Add(lab);
            this.drawables.Add(lab);
        }
    }
}
