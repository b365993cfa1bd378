// Stand-in for the game's module base class and input: what a mod's module class calls. Not the game.
using System.Collections.Generic;

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        // Called by the game once a frame.
        protected internal virtual void OnApplicationTick(float dt)
        {
        }
    }
}

namespace TaleWorlds.InputSystem
{
    public enum InputKey { F9 }

    public static class Input
    {
        // The keys held down in the current frame; the launcher sets them.
        internal static readonly HashSet<InputKey> PressedKeys = new HashSet<InputKey>();

        public static bool IsKeyPressed(InputKey key) => PressedKeys.Contains(key);
    }
}
