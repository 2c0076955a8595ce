// Stand-in for the InControl library, written from its callers: the attached pads, the active one, and the
// once-a-frame update (called by the InControlManager component, as in Unity).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();
        static readonly List<PlayerActionSet> actionSets = new List<PlayerActionSet>();
        static InputDevice activeDevice;

        public static event Action<InputDevice> OnDeviceDetached;

        // In attach order. Indexing past Count throws, as an IList does.
        public static IList<InputDevice> Devices { get; } = new ReadOnlyCollection<InputDevice>(devices);

        // The pad used most recently (the last attached until one is used); InputDevice.Null when none is attached.
        public static InputDevice ActiveDevice => activeDevice ?? InputDevice.Null;

        // Host side.
        public static void AttachDevice(InputDevice device)
        {
            if (device == null || devices.Contains(device)) return;
            devices.Add(device);
            activeDevice = device;
        }

        public static void DetachDevice(InputDevice device)
        {
            if (!devices.Remove(device)) return;
            device.Release();
            if (activeDevice == device)
                activeDevice = devices.Count > 0 ? devices[devices.Count - 1] : null;
            OnDeviceDetached?.Invoke(device);
        }

        // Once a frame: commit every pad's controls, pick the active pad, then update every live action set.
        public static void Update()
        {
            foreach (var device in devices.ToArray())
                if (device.Update())
                    activeDevice = device;
            foreach (var set in actionSets.ToArray())
                set.Update();
        }

        // A clean start for a host or a test: no pads, no action sets, no listeners.
        public static void Reset()
        {
            devices.Clear();
            actionSets.Clear();
            activeDevice = null;
            OnDeviceDetached = null;
        }

        internal static void AddActionSet(PlayerActionSet set) { actionSets.Add(set); }
        internal static void RemoveActionSet(PlayerActionSet set) { actionSets.Remove(set); }
    }
}
