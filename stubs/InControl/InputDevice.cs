// Stand-in for the InControl library, written from its callers: a pad. The host sets raw control values
// with SetControl; each InputManager.Update commits them, so a press shows as WasPressed for one update.
using System;

namespace InControl
{
    public class InputDevice
    {
        static readonly int count = Enum.GetValues(typeof(InputControlType)).Length;

        // What InputManager.ActiveDevice returns while no pad is attached: never updated, so all zero.
        // (Declared after count: static fields initialise in order.)
        public static readonly InputDevice Null = new InputDevice("None");

        readonly float[] raw = new float[count];
        readonly InputControl[] controls = new InputControl[count];

        public InputDevice(string name)
        {
            Name = name;
            for (int i = 0; i < count; i++)
                controls[i] = new InputControl((InputControlType)i);
        }

        public string Name { get; }

        public InputControl GetControl(InputControlType type) { return controls[(int)type]; }

        // Host side: buttons, triggers and stick directions take 0..1, the stick axes -1..1.
        // A stick can be set by its axis (LeftStickX) or by a direction (LeftStickLeft); both are combined.
        public void SetControl(InputControlType type, float value) { raw[(int)type] = value; }

        public InputControl Action1 => GetControl(InputControlType.Action1);
        public InputControl Action2 => GetControl(InputControlType.Action2);
        public InputControl Action3 => GetControl(InputControlType.Action3);
        public InputControl Action4 => GetControl(InputControlType.Action4);
        // Any menu button: Command itself, Options, Select or Back.
        public InputControl Command => GetControl(InputControlType.Command);
        public InputControl DPadUp => GetControl(InputControlType.DPadUp);
        public InputControl DPadDown => GetControl(InputControlType.DPadDown);
        public InputControl DPadLeft => GetControl(InputControlType.DPadLeft);
        public InputControl DPadRight => GetControl(InputControlType.DPadRight);
        public InputControl LeftBumper => GetControl(InputControlType.LeftBumper);
        public InputControl RightBumper => GetControl(InputControlType.RightBumper);
        public InputControl LeftTrigger => GetControl(InputControlType.LeftTrigger);
        public InputControl RightTrigger => GetControl(InputControlType.RightTrigger);
        public InputControl LeftStickButton => GetControl(InputControlType.LeftStickButton);
        public InputControl RightStickButton => GetControl(InputControlType.RightStickButton);
        public OneAxisInputControl LeftStickX => GetControl(InputControlType.LeftStickX);
        public OneAxisInputControl LeftStickY => GetControl(InputControlType.LeftStickY);
        public OneAxisInputControl RightStickX => GetControl(InputControlType.RightStickX);
        public OneAxisInputControl RightStickY => GetControl(InputControlType.RightStickY);

        float Raw(InputControlType type) { return raw[(int)type]; }

        float Axis(InputControlType axis, InputControlType positive, InputControlType negative)
        {
            return Math.Clamp(Raw(axis) + Raw(positive) - Raw(negative), -1f, 1f);
        }

        // Commits this update's values; returns true if any control went down (the device was used).
        internal bool Update()
        {
            var v = new float[count];
            for (int i = 0; i < count; i++)
                v[i] = Math.Clamp(raw[i], 0f, 1f);

            float lx = Axis(InputControlType.LeftStickX, InputControlType.LeftStickRight, InputControlType.LeftStickLeft);
            float ly = Axis(InputControlType.LeftStickY, InputControlType.LeftStickUp, InputControlType.LeftStickDown);
            float rx = Axis(InputControlType.RightStickX, InputControlType.RightStickRight, InputControlType.RightStickLeft);
            float ry = Axis(InputControlType.RightStickY, InputControlType.RightStickUp, InputControlType.RightStickDown);
            v[(int)InputControlType.LeftStickX] = lx;
            v[(int)InputControlType.LeftStickY] = ly;
            v[(int)InputControlType.RightStickX] = rx;
            v[(int)InputControlType.RightStickY] = ry;
            v[(int)InputControlType.LeftStickRight] = Math.Max(0f, lx);
            v[(int)InputControlType.LeftStickLeft] = Math.Max(0f, -lx);
            v[(int)InputControlType.LeftStickUp] = Math.Max(0f, ly);
            v[(int)InputControlType.LeftStickDown] = Math.Max(0f, -ly);
            v[(int)InputControlType.RightStickRight] = Math.Max(0f, rx);
            v[(int)InputControlType.RightStickLeft] = Math.Max(0f, -rx);
            v[(int)InputControlType.RightStickUp] = Math.Max(0f, ry);
            v[(int)InputControlType.RightStickDown] = Math.Max(0f, -ry);
            v[(int)InputControlType.Command] = Math.Max(
                Math.Max(v[(int)InputControlType.Command], v[(int)InputControlType.Options]),
                Math.Max(v[(int)InputControlType.Select], v[(int)InputControlType.Back]));

            bool used = false;
            for (int i = 0; i < count; i++)
            {
                controls[i].Commit(v[i]);
                used |= controls[i].WasPressed;
            }
            return used;
        }

        // On detach: every control reads zero with no edge left standing (hence two commits), since the
        // manager no longer updates this device but a player's action set may still hold it.
        internal void Release()
        {
            Array.Clear(raw);
            Update();
            Update();
        }
    }
}
