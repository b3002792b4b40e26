/*
 * Creates the 480 by 800 window, hands drawing and input to a ScreenManager component holding the
 * background under the main menu, and clears to black before the components draw each frame.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace BelteRo
{
    /// <summary>
    /// The game: a phone-sized window whose ScreenManager starts on the main menu.
    /// </summary>
    class BelteRoGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public BelteRoGame()
        {
            // 屏幕大小与 GameplayScreen 一致
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;

            Content.RootDirectory = "Content";
            IsMouseVisible = true;

            screenManager = new ScreenManager(this);
            // The device isn't ready yet, so AddScreen only queues these screens; their content
            // loads in ScreenManager.LoadContent.
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen());
            screenManager.AddScreen(new MainMenuScreen());
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
