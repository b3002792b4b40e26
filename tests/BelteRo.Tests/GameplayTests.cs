/*
 * Drives a real game frame by frame through Play, reading and setting GameplayScreen's private
 * fields by reflection, to check the dealt board, turns around a tapped centre, bursts, scoring,
 * refills, combos, saving on Back and the score cap. ColourBoard and SetUpMatch colour the board
 * by hand so only the intended triple can form, and each test starts its own game.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using EGG_TYPE = BelteRo.GameplayScreen.EGG_TYPE;

namespace BelteRo.Tests
{
    public class GameplayTests
    {
        // 测试用的中心点: 蛋 (5,3) (6,4) (6,3); 与它只共用 (5,3) 的中心点: 蛋 (5,2) (5,3) (6,2)
        static readonly Point[] Turned = { new Point(5, 3), new Point(6, 4), new Point(6, 3) };
        /// <summary>
        /// TapCentre compares a centre's eggs with these arrays slot by slot, so Turned must list
        /// them in the game's stored order.
        /// </summary>
        static readonly Point[] Beside = { new Point(5, 2), new Point(6, 2) };

        // 新游戏加入真实的 ScreenManager, 清掉存档读回的最大连击
        static GameplayScreen NewGame(BelteRoGame game)
        {
            GameplayScreen screen = new GameplayScreen();
            Play.Screens(game).AddScreen(screen);
            Play.Set(screen, "g_nMaxComboCount", 0u);
            return screen;
        }

        static GameplayScreen.EggStruct[,] Eggs(GameplayScreen screen)
        {
            return Play.Get<GameplayScreen.EggStruct[,]>(screen, "g_nEggArray");
        }

        static uint Value(GameplayScreen screen, string field)
        {
            return Play.Get<uint>(screen, field);
        }

        // 三色着色 (颜色 2..4): 每个中心点的三个蛋颜色各不相同, 任何一次转动都不会凑成三个同色
        static void ColourBoard(GameplayScreen.EggStruct[,] eggs)
        {
            for (int i = 0; i < 12; i++)
                for (int j = 0; j < 8; j++)
                    eggs[i, j].m_dwColor = (uint)(((j - i + j / 2) % 3 + 3) % 3 + 2);
        }

        static void TapCentre(GameplayScreen screen, Point[] eggsOfCentre)
        {
            // Single fails unless exactly one valid centre holds these eggs in this order; the tap
            // lands on that centre's pixel position.
            GameplayScreen.CenterPosStruct centre = Play.Get<GameplayScreen.CenterPosStruct[]>(screen, "g_nCenterPos").Single(c => c.m_bValid &&
                Enumerable.Range(0, 3).All(k => c.m_nEggX[k] == eggsOfCentre[k].X && c.m_nEggY[k] == eggsOfCentre[k].Y));
            Play.Tap(screen, new Vector2(centre.m_nX, centre.m_nY));
        }

        static EGG_TYPE Type(GameplayScreen.EggStruct[,] eggs, Point p)
        {
            return eggs[p.X, p.Y].m_nCurrType;
        }

        static uint Colour(GameplayScreen.EggStruct[,] eggs, Point p)
        {
            return eggs[p.X, p.Y].m_dwColor;
        }

        static bool AnyOf(GameplayScreen.EggStruct[,] eggs, EGG_TYPE type)
        {
            return eggs.Cast<GameplayScreen.EggStruct>().Any(e => e.m_nCurrType == type);
        }

        // 中心点的第 nSource 个蛋涂成颜色 1: 转到 (5,3) 时与 (5,2) (6,2) 凑成三个同色
        static uint[] SetUpMatch(GameplayScreen.EggStruct[,] eggs, int nSource)
        {
            ColourBoard(eggs);
            eggs[5, 2].m_dwColor = eggs[6, 2].m_dwColor = 1;
            eggs[Turned[nSource].X, Turned[nSource].Y].m_dwColor = 1;
            // Colours come back in Turned order to track where each egg moves; nSource 2 gives 4,
            // 2, 1.
            return Turned.Select(p => Colour(eggs, p)).ToArray();
        }

        [Fact]
        public void NewGameDealsBoardWithoutTriple()
        {
            using (BelteRoGame game = Play.Start())
            {
                GameplayScreen screen = NewGame(game);
                GameplayScreen.EggStruct[,] eggs = Eggs(screen);

                Assert.Equal(12, eggs.GetLength(0));
                Assert.Equal(8, eggs.GetLength(1));
                for (int i = 0; i < 12; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        // Odd columns are one egg shorter: row 11 is empty there, leaving 12 * 8 -
                        // 4 = 92 eggs.
                        if (i == 11 && j % 2 == 1)
                        {
                            Assert.Equal(EGG_TYPE.EGG_TYPE_NONE, eggs[i, j].m_nCurrType);
                        }
                        else
                        {
                            Assert.Equal(EGG_TYPE.EGG_TYPE_NORMAL, eggs[i, j].m_nCurrType);
                            Assert.InRange(eggs[i, j].m_dwColor, 1u, 4u);
                        }
                    }
                }
                Assert.False(screen.TestThree(0, 0));
            }
        }

        [Fact]
        public void TurnWithoutMatchTurnsBackIn36Frames()
        {
            using (BelteRoGame game = Play.Start())
            {
                GameplayScreen screen = NewGame(game);
                GameplayScreen.EggStruct[,] eggs = Eggs(screen);
                ColourBoard(eggs);
                uint[] colours = Turned.Select(p => Colour(eggs, p)).ToArray();

                // 远离所有中心点的点击
                Play.Tap(screen, new Vector2(5, 5));
                Assert.False(AnyOf(eggs, EGG_TYPE.EGG_TYPE_TURN));

                TapCentre(screen, Turned);
                Play.Frames(game, 1);
                // 转动中的点击
                TapCentre(screen, new[] { new Point(0, 1), new Point(1, 2), new Point(1, 1) });
                // That makes 35 frames in all; exactly three eggs still turning shows the mid-turn
                // tap started nothing, one frame short of 360 degrees.
                Play.Frames(game, 34);

                Assert.Equal(3, eggs.Cast<GameplayScreen.EggStruct>().Count(e => e.m_nCurrType == EGG_TYPE.EGG_TYPE_TURN));
                Assert.All(Turned, p => Assert.Equal(EGG_TYPE.EGG_TYPE_TURN, Type(eggs, p)));

                Play.Frames(game, 1);

                Assert.All(Turned, p => Assert.Equal(EGG_TYPE.EGG_TYPE_NORMAL, Type(eggs, p)));
                // A full turn with no triple restores every colour and scores nothing.
                Assert.Equal(colours, Turned.Select(p => Colour(eggs, p)));
                Assert.Equal(0u, Value(screen, "g_dwGamePoint"));
            }
        }

        // 120 度: 0 <- 2, 1 <- 0, 2 <- 1; 240 度: 0 <- 1, 1 <- 2, 2 <- 0
        [Theory]
        [InlineData(120, 2, 0, 1)]
        [InlineData(240, 1, 2, 0)]
        public void TurnWithMatchBurstsTripleAndScores(int nDegree, int nTo0, int nTo1, int nTo2)
        {
            using (BelteRoGame game = Play.Start())
            {
                GameplayScreen screen = NewGame(game);
                GameplayScreen.EggStruct[,] eggs = Eggs(screen);
                // The egg bound for slot 0 gets colour 1. At 240 degrees v is 4, 1, 3, and the
                // 120-degree position puts 3 in slot 0, so the turn must go on.
                uint[] v = SetUpMatch(eggs, nTo0);

                TapCentre(screen, Turned);
                // The turn moves 10 degrees a frame, so no score may come before frame nDegree /
                // 10, which is 12 or 24.
                Play.Frames(game, nDegree / 10 - 1);
                Assert.Equal(0u, Value(screen, "g_dwGamePoint"));
                Play.Frames(game, 1);

                // At 120 degrees this expects 1, 4, 2: slot 1 gets the old slot 0, and slot 2 the
                // old slot 1.
                Assert.Equal(new[] { 1u, v[nTo1], v[nTo2] }, Turned.Select(p => Colour(eggs, p)));
                Assert.All(Beside.Append(Turned[0]), p => Assert.Equal(EGG_TYPE.EGG_TYPE_DISAPPEAR, Type(eggs, p)));
                // (6, 4) is outside the triple and stays normal.
                Assert.Equal(EGG_TYPE.EGG_TYPE_NORMAL, Type(eggs, Turned[1]));
                Assert.Equal(30u, Value(screen, "g_dwGamePoint"));

                // Bursting lasts 10 frames: still on after 9, gone after the 10th.
                Play.Frames(game, 9);
                Assert.Equal(EGG_TYPE.EGG_TYPE_DISAPPEAR, Type(eggs, Turned[0]));
                Play.Frames(game, 1);
                Assert.False(AnyOf(eggs, EGG_TYPE.EGG_TYPE_DISAPPEAR));
            }
        }

        [Fact]
        public void RefillFallsFromAboveAndChainsCombo()
        {
            using (BelteRoGame game = Play.Start())
            {
                GameplayScreen screen = NewGame(game);
                GameplayScreen.EggStruct[,] eggs = Eggs(screen);
                SetUpMatch(eggs, 2);
                // 新蛋的颜色全为 1: 顶部补充的三个蛋凑成三个同色
                Play.Set(screen, "g_nHard", 1);
                // Rows 0 to 4 sit above the burst cells and should fall two places in column 2 and
                // one in column 3.
                uint[] column2 = Enumerable.Range(0, 5).Select(i => eggs[i, 2].m_dwColor).ToArray();
                uint[] column3 = Enumerable.Range(0, 5).Select(i => eggs[i, 3].m_dwColor).ToArray();

                TapCentre(screen, Turned);
                // 12 frames turning 120 degrees plus 10 bursting.
                Play.Frames(game, 22);

                // 第 2 列消去 (5,2) (6,2), 第 3 列消去 (5,3): 上方的蛋落下, 顶部补充新蛋
                Assert.Equal(new uint[] { 1, 1 }.Concat(column2), Enumerable.Range(0, 7).Select(i => eggs[i, 2].m_dwColor));
                Assert.Equal(new uint[] { 1 }.Concat(column3), Enumerable.Range(0, 6).Select(i => eggs[i, 3].m_dwColor));
                Assert.All(Enumerable.Range(0, 7), i => Assert.Equal(EGG_TYPE.EGG_TYPE_ADD, eggs[i, 2].m_nCurrType));
                Assert.All(Enumerable.Range(0, 6), i => Assert.Equal(EGG_TYPE.EGG_TYPE_ADD, eggs[i, 3].m_nCurrType));
                // IsHaveNull must already be false, and the first burst sets the combo and its
                // maximum to 1.
                Assert.False((bool)Play.Call(screen, "IsHaveNull"));
                Assert.Equal(1u, Value(screen, "g_nComboCount"));
                Assert.Equal(1u, Value(screen, "g_nMaxComboCount"));

                // Capped at 30 frames so a fall that never ends fails the asserts instead of
                // hanging.
                for (int n = 0; n < 30 && AnyOf(eggs, EGG_TYPE.EGG_TYPE_ADD); n++)
                    Play.Frames(game, 1);

                // The colour-1 eggs that fell in make a second triple once settled.
                Point[] top = { new Point(0, 2), new Point(1, 2), new Point(0, 3) };
                Assert.All(top, p => Assert.Equal(EGG_TYPE.EGG_TYPE_DISAPPEAR, Type(eggs, p)));
                // The chained triple earns 30 times (combo 1 + 1), giving 90 in all.
                Assert.Equal(30u + 30u * (1 + 1), Value(screen, "g_dwGamePoint"));

                Play.Frames(game, 10);
                // With its burst done, the chain lifts the combo and its maximum to 2.
                Assert.Equal(2u, Value(screen, "g_nComboCount"));
                Assert.Equal(2u, Value(screen, "g_nMaxComboCount"));
            }
        }

        [Fact]
        public void BackSavesScoreAndNextGameStartsFromZero()
        {
            using (BelteRoGame game = Play.Start())
            {
                ScreenManager manager = Play.Screens(game);
                GameplayScreen screen = NewGame(game);
                Play.Set(screen, "g_dwGamePoint", 1230u);
                Play.Set(screen, "g_nMaxComboCount", 7u);
                InputState input = new InputState();
                // The last keyboard state keeps its default of no keys, so Escape reads as newly
                // pressed and PauseGame is true without running a frame.
                input.CurrentKeyboardState = new KeyboardState(Keys.Escape);

                screen.HandleInput(input);

                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, manager.GetScreens().Select(s => s.GetType()));
                // The save holds points, then max combo, as two 32-bit unsigned integers.
                using (IsolatedStorageFileStream stream = IsolatedStorageFile.GetUserStoreForApplication().OpenFile("123", FileMode.Open))
                {
                    BinaryReader reader = new BinaryReader(stream);
                    Assert.Equal(1230u, reader.ReadUInt32());
                    Assert.Equal(7u, reader.ReadUInt32());
                }

                GameplayScreen next = new GameplayScreen();
                manager.AddScreen(next);
                // The next game starts from zero points but keeps the saved max combo.
                Assert.Equal(0u, Value(next, "g_dwGamePoint"));
                Assert.Equal(7u, Value(next, "g_nMaxComboCount"));
            }
        }

        [Fact]
        public void ScoreIsCappedWhenDrawn()
        {
            using (BelteRoGame game = Play.Start())
            {
                GameplayScreen screen = NewGame(game);
                Play.Set(screen, "g_dwGamePoint", 123456u);

                // One frame, update and draw, must clamp the stored value itself to five digits.
                Play.Frames(game, 1);

                Assert.Equal(99999u, Value(screen, "g_dwGamePoint"));
            }
        }
    }
}
