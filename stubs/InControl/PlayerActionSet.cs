// Stand-in for the InControl library, written from its callers: player actions bound to keys, the mouse
// and pad controls. An action's value each update is the largest of its bindings' values.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    /// <summary>
    /// Each set adds itself to InputManager when constructed and is updated there once a frame,
    /// after the pads, until Destroy takes it out. An update reads from the set's Device, or from
    /// the active pad when Device is null. It commits every action as the largest of its bindings'
    /// values, which is 0 for an action with no bindings. It then commits the two-axis actions from
    /// the values their four actions now hold.
    /// </summary>
    public class PlayerActionSet
    {
        readonly List<PlayerAction> actions = new List<PlayerAction>();
        readonly List<PlayerTwoAxisAction> twoAxisActions = new List<PlayerTwoAxisAction>();

        protected PlayerActionSet()
        {
            InputManager.AddActionSet(this);
        }

        // The pad whose controls the InputControlType bindings read; null means InputManager.ActiveDevice.
        public InputDevice Device { get; set; }

        public PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name);
            actions.Add(action);
            return action;
        }

        public PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX,
            PlayerAction negativeY, PlayerAction positiveY)
        {
            var action = new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY);
            twoAxisActions.Add(action);
            return action;
        }

        // Stops updating this set.
        public void Destroy()
        {
            InputManager.RemoveActionSet(this);
        }

        internal void Update()
        {
            var device = Device ?? InputManager.ActiveDevice;
            foreach (var action in actions)
                action.Update(device);
            foreach (var action in twoAxisActions)
                action.Update();
        }
    }

    public class PlayerAction : OneAxisInputControl
    {
        readonly List<Func<InputDevice, float>> bindings = new List<Func<InputDevice, float>>();

        internal PlayerAction(string name)
        {
            Name = name;
        }

        public string Name { get; }

        // Several keys make one chord: it reads 1 while all of them are held.
        public void AddDefaultBinding(params Key[] keys)
        {
            var codes = Array.ConvertAll(keys, key => Enum.Parse<KeyCode>(key.ToString()));
            bindings.Add(_ => Array.TrueForAll(codes, Input.GetKey) ? 1f : 0f);
        }

        public void AddDefaultBinding(Mouse mouse)
        {
            switch (mouse)
            {
                case Mouse.LeftButton: bindings.Add(_ => Input.GetMouseButton(0) ? 1f : 0f); break;
                case Mouse.RightButton: bindings.Add(_ => Input.GetMouseButton(1) ? 1f : 0f); break;
                case Mouse.PositiveX: bindings.Add(_ => Math.Max(0f, Input.GetAxis("Mouse X"))); break;
                case Mouse.NegativeX: bindings.Add(_ => Math.Max(0f, -Input.GetAxis("Mouse X"))); break;
                case Mouse.PositiveY: bindings.Add(_ => Math.Max(0f, Input.GetAxis("Mouse Y"))); break;
                case Mouse.NegativeY: bindings.Add(_ => Math.Max(0f, -Input.GetAxis("Mouse Y"))); break;
            }
        }

        public void AddDefaultBinding(InputControlType control)
        {
            bindings.Add(device => device.GetControl(control).Value);
        }

        internal void Update(InputDevice device)
        {
            float value = 0f;
            foreach (var binding in bindings)
                value = Math.Max(value, binding(device));
            Commit(value);
        }
    }

    // X = right - left, Y = up - down, from the four actions it was made of.
    public class PlayerTwoAxisAction : TwoAxisInputControl
    {
        readonly PlayerAction negativeX, positiveX, negativeY, positiveY;

        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX,
            PlayerAction negativeY, PlayerAction positiveY)
        {
            this.negativeX = negativeX;
            this.positiveX = positiveX;
            this.negativeY = negativeY;
            this.positiveY = positiveY;
        }

        internal void Update()
        {
            Commit(positiveX.Value - negativeX.Value, positiveY.Value - negativeY.Value);
        }
    }
}
