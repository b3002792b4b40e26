/*
 * Checks start-up and the main menu on a real game: it opens with the background under the menu,
 * Play leaves a single GameplayScreen with its textures, fonts and particle system loaded, and
 * Exit or Back make the game raise Exiting. Taps aim at the menu's own hit rectangles, read by
 * reflection.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BelteRo.Tests
{
    public class StartTests
    {
        static Vector2 Entry(MainMenuScreen menu, int nIndex)
        {
            Rectangle r = Play.Get<Rectangle[]>(menu, "menuBounds")[nIndex];
            // The centre of the entry's rectangle lands inside it whatever size the font measures.
            return new Vector2(r.Center.X, r.Center.Y);
        }

        [Fact]
        public void GameOpensOnMainMenuOverBackground()
        {
            using (BelteRoGame game = Play.Start())
            {
                GameScreen[] screens = Play.Screens(game).GetScreens();

                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, screens.Select(s => s.GetType()));
            }
        }

        [Fact]
        public void PlayReplacesMenuWithLoadedGame()
        {
            using (BelteRoGame game = Play.Start())
            {
                ScreenManager manager = Play.Screens(game);
                // Index 1 is the menu, added after the background.
                MainMenuScreen menu = (MainMenuScreen)manager.GetScreens()[1];

                Play.Tap(menu, Entry(menu, 0));
                Play.Frames(game, 1);

                // Assert.Single fails if the menu or background survived, and the cast fails
                // unless the lone screen is the game.
                GameplayScreen screen = (GameplayScreen)Assert.Single(manager.GetScreens());
                Assert.NotNull(Play.Get<Texture2D>(screen, "game_back"));
                foreach (string field in new[] { "game_diamond", "game_bomb", "game_number" })
                    Assert.All(Play.Get<Texture2D[]>(screen, field), Assert.NotNull);
                foreach (string field in new[] { "scoreFont", "menuFont", "chinaFont14" })
                    Assert.NotNull(Play.Get<SpriteFont>(screen, field));
                Assert.NotNull(Play.Get<ParticleSystem>(screen, "particles"));
            }
        }

        [Fact]
        public void ExitOrBackOnMenuEndsGame()
        {
            // Both ways out run in one test, each on a fresh game.
            foreach (bool bBack in new[] { false, true })
            {
                using (BelteRoGame game = Play.Start())
                {
                    bool bExiting = false;
                    game.Exiting += (s, e) => bExiting = true;
                    MainMenuScreen menu = (MainMenuScreen)Play.Screens(game).GetScreens()[1];

                    if (bBack)
                    {
                        InputState input = new InputState();
                        input.CurrentKeyboardState = new KeyboardState(Keys.Escape);
                        // With no earlier key state, Escape counts as a new press.
                        menu.HandleInput(input);
                    }
                    else
                    {
                        Play.Tap(menu, Entry(menu, 1));
                    }
                    Play.Frames(game, 1);

                    Assert.True(bExiting);
                }
            }
        }
    }
}
