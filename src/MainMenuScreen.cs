/*
 * Shows Play and Exit as text centred across the screen and acts on the first frame of each touch:
 * Play swaps every screen for a new game, and Exit or the Back key ends the program. The hit
 * rectangles are measured from the font once in LoadContent and serve both for drawing and for
 * testing taps.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
#endregion

namespace BelteRo
{
    /// <summary>
    /// The main menu: Play starts a new game, Exit ends the program.
    /// </summary>
    class MainMenuScreen : GameScreen
    {
        #region Fields

        SpriteFont menuFont;

        // 菜单项及其点击区域
        string[] menuEntries = { "Play", "Exit" };
        Rectangle[] menuBounds = new Rectangle[2];

        #endregion

        #region Initialization

        public override void LoadContent()
        {
            menuFont = ScreenManager.Game.Content.Load<SpriteFont>("MenuFont");

            int nScreenWidth = ScreenManager.GraphicsDevice.Viewport.Width;
            for (int i = 0; i < menuEntries.Length; i++)
            {
                Vector2 size = menuFont.MeasureString(menuEntries[i]);
                // Entries are centred across the width and stacked 100 pixels apart from y = 350;
                // with a 480-wide viewport, a 100-pixel-wide Play would start at x = 190, y = 350,
                // and Exit at y = 450.
                menuBounds[i] = new Rectangle((nScreenWidth - (int)size.X) / 2, 350 + i * 100, (int)size.X, (int)size.Y);
            }
        }

        #endregion

        #region Handle Input

        public override void HandleInput(InputState input)
        {
            if (input.PauseGame)
            {
                ScreenManager.Game.Exit();
                return;
            }

            foreach (TouchLocation tl in TouchPanel.GetState())
            {
                // Only Pressed acts, so a held touch fires once.
                if (tl.State == TouchLocationState.Pressed)
                    DealLeftUp(tl.Position);
            }
        }

        // 处理点击: Play 开始新游戏, Exit 退出程序
        void DealLeftUp(Vector2 pos)
        {
            Point p = new Point((int)pos.X, (int)pos.Y);
            if (menuBounds[0].Contains(p))
            {
                // 退出菜单和背景
                foreach (GameScreen screen in ScreenManager.GetScreens())
                    screen.ExitScreen();

                // The new game is added after walking the copy, so it escapes the loop and becomes
                // the only screen.
                ScreenManager.AddScreen(new GameplayScreen());
            }
            else if (menuBounds[1].Contains(p))
            {
                ScreenManager.Game.Exit();
            }
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();

            for (int i = 0; i < menuEntries.Length; i++)
            {
                ScreenManager.SpriteBatch.DrawString(menuFont, menuEntries[i], new Vector2(menuBounds[i].X, menuBounds[i].Y), new Color(255, 255, 255, (int)TransitionAlpha));
            }

            ScreenManager.SpriteBatch.End();
        }

        #endregion
    }
}
