#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace BelteRo
{
    /// <summary>
    /// A screen is a single layer managed by the ScreenManager: a menu,
    /// the background or the game itself.
    /// </summary>
    abstract class GameScreen
    {
        #region Properties

        // 淡入所需的时间
        static readonly TimeSpan TransitionOnTime = TimeSpan.FromSeconds(0.5);

        /// <summary>
        /// The manager this screen belongs to, set by ScreenManager.AddScreen.
        /// </summary>
        public ScreenManager ScreenManager { get; set; }

        /// <summary>
        /// Alpha of the fade-in, from 0 when the screen is added up to 255.
        /// </summary>
        public float TransitionAlpha { get; private set; }

        #endregion

        #region Initialization

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Advances the fade-in. Called for every screen, whether it has focus or not.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                      bool coveredByOtherScreen)
        {
            float fStep = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / TransitionOnTime.TotalMilliseconds);
            TransitionAlpha = Math.Min(255, TransitionAlpha + fStep * 255);
        }

        /// <summary>
        /// Called only for the topmost screen, while the window is active.
        /// </summary>
        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        #endregion

        /// <summary>
        /// Removes the screen from its manager.
        /// </summary>
        public void ExitScreen()
        {
            ScreenManager.RemoveScreen(this);
        }
    }
}
