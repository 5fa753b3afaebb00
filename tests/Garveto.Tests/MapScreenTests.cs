/*
 * Checks the map screen on the shared game: its first state and drawn pixels, scrolling, path
 * planning and walking, the fog message and its wrap, hero switching and day counting, clicks
 * ignored mid-walk, view clipping in getPosition, and DeterminePath on a small grid of its own.
 * getHeroAt points and path points are {column, row}, while DeterminePath takes rows before
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using Garveto;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Garveto.Tests.TestGame;

namespace Garveto.Tests
{
    public class MapScreenTests
    {
        [Fact]
        public void GameStartsOnTheMapScreenWithCastleHeroesFogAndPanel()
        {
            Run(() =>
            {
                NewMap();
                Assert.Equal(new Rectangle(0, 0, 640, 640), TheGame.GraphicsDevice.Viewport.Bounds);
                Assert.Same(TheGame.GameScreen, TheGame.TopScreen);
                // The panel shows moves left, gold, and day and week.
                Assert.Equal(new[] { "M: 20", "G: 10000", "D: 1 W: 1" }, Labels(TheGame.GameScreen));
                Castle castle = (Castle)TheGame.GameScreen.Bground.objectsOnMap.Single();
                Assert.Equal(new[] { 0, 1 }, castle.Coordinates);
                Hero other = TheGame.GameScreen.Bground.getHeroAt(new[] { 3, 0 });
                Assert.NotNull(other);
                Assert.Same(CurrentHero, TheGame.GameScreen.Bground.getHeroAt(new[] { 0, 0 }));
                Assert.False(CurrentHero.owner.checkIfCovered(3, 6));
                Assert.True(CurrentHero.owner.checkIfCovered(4, 0));

                // The top screen is drawn off-screen, and each listed pixel must equal the first
                // pixel of the texture expected there: the hero at column 0, the castle at column
                // 1, the other hero at column 3, bare map, fog and the panel.
                var target = new RenderTarget2D(TheGame.GraphicsDevice, 640, 640);
                var batch = new SpriteBatch(TheGame.GraphicsDevice);
                TheGame.GraphicsDevice.SetRenderTarget(target);
                batch.Begin();
                TheGame.TopScreen.draw(TheGame, batch);
                batch.End();
                TheGame.GraphicsDevice.SetRenderTarget(null);
                var pixels = new Color[640 * 640];
                target.GetData(pixels);
                foreach (var (x, y, picture) in new[] { (20, 20, "arab"), (60, 20, "castle"), (140, 20, "warrior"), (260, 140, "map"), (300, 140, "covered"), (300, 300, "covered"), (210, 600, "TabClear") })
                {
                    var color = new Color[1];
                    TheGame.Content.Load<Texture2D>(picture).GetData(0, new Rectangle(0, 0, 1, 1), color, 0, 1);
                    Assert.Equal(color[0], pixels[y * 640 + x]);
                }
            });
        }

        [Fact]
        public void ArrowKeysAndMinimapMoveTheViewInsideTheMap()
        {
            Run(() =>
            {
                NewMap();
                Map map = TheGame.GameScreen.Bground;
                TheGame.GameScreen.updateKeyboard(TheGame, new KeyboardState(Keys.Right, Keys.Down));
                Assert.Equal((10, 10), (map.TopX, map.TopY));
                // Left given twice counts once, so 10 - 10 = 0; the next press would give -10 and
                // is clamped to 0.
                TheGame.GameScreen.updateKeyboard(TheGame, new KeyboardState(Keys.Left, Keys.Left));
                TheGame.GameScreen.updateKeyboard(TheGame, new KeyboardState(Keys.Left));
                Assert.Equal((0, 10), (map.TopX, map.TopY));
                // Clicks on the minimap move the view's origin.
                Click(110, 565);
                Assert.Equal((480, 360), (map.TopX, map.TopY));
                Click(189, 624);
                Assert.Equal((960, 720), (map.TopX, map.TopY));
            });
        }

        [Fact]
        public void ClickPlansAPathRoundRocksAndTheOtherHeroThenASecondClickWalksIt()
        {
            Run(() =>
            {
                NewMap();
                // Pixel (20, 140) is column 0, row 3; the 11 planned tiles pass column 4, row 2
                // and skip the other hero at column 3, row 0.
                Click(20, 140);
                List<int[]> path = CurrentHero.path.DrawingPath;
                Assert.Equal(11, path.Count);
                Assert.Equal(new[] { 0, 3 }, path.Last());
                Assert.Contains(new[] { 4, 2 }, path);
                Assert.DoesNotContain(new[] { 3, 0 }, path);
                Assert.False(CurrentHero.heroIsMoving);

                // A second click on the path's end starts the walk; frames run until the hero
                // stops.
                Click(20, 140);
                Assert.True(CurrentHero.heroIsMoving);
                for (int i = 0; i < 300 && CurrentHero.heroIsMoving; i++) TheGame.RunOneFrame();

                // The hero stops one tile short with 2 of its 20 moves left, as the last step
                // costs more.
                Assert.Equal((1, 3), (CurrentHero.X, CurrentHero.Y));
                Assert.Equal(2, CurrentHero.leftForTheDay);
                Assert.Single(CurrentHero.path.WalkingPath);
                Assert.Contains("M: 2", Labels(TheGame.GameScreen));
                Assert.False(CurrentHero.owner.checkIfCovered(6, 0));
            });
        }

        [Fact]
        public void AFoggedTileShowsAMessageThatAClickOutsideCloses()
        {
            Run(() =>
            {
                NewMap();
                // Column 10, row 10 is fogged, so no path is planned and a message opens; a click
                // inside it keeps it, one outside closes it.
                Click(420, 420);
                Assert.IsType<MessageScreen>(TheGame.TopScreen);
                Assert.Empty(CurrentHero.path.DrawingPath);
                Click(320, 240);
                Assert.IsType<MessageScreen>(TheGame.TopScreen);
                Click(10, 10);
                Assert.Same(TheGame.GameScreen, TheGame.TopScreen);

                // Forty 9-letter words must wrap onto more than two lines, none longer than the
                // first.
                new MessageScreen(TheGame.GameScreen, "Wrap", string.Concat(Enumerable.Repeat("abcdefghi ", 40)));
                string[] lines = TheGame.TopScreen.Drawables.OfType<TextArea>().Single().label.Split('\n');
                Assert.True(lines.Length > 2);
                Assert.All(lines, line => Assert.True(line.Length <= lines[0].Length));
            });
        }

        [Fact]
        public void NextHeroSwitchesHeroAndFinishMoveStartsANewDay()
        {
            Run(() =>
            {
                NewMap();
                Hero first = CurrentHero;
                // (500, 530) picks the next hero, here the one at column 3, row 0.
                WalkTo(0, 1);
                Click(500, 530);
                Assert.NotSame(first, CurrentHero);
                Assert.Equal((3, 0), (CurrentHero.X, CurrentHero.Y));

                // (500, 590) ends the day: the first hero's moves refill to 20, gold rises by 200
                // and the day becomes 2; six more days reach week 2.
                Click(500, 590);
                Assert.Equal(new[] { "M: 20", "G: 10200", "D: 2 W: 1" }, Labels(TheGame.GameScreen));
                Assert.Equal(20, first.leftForTheDay);
                for (int i = 0; i < 6; i++) Click(500, 590);
                Assert.Contains("D: 1 W: 2", Labels(TheGame.GameScreen));

                first.owner.RemoveHero(CurrentHero);
                Assert.Same(first, CurrentHero);
                first.owner.RemoveHero(first);
            });
        }

        [Fact]
        public void ButtonsAndMapIgnoreClicksWhileTheHeroMoves()
        {
            Run(() =>
            {
                NewMap();
                Hero first = CurrentHero;
                // No frame runs, so the hero is still moving when the buttons and a map click
                // come; none changes the hero, day or path.
                Click(20, 140);
                Click(20, 140);
                Click(500, 530);
                Click(500, 590);
                Click(140, 60);
                Assert.Same(first, CurrentHero);
                Assert.Contains("D: 1 W: 1", Labels(TheGame.GameScreen));
                Assert.Equal(new[] { 0, 3 }, CurrentHero.path.DrawingPath.Last());
            });
        }

        [Fact]
        public void GetPositionCutsTilesAtTheViewsEdge()
        {
            Run(() =>
            {
                NewMap();
                Map map = TheGame.GameScreen.Bground;
                map.TopX = 30;
                // The view spans (0, 0, 640, 480); with TopX 30 the tile lands at x -30, so its
                // right 10 pixels show and source starts at 30.
                Rectangle dest = new Rectangle(0, 0, 40, 40), source = new Rectangle(0, 0, 40, 40);
                Assert.True(map.getPosition(ref dest, ref source));
                Assert.Equal((new Rectangle(0, 0, 10, 40), new Rectangle(30, 0, 10, 40)), (dest, source));

                // Lands at (610, 460), cut to 30 x 20; the source is twice as large, so it becomes
                // 60 x 40.
                dest = new Rectangle(640, 460, 40, 40);
                source = new Rectangle(0, 0, 80, 80);
                Assert.True(map.getPosition(ref dest, ref source));
                Assert.Equal((new Rectangle(610, 460, 30, 20), new Rectangle(0, 0, 60, 40)), (dest, source));

                // Lands at y 480, the view's bottom edge, so nothing shows.
                dest = new Rectangle(0, 480, 40, 40);
                Assert.False(map.getPosition(ref dest, ref source));
            });
        }

        [Fact]
        public void DeterminePathWeighsRoughTilesAndObstacles()
        {
            Run(() =>
            {
                NewMap();
                string csv = System.IO.Path.GetTempFileName();
                // Value-2 tiles sit mid top row, row 1 is free, and row 2's value 1 is made
                // forbidden below.
                System.IO.File.WriteAllLines(csv, new[] { "0;2;2;2;0", "0;0;0;0;0", "1;1;1;1;1" });
                var calculator = new MapCalculator(new Texture2D(TheGame.GraphicsDevice, 200, 120), csv);
                calculator.forbidden.Add(1);
                Player player = CurrentHero.owner;
                player.Uncover(1, 2, 3);
                var none = new List<int[]>();

                // From row 0, column 0 to row 0, column 4 the path goes down, along row 1 and up,
                // six steps, rather than four across the value-2 tiles.
                List<int[]> path = calculator.DeterminePath(0, 0, 0, 4, none, player);
                Assert.Equal(new[] { new[] { 0, 1 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 3, 1 }, new[] { 4, 1 }, new[] { 4, 0 } }, path);

                // Blocking row 1, column 2 forces the walk over the value-2 tiles, yet the goal is
                // reached.
                path = calculator.DeterminePath(0, 0, 0, 4, new List<int[]> { new[] { 1, 2 } }, player);
                Assert.DoesNotContain(new[] { 2, 1 }, path);
                Assert.Equal(new[] { 4, 0 }, path.Last());

                // A forbidden goal gives null, as does a start walled in on both neighbours.
                Assert.Null(calculator.DeterminePath(0, 0, 2, 2, none, player));
                Assert.Null(calculator.DeterminePath(0, 0, 0, 4, new List<int[]> { new[] { 1, 0 }, new[] { 0, 1 } }, player));
            });
        }
    }
}
