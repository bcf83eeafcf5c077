// Stand-in for Rewired: players whose actions the host presses by name. The scene's InputManager
// hands the actions pressed since the last frame to each player's delegates once a frame; a delegate
// whose object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public enum UpdateLoopType
    {
        Update
    }

    public struct InputActionEventData
    {
        public string actionName;
    }

    public class Player
    {
        readonly List<Action<InputActionEventData>> _delegates = new List<Action<InputActionEventData>>();
        readonly List<string> _pressed = new List<string>(), _down = new List<string>();

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop)
        {
            _delegates.Add(callback);
        }

        /// <summary>True on the frame that hands the action on, and on that frame only.</summary>
        public bool GetButtonDown(string actionName) => _down.Contains(actionName);

        /// <summary>The host's press of an action.</summary>
        public void Press(string actionName)
        {
            _pressed.Add(actionName);
        }

        internal void InputUpdate()
        {
            _down.Clear();
            _down.AddRange(_pressed);
            _pressed.Clear();
            _delegates.RemoveAll(d => d.Target is UnityEngine.Object o && o == null);
            foreach (var action in _down)
            {
                foreach (var d in _delegates.ToArray())
                    d(new InputActionEventData { actionName = action });
            }
        }
    }

    public class PlayerHelper
    {
        internal readonly Dictionary<int, Player> all = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId)
        {
            if (!all.ContainsKey(playerId))
                all[playerId] = new Player();
            return all[playerId];
        }
    }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
    }

    public class InputManager : MonoBehaviour
    {
        private void Update()
        {
            foreach (var player in ReInput.players.all.Values)
                player.InputUpdate();
        }
    }
}
