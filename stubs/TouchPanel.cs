// Stand-in for the phone's touch screen (TouchPanel of Microsoft.Xna.Framework.Input.Touch).
// MonoGame DesktopGL feeds no touches, so the mouse's left button is taken as one finger:
// Pressed on the first frame it is down, Moved while it is held, Released on the frame it comes up.

namespace Microsoft.Xna.Framework.Input.Touch
{
    public static class TouchPanel
    {
        static bool wasDown;

        public static TouchCollection GetState()
        {
            MouseState mouse = Mouse.GetState();
            bool isDown = mouse.LeftButton == ButtonState.Pressed;
            Vector2 position = new Vector2(mouse.X, mouse.Y);

            TouchLocationState state;
            if (isDown)
                state = wasDown ? TouchLocationState.Moved : TouchLocationState.Pressed;
            else if (wasDown)
                state = TouchLocationState.Released;
            else
                state = TouchLocationState.Invalid;
            wasDown = isDown;

            if (state == TouchLocationState.Invalid)
                return new TouchCollection(new TouchLocation[0]);
            return new TouchCollection(new TouchLocation[] { new TouchLocation(0, state, position) });
        }
    }
}
