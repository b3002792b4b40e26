#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace BelteRo
{
    /// <summary>
    /// Reads the keyboard and the game pad once a frame for the screens.
    /// </summary>
    class InputState
    {
        #region Fields

        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[1];
        GamePadState lastGamePadState;

        public KeyboardState CurrentKeyboardState;
        KeyboardState lastKeyboardState;

        #endregion

        #region Properties

        /// <summary>
        /// The phone's Back: Escape, or a game pad's Back or Start, newly pressed this frame.
        /// </summary>
        public bool PauseGame
        {
            get
            {
                return (CurrentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape)) ||
                       IsNewButtonPress(Buttons.Back) ||
                       IsNewButtonPress(Buttons.Start);
            }
        }

        #endregion

        #region Methods

        public void Update()
        {
            lastKeyboardState = CurrentKeyboardState;
            lastGamePadState = CurrentGamePadStates[0];

            CurrentKeyboardState = Keyboard.GetState();
            CurrentGamePadStates[0] = GamePad.GetState(PlayerIndex.One);
        }

        bool IsNewButtonPress(Buttons button)
        {
            return CurrentGamePadStates[0].IsButtonDown(button) && lastGamePadState.IsButtonUp(button);
        }

        #endregion
    }
}
