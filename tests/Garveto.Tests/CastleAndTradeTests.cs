/*
 * Drives the shared game through TestGame's clicks and walks to check the castle and its buy
 * screens, buying units for gold, how stacks join and shrink, trading stacks between two heroes of
 * one player, and the exit when the last castle goes. Each test starts from NewMap, so nothing
 * left by another test remains on screen.
 */
using System.Linq;
using Garveto;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static Garveto.Tests.TestGame;

namespace Garveto.Tests
{
    public class CastleAndTradeTests
    {
        [Fact]
        public void WalkingOntoTheCastleOpensItAndEachIconOpensItsBuyScreen()
        {
            Run(() =>
            {
                NewMap();
                // Column 1, row 0 is the castle's tile; stepping on it pushes the castle screen.
                WalkTo(1, 0);
                CastleScreen castle = Assert.IsType<CastleScreen>(TheGame.TopScreen);
                Assert.Contains("G: 10000", Labels(castle));
                // Each entry is an icon's click point and its buy screen's title; (450, 380)
                // returns to the castle, and (580, 505) then leaves it.
                foreach (var (x, y, title) in new[] { (60, 40, "Warriors"), (180, 310, "Dragons"), (430, 130, "Eagle"), (570, 40, "Lion"), (570, 420, "Wolf") })
                {
                    Click(x, y);
                    Assert.Contains(title, Labels(Assert.IsType<BuyScreen>(TheGame.TopScreen)));
                    Click(450, 380);
                    Assert.Same(castle, TheGame.TopScreen);
                }
                Click(580, 505);
                Assert.Same(TheGame.GameScreen, TheGame.TopScreen);
            });
        }

        [Fact]
        public void BuyingUnitsTakesGoldAndStacksThemOnTheHero()
        {
            Run(() =>
            {
                NewMap();
                WalkTo(1, 0);
                CastleScreen castle = (CastleScreen)TheGame.TopScreen;
                Click(60, 40);
                // Three clicks at (448, 253) set a count of 3 and (200, 380) buys: 10000 - 9700 =
                // 300 gold for three, so 100 each.
                for (int i = 0; i < 3; i++) Click(448, 253);
                Click(200, 380);
                Assert.Equal(9700, CurrentHero.owner.gold);
                Assert.Equal(3, Assert.IsType<Warrior>(Assert.Single(CurrentHero.units)).Quantity);
                Assert.Equal("3", Assert.Single(castle.heroDraw.OfType<MonsterLabel>()).label);

                // Two more join the same stack: 3 + 2 = 5 units for 200 gold.
                Click(448, 253);
                Click(448, 253);
                Click(200, 380);
                Assert.Equal(5, Assert.Single(CurrentHero.units).Quantity);
                Assert.Equal("5", Assert.Single(castle.heroDraw.OfType<MonsterLabel>()).label);
                Assert.Contains("G: 9500", Labels(castle));

                // A buy straight after a buy spends nothing, so the count restarts at zero.
                Click(200, 380);
                Assert.Equal(9500, CurrentHero.owner.gold);
                CurrentHero.owner.gold = 250;
                // With 250 gold the count stops at 2, the most 100-gold units it pays for; (448,
                // 273) lowers it and stops at 0.
                for (int i = 0; i < 5; i++) Click(448, 253);
                Assert.Contains("Count: 2", Labels(TheGame.TopScreen));
                Click(448, 273);
                Click(448, 273);
                Click(448, 273);
                Assert.Contains("Count: 0", Labels(TheGame.TopScreen));
            });
        }

        [Fact]
        public void UnitStacksTakeAndJoinOnlyWhatTheyHold()
        {
            Run(() =>
            {
                NewMap();
                Texture2D icon = TheGame.Content.Load<Texture2D>("WolfIcon");
                Wolf kind = new Wolf(icon);
                Assert.False(CurrentHero.addMonster(kind, 0));
                Assert.True(CurrentHero.addMonster(kind, 4));
                // A second Wolf still joins the one stack, which is a new object, so kind keeps a
                // quantity of 0.
                Assert.True(CurrentHero.addMonster(new Wolf(icon), 1));
                Monster stack = Assert.Single(CurrentHero.units);
                Assert.NotSame(kind, stack);
                Assert.Equal((0, 5), (kind.Quantity, stack.Quantity));

                // removeCount takes only 1 to Quantity units; CheckMonsters is true once the
                // emptied stack is removed.
                Assert.False(stack.removeCount(0));
                Assert.False(stack.removeCount(6));
                Assert.False(CurrentHero.CheckMonsters());
                Assert.True(stack.removeCount(5));
                Assert.True(CurrentHero.CheckMonsters());
                Assert.Empty(CurrentHero.units);
            });
        }

        [Fact]
        public void WalkingToTheOtherHeroOpensTheTradeScreenWhereStacksMove()
        {
            Run(() =>
            {
                NewMap();
                Hero stander = CurrentHero;
                WalkTo(1, 0);
                Click(580, 505);
                // stander waits on the castle tile with five warriors; (500, 530) switches to the
                // hero at column 3, row 0.
                stander.addMonster(new Warrior(TheGame.Content.Load<Texture2D>("WarriorIcon")), 5);
                Click(500, 530);
                Hero walker = CurrentHero;
                // The step onto stander is not taken, so the walk ends beside it at column 2;
                // stander is the path's goal, so trading opens.
                WalkTo(1, 0);
                Assert.IsType<TradeScreen>(TheGame.TopScreen);
                Assert.False(walker.heroIsMoving);
                Assert.Equal((2, 0), (walker.X, walker.Y));

                // These clicks move two warriors, then one, then the rest, and stander's emptied
                // stack is removed.
                Click(420, 75);
                Assert.Equal((3, 2), (stander.units[0].Quantity, walker.units[0].Quantity));
                Click(420, 50);
                Assert.Equal((2, 3), (stander.units[0].Quantity, Assert.Single(walker.units).Quantity));
                Click(420, 100);
                Assert.Empty(stander.units);
                Assert.Equal(5, Assert.Single(walker.units).Quantity);

                Click(580, 430);
                Assert.Same(TheGame.GameScreen, TheGame.TopScreen);
            });
        }

        [Fact]
        public void RemovingThePlayersLastCastleEndsTheGame()
        {
            Run(() =>
            {
                NewMap();
                bool ended = false;
                // Cancelling the exit records the request while keeping the shared game alive for
                // later tests.
                System.EventHandler<Microsoft.Xna.Framework.ExitingEventArgs> cancel = (sender, e) => { ended = true; e.Cancel = true; };
                TheGame.Exiting += cancel;
                Castle castle = (Castle)TheGame.GameScreen.Bground.objectsOnMap.Single();
                castle.owner.RemoveCastle(castle);
                TheGame.RunOneFrame();
                TheGame.Exiting -= cancel;
                Assert.True(ended);
            });
        }
    }
}
