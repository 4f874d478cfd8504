// Stand-in for the Rewired input plug-in: a plain input source fed by the host program, written for this project.
using System;
using System.Collections.Generic;

namespace Rewired
{
    /// <summary>
    /// Entry point of the input system. The host program feeds one input state per action name,
    /// shared by every player, and calls HostNextFrame once at the start of each frame. What was fed
    /// becomes visible at the next HostNextFrame; a press (or release) fed since the previous frame
    /// reads as GetButtonDown (or GetButtonUp) for exactly that one frame, even if it was undone
    /// before the frame began. Axes keep their value until changed.
    /// </summary>
    public static class ReInput
    {
        internal sealed class ActionState
        {
            public bool fedPressed, pendingDown, pendingUp, held, pressed, down, up;
            public float fedAxis, axis;
            public bool FedActive => fedPressed || fedAxis != 0f;
        }

        private static readonly Dictionary<string, ActionState> actions = new Dictionary<string, ActionState>();
        private static readonly PlayerHelper playerHelper = new PlayerHelper();

        public static PlayerHelper players => playerHelper;

        /// <summary>Sets whether the button action is pressed (seen from the next HostNextFrame).</summary>
        public static void HostSetButton(string action, bool pressed) => Feed(action, s => s.fedPressed = pressed);

        /// <summary>Sets the axis action's value; it stays until changed (seen from the next HostNextFrame).</summary>
        public static void HostSetAxis(string action, float value) => Feed(action, s => s.fedAxis = value);

        /// <summary>Starts a new frame: publishes the fed state and the presses/releases since the last frame.</summary>
        public static void HostNextFrame()
        {
            foreach (ActionState s in actions.Values)
            {
                s.held = s.FedActive;
                s.pressed = s.fedPressed;
                s.axis = s.fedAxis;
                s.down = s.pendingDown;
                s.up = s.pendingUp;
                s.pendingDown = s.pendingUp = false;
            }
        }

        /// <summary>Forgets every fed action state and every player.</summary>
        public static void HostReset()
        {
            actions.Clear();
            playerHelper.Clear();
        }

        private static void Feed(string action, Action<ActionState> change)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            if (!actions.TryGetValue(action, out ActionState s)) actions[action] = s = new ActionState();
            bool was = s.FedActive;
            change(s);
            bool now = s.FedActive;
            if (now && !was) s.pendingDown = true;
            else if (!now && was) s.pendingUp = true;
        }

        internal static ActionState State(string action)
        {
            return action != null && actions.TryGetValue(action, out ActionState s) ? s : null;
        }

        /// <summary>Access to the players; a player is created the first time its id is asked for.</summary>
        public sealed class PlayerHelper
        {
            private readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            internal PlayerHelper() { }

            public Player GetPlayer(int playerId)
            {
                if (playerId < 0) return null;
                if (!byId.TryGetValue(playerId, out Player p)) byId[playerId] = p = new Player();
                return p;
            }

            internal void Clear() => byId.Clear();
        }
    }
}
