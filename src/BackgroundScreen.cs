/*
 * Draws one texture stretched over the whole viewport, faded in through the screen's
 * TransitionAlpha; as the first screen added, it lies at the bottom and every later screen draws
 * over it.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace BelteRo
{
    /// <summary>
    /// The background that lies under the menu.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        // 背景图片
        Texture2D game_back;

        public override void LoadContent()
        {
            game_back = ScreenManager.Game.Content.Load<Texture2D>("game_back");
        }

        public override void Draw(GameTime gameTime)
        {
            Rectangle fullscreen = ScreenManager.GraphicsDevice.Viewport.Bounds;

            ScreenManager.SpriteBatch.Begin();
            // Alpha climbs from 0 to 255 in half a second.
            ScreenManager.SpriteBatch.Draw(game_back, fullscreen, new Color(255, 255, 255, (int)TransitionAlpha));
            ScreenManager.SpriteBatch.End();
        }
    }
}
