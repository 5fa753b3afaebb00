/*
 * Keeps the screens of a game built on the XNA framework, each holding a list of objects to draw
 * and a list of objects that take mouse clicks. ScreenOrigin owns both lists, draws them in
 * insertion order and sends a fresh left-button press to the first clickable that reports a hit,
 * using the game's oldstate field to tell new presses from held ones. Screen adds a player, its
 * current hero and three status labels. GameScreen fills the lists with the map, a bottom panel,
 * buttons and a minimap, and sends keyboard input and hero changes on to the map. TextArea wraps a
 * string into the rows that fit its rectangle and scrolls them with two arrow buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Garveto
{
    public class ScreenOrigin
    {
        /// <summary>
        /// Draw order is list order, so items added later are painted over earlier ones.
        /// </summary>
        protected List<IDrawable> drawables;
        public List<IDrawable> Drawables
        {
            get { return drawables; }
        }
        public Game1 parent;
        /// <summary>
        /// Hit tests run in list order, so when two items overlap, the one added first takes the
        /// click.
        /// </summary>
        protected List<IClickable> clickables;
        public ScreenOrigin commingFrom;
        public ScreenOrigin(Game1 game)
        {
            parent = game;
            drawables = new List<IDrawable>();
            clickables = new List<IClickable>();
        }
        public void addDrawable(IDrawable draw)
        {
            drawables.Add(draw);
        }
        public void addClickable(IClickable click)
        {
            clickables.Add(click);
        }
        public virtual void draw(Game1 game, SpriteBatch spriteBatch)
        {
            foreach (IDrawable d in drawables)
            {
                d.draw(spriteBatch);
            }
        }
        protected void addToLists(ClickableObject b)
        {
            drawables.Add(b);
            clickables.Add(b);
        }
        /// <summary>
        /// Each list is checked separately, so an item held by only one list is still removed from
        /// it; Remove drops only the first copy.
        /// </summary>
        protected void removeFromLists(ClickableObject b)
        {
            if (drawables.Contains(b))
            {
                drawables.Remove(b); 
            }
            if (clickables.Contains(b))
            {
                clickables.Remove(b);
            }
        }
        public virtual void click(Game1 game, MouseState state)
        {
            CheckForClickableObject(game, state, clickables);
        }
        /// <summary>
        /// A press counts only when the button is down now and was not down in game.oldstate. The
        /// first item in the list that reports a hit gets Click and stops the search. A release
        /// after a recorded press also returns true, so the caller sees the end of a click as
        /// handled. oldstate is written only in these two branches, so a press that hits nothing
        /// leaves it as it was.
        /// </summary>
        protected bool CheckForClickableObject(Game1 game, MouseState state, List<IClickable> list)
        {
            if (state.LeftButton == ButtonState.Pressed && game.oldstate.LeftButton != ButtonState.Pressed)
            {
                foreach (IClickable item in list)
                {
                    if (item.isClicked(state))
                    {
                        // oldstate is updated before Click runs, so a handler that reads it
                        // already sees the button as pressed.
                        game.oldstate = state;                        
                        item.Click(state);
                        return true;
                    }
                }
            }
            else if (state.LeftButton == ButtonState.Released && game.oldstate.LeftButton == ButtonState.Pressed)
            {
                game.oldstate = state;
                return true;
            }
            return false;
        }
    }
    public class Screen : ScreenOrigin
    {
        /// <summary>
        /// Stays null on a plain Screen; GameScreen creates the three labels.
        /// </summary>
        protected Text moves;
        protected Text gold;
        protected Text time;
        public Hero hero;
        protected Player player;
        private Background background;
        public virtual Background Background { get { return background; } set { background = value; } }
        public Screen(Game1 game) : base(game) { LoadConstantElements(game); }
        private void LoadConstantElements(Game1 game)
        {
            
        }
        public virtual void AddPlayer(Player player)
        {            
            this.player = player;
            hero = player.currentHero;
            drawables.Add(player);
            UpdateText();
        }
        public void changePlayer(Player p)
        {
            player = p;
            changeHero(p.currentHero);
        }
        public virtual void changeHero(Hero h)
        {
            hero = h;

        }

        /// <summary>
        /// Each label is skipped while null, which is why a plain Screen can call this. When a
        /// label exists, player must already be set. For example, day 3 of week 1 gives "D: 3 W:
        /// 1".
        /// </summary>
        public void UpdateText()
        {
            if (moves != null) moves.label = "M: " + player.currentHero.leftForTheDay;
            if (gold != null) gold.label = "G: " + player.gold;
            if (time != null) time.label = "D: " + player.time.Day + " W: " + player.time.Week;
        }
    }
    public class Text : IDrawable
    {
        public Vector2 position;
        protected SpriteFont font;
        public string label;
        public Text(SpriteFont f, string l, Vector2 p)
        {        
            font = f;
            label = l;
            position = p;
        }
        public virtual void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, label, position, Color.White);
        }
        
    }
    /// <summary>
    /// The rectangle is both the text box and the anchor for the arrows, which sit 5 pixels to its
    /// right.
    /// </summary>
    public class TextArea : Text, IDrawable, IClickable
    {
        private Rectangle area;
        private int MaxLength;
        /// <summary>
        /// A new start row is accepted only when a full page of maxRows rows still fits below it;
        /// otherwise the old value stays.
        /// </summary>
        private int Begin {
            get { return begin; }
            set
            {
                if (value >= 0 && value + maxRows <= strings.Count)
                {
                    begin = value;
                }
            }
        }
        private int End {
            get
            {
                return end;
            }
            // A new end row is accepted when a full page still fits above it. Anything past the
            // last row is clamped to the row count, which also covers text shorter than one page.
            set
            {
                if (value <= strings.Count && value - maxRows >= 0)
                {
                    end = value;
                }
                if (value > strings.Count)
                {
                    end = strings.Count;
                }
            }
        }
        private List<string> strings;
        private int maxRows;
        private int begin;
        private int end;
        private ClickableObject arrowUp;
        private ClickableObject arrowDown;
        private List<IDrawable> drawables;
        private List<IClickable> clickables;
        public TextArea(SpriteFont f, string l, Rectangle p, Game1 game) :
            base(f, l, new Vector2(p.X, p.Y))
            {
                drawables = new List<IDrawable>();
                clickables = new List<IClickable>();
                // The up arrow shifts the window one row back. At the top, Begin refuses to go
                // below 0 and End refuses to go below maxRows, so the window does not move.
                arrowUp = new ClickableObject(game.Content.Load<Texture2D>("up"),
                    new Rectangle(p.X + p.Width + 5, p.Y, 16, 16),
                    delegate(MouseState state, ClickableObject o)
                    {
                        Begin--;
                        End--;                        
                    });
                // The down arrow shifts the window forward. With 10 rows and maxRows 4, six clicks
                // give rows 6 to 10; a seventh is refused by Begin (7 + 4 > 10), and End is
                // clamped back to 10.
                arrowDown = new ClickableObject(game.Content.Load<Texture2D>("down"),
                    new Rectangle(p.X + p.Width + 5, p.Y + p.Height - 16, 16, 16),
                    delegate(MouseState state, ClickableObject o)
                    {
                        Begin++;
                        End++;                        
                    });                
                drawables.Add(arrowUp);
                drawables.Add(arrowDown);
                clickables.Add(arrowUp);
                clickables.Add(arrowDown);
                area = p;
                SplitString();
            }
        /// <summary>
        /// The 21 extra pixels on the right cover the 5-pixel gap and the 16-pixel arrows, so
        /// clicks on the arrows reach this area.
        /// </summary>
        public bool isClicked(MouseState state)
        {
            return 
                area.X <= state.X && area.X + area.Width + 21 >= state.X &&
                area.Y <= state.Y && !(area.Y + area.Height < state.Y);
        }
        /// <summary>
        /// Only the arrows react; a click on the text itself does nothing.
        /// </summary>
        public void Click(MouseState state)
        {
            foreach (IClickable i in clickables)
            {
                if (i.isClicked(state))
                {
                    i.Click(state);
                    return;
                }
            }
        }
        /// <summary>
        /// Rewrites label in place by inserting line breaks, then cuts it into strings and sets the
        /// window to the first page.
        /// </summary>
        private void SplitString()
        {
            string s = " ";
            MaxLength = 0;
            // MaxLength ends as the number of spaces added before the string grows to the area
            // width. If a space were 8 pixels wide and the area 100, the loop stops at 13 spaces,
            // so MaxLength is 12.
            while (font.MeasureString(s).X < area.Width)
            {
                s += " ";
                MaxLength++;
            }
            // Row count uses the height of that spaces string. For example, an 80-pixel area with
            // 20-pixel rows gives 4 rows.
            maxRows = area.Height / (int)font.MeasureString(s).Y;
            int i = 0, j = 0;
            while (i < label.Length)
            {
                // j counts the characters on the current line. A newline resets it, so the next
                // character counts as 1.
                j++;
                if (label[i] == '\n')
                {
                    j = 0;
                }
                if (j == MaxLength)
                {
                    int index = i;
                    while (index >= 0 && label[index] != ' ' && label[index] != '\n') index--;
                    // When no space is found, the line is hard-broken before the current
                    // character. Otherwise the break goes just after the space, and the space
                    // stays at the end of the line.
                    // j then counts the characters already moved to the new line, less the
                    // current one, which the next pass counts again.
                    if (index < 0 || label[index] != ' ')
                    {
                        label = label.Insert(i, "\n");
                        j = 0;
                    }
                    else
                    {
                        label = label.Insert(index + 1, "\n");
                        j = i - index - 1;
                    }
                }
                i++;
            }
            strings = new List<string>(label.Split('\n'));
            // Begin is set first because End's checks depend on strings and maxRows, not on begin.
            Begin = 0;
            End = maxRows;
        }
        public override void draw(SpriteBatch spriteBatch)
        {
            Vector2 pos;
            int index = 0;
            // Only the rows from Begin up to End are drawn. Each one is placed by its own measured
            // height times its place on the page.
            for (int i = Begin; i < End; i++)
            {
                pos = new Vector2(area.X, area.Y + font.MeasureString(strings[i]).Y * index);
                index++;
                spriteBatch.DrawString(font, strings[i], pos, Color.White);
            }
                // The arrows are drawn after the text, so they stay on top.
                foreach (var item in drawables)
                {
                    item.draw(spriteBatch);
                }

        }
    }
    public class Background : IDrawable
    {
        protected Texture2D picture;
        protected Rectangle rect;
        public Rectangle Rect { get { return rect; } }
        public Texture2D Picture { get { return picture; } }
        public Background(Texture2D t, Rectangle r)
        {
            picture = t;
            rect = r;
        }
        /// <summary>
        /// These sizes come from the texture and not from the target rectangle, which may differ.
        /// </summary>
        public int Height { get { return picture.Height; } }
        public int Width { get { return picture.Width; } }
        /// <summary>
        /// The texture is stretched to fit rect.
        /// </summary>
        public virtual void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(picture, rect, Color.White);
        }

    }
    public class GameScreen : Screen
    {
        public Map Bground;
        /// <summary>
        /// The map takes the place of the plain background stored by Screen.
        /// </summary>
        public override Background Background { get { return Bground; } }
        public GameScreen(Game1 game, string mapPicture, string csv) : base(game)
        {
            // The map fills the top 640 by 480 pixels, and the panel and controls are laid out
            // below y 480.
            Bground = new Map(game.Content.Load<Texture2D>(mapPicture),
                               new Rectangle(0, 0, 640, 480),
                               csv, this);
            // The map is added first, so it is drawn under the panel and tested first for clicks;
            // the buttons start at y 515, outside its area.
            drawables.Add(Bground);
            clickables.Add(Bground);
            Bground.addForbidden(3);
            Bground.addForbidden(1);

            Texture2D pict = game.Content.Load<Texture2D>("TabClear");
            Background bg = new Background(pict, new Rectangle(0, 480, pict.Width, pict.Height));
            drawables.Add(bg);
            // Next Hero
            Texture2D next = game.Content.Load<Texture2D>("NextHero_button");
            // The button is placed from the window's right edge, 40 pixels in from its own width.
            Rectangle rectnext = new Rectangle(game.Window.ClientBounds.Width - next.Width - 40, 515, next.Width, next.Height);
            ClickableObject nextHero = new ClickableObject(next,
                            rectnext, delegate(MouseState state, ClickableObject o)
                            {
                                // Clicks are ignored while the hero is still moving.
                                if (!hero.heroIsMoving)
                                {
                                    player.ChangeHero();
                                }
                            });
            drawables.Add(nextHero);
            clickables.Add(nextHero);

            // Finish Move Button
            Texture2D finish = game.Content.Load<Texture2D>("FinishMove_button");
            // The finish button sits 60 pixels below the next-hero button, in the same column.
            Rectangle rectfinish = new Rectangle(rectnext.X, rectnext.Y + 60, finish.Width, finish.Height);
            ClickableObject move = new ClickableObject(finish,
                            rectfinish, delegate(MouseState state, ClickableObject o)
                            {
                                if (!hero.heroIsMoving)                                {
                                    hero.NewDay();
                                    UpdateText();                                    
                                }
                            });
            drawables.Add(move);
            clickables.Add(move);

            // The minimap's 160 by 120 rectangle keeps the map's 4:3 shape at a quarter of its
            // width and height.
            MiniMap minimap = new MiniMap(Bground, new Rectangle(30, 505, 160, 120));
            drawables.Add(minimap);
            clickables.Add(minimap);
            Texture2D t = game.Content.Load<Texture2D>("frame");
            Background frame = new Background(t, new Rectangle(3, 482, t.Width, t.Height));
            drawables.Add(frame);
            t = game.Content.Load<Texture2D>("InfoBox");
            Background background = new Background(t, new Rectangle
                (230, 488, t.Width + 55, t.Height+4));
            drawables.Add(background);
            // The three labels are stacked 20 pixels apart inside the info box. They are not added
            // to drawables here; AddPlayer adds them once a player exists.
            moves = new Text(game.Content.Load<SpriteFont>("font"),"M: ",
                new Vector2(background.Rect.X + 20, background.Rect.Y + 10));
            gold = new Text(game.Content.Load<SpriteFont>("font"), "G: ",
                new Vector2(background.Rect.X + 20, background.Rect.Y + 30));
            time = new Text(game.Content.Load<SpriteFont>("font"), "D: ",
                new Vector2(background.Rect.X + 20, background.Rect.Y + 50));
            
        }
        /// <summary>
        /// This is an overload and does not call Screen.AddPlayer. It also adds the three labels
        /// and hands the hero to the map before the text is filled.
        /// </summary>
        public virtual void AddPlayer(Game1 game, Player player)
        {
            this.player = player;
            hero = player.currentHero;
            drawables.Add(player);
            drawables.Add(moves);
            drawables.Add(gold);
            drawables.Add(time);
            Bground.setHero(game, hero);
            UpdateText();
        }
        /// <summary>
        /// This takes no arguments and does not override changeHero(Hero). It reads the hero from
        /// player, so it needs AddPlayer to have run, and it uses the game passed to the
        /// constructor.
        /// </summary>
        public virtual void changeHero()
        {
            hero = player.currentHero;
            Bground.setHero(parent, hero);
            UpdateText();
        }
        public void updateKeyboard(Game1 game, KeyboardState keyboard)
        {
            Bground.Move(game, keyboard);
        }
        public void addHeroToMap(Hero h)
        {
            Bground.addHeroOnMap(h);
        }
        public void RemoveHeroFromMap(Hero h)
        {

            Bground.removeHeroFromMap(h);

        }
    }
}
