// Stand-in for the InControl library, written from its callers: the enums, with the values the game uses
// (plus the stick axes and Command, so a host can set every control an InputDevice exposes).
namespace InControl
{
    // Names match UnityEngine.KeyCode, which is how a Key binding reads the keyboard.
    public enum Key
    {
        A, D, E, Q, S, W,
        Space, Return, Escape, Tab,
        LeftShift, LeftAlt, LeftControl, RightControl,
        UpArrow, DownArrow, LeftArrow, RightArrow,
    }

    public enum Mouse
    {
        LeftButton, RightButton,
        PositiveX, NegativeX, PositiveY, NegativeY,
    }

    public enum InputControlType
    {
        Action1, Action2, Action3, Action4,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftBumper, RightBumper, LeftTrigger, RightTrigger,
        LeftStickButton, RightStickButton,
        LeftStickX, LeftStickY, RightStickX, RightStickY,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight,
        Options, Select, Back, TouchPadButton, Command,
    }
}
