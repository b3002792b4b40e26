using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

// One game window at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelteRo.Tests
{
    /// <summary>
    /// Runs the real game frame by frame and reaches the screens' private members.
    /// </summary>
    static class Play
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // 启动游戏并运行一帧: 图形设备就绪, 资源已加载
        public static BelteRoGame Start()
        {
            BelteRoGame game = new BelteRoGame();
            game.RunOneFrame();
            return game;
        }

        public static ScreenManager Screens(Game game)
        {
            return game.Components.OfType<ScreenManager>().Single();
        }

        public static void Frames(Game game, int nCount)
        {
            for (int i = 0; i < nCount; i++)
                game.RunOneFrame();
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Members).Invoke(target, args);
        }

        // 点击: 与 TouchPanel 的 Pressed 一样交给屏幕的 DealLeftUp
        public static void Tap(GameScreen screen, Vector2 pos)
        {
            Call(screen, "DealLeftUp", pos);
        }
    }
}
