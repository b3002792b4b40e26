#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace BelteRo
{
    /// <summary>
    /// Keeps the stack of screens: updates them all, hands the input to the
    /// topmost one and draws them from the bottom up.
    /// </summary>
    class ScreenManager : DrawableGameComponent
    {
        #region Fields

        List<GameScreen> screens = new List<GameScreen>();
        InputState input = new InputState();
        SpriteBatch spriteBatch;

        // 图形设备就绪后才能加载资源
        bool isInitialized;

        #endregion

        #region Properties

        /// <summary>
        /// A sprite batch shared by all the screens.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Loads the content of the screens added before the graphics device was ready.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            isInitialized = true;

            foreach (GameScreen screen in screens)
                screen.LoadContent();
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
                screen.UnloadContent();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime)
        {
            input.Update();

            GameScreen[] current = GetScreens();
            foreach (GameScreen screen in current)
            {
                bool bTop = (screen == current[current.Length - 1]);
                screen.Update(gameTime, !bTop || !Game.IsActive, !bTop);
            }

            if (Game.IsActive && screens.Count > 0)
                screens[screens.Count - 1].HandleInput(input);
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in GetScreens())
                screen.Draw(gameTime);
        }

        #endregion

        #region Public Methods

        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;

            if (isInitialized)
                screen.LoadContent();

            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
                screen.UnloadContent();

            screens.Remove(screen);
        }

        /// <summary>
        /// A copy of the screens, bottom first, so that callers may add or remove screens while they walk it.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        #endregion
    }
}
