// Stand-in for the InControl library, written from its callers: a control's value and its
// pressed/released edges, which last for exactly one InputManager.Update.
using System;

namespace InControl
{
    public class OneAxisInputControl
    {
        // A control counts as pressed once its value is at least this far from zero.
        public const float PressThreshold = 0.5f;

        public float Value { get; private set; }
        public bool IsPressed { get; private set; }
        public bool WasPressed { get; private set; }
        public bool WasReleased { get; private set; }

        // Takes this update's value; WasPressed/WasReleased say whether IsPressed changed with it.
        internal void Commit(float value)
        {
            bool was = IsPressed;
            Value = value;
            IsPressed = Math.Abs(value) >= PressThreshold;
            WasPressed = IsPressed && !was;
            WasReleased = !IsPressed && was;
        }

        public static implicit operator float(OneAxisInputControl control)
        {
            return control == null ? 0f : control.Value;
        }
    }

    // A control of an InputDevice.
    public class InputControl : OneAxisInputControl
    {
        public InputControlType Target { get; }

        internal InputControl(InputControlType target)
        {
            Target = target;
        }
    }

    public class TwoAxisInputControl
    {
        public float X { get; private set; }
        public float Y { get; private set; }

        internal void Commit(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
