// Stand-in for the InControl gamepad asset (not InControl): the attached gamepads and the controls pressed this frame.
// InputManager.Devices is empty unless a pad is attached (the host's `pad` command or a test).
using System.Collections.Generic;

namespace InControl
{
    public class InputControl
    {
        public bool IsPressed;
        public static implicit operator bool(InputControl c) { return c != null && c.IsPressed; }
    }

    public class InputDevice
    {
        public InputControl DPadUp = new InputControl(), DPadDown = new InputControl(), DPadLeft = new InputControl(), DPadRight = new InputControl(),
            LeftStickUp = new InputControl(), LeftStickDown = new InputControl(), LeftStickLeft = new InputControl(), LeftStickRight = new InputControl(),
            Action1 = new InputControl(), Action2 = new InputControl(), Action3 = new InputControl(), Action4 = new InputControl(),
            Command = new InputControl(), LeftBumper = new InputControl(), RightBumper = new InputControl(),
            LeftTrigger = new InputControl(), RightTrigger = new InputControl();
        public void Vibrate(float intensity) { }

        // the control of that InControl name (e.g. "Action1", "DPadDown"), or null
        public InputControl Control(string name)
        {
            System.Reflection.FieldInfo f = typeof(InputDevice).GetField(name);
            return f == null ? null : f.GetValue(this) as InputControl;
        }

        public void Release()
        {
            foreach (System.Reflection.FieldInfo f in typeof(InputDevice).GetFields())
                if (f.GetValue(this) is InputControl c) c.IsPressed = false;
        }
    }

    public static class InputManager
    {
        public static List<InputDevice> Devices = new List<InputDevice>();
    }
}
