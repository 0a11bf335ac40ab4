// Stand-in for the InControl asset: gamepads whose sticks and buttons the host sets, read as the scripts read them.
using System;

namespace InControl
{
    public static class InputManager
    {
        // The device that last had input; the host may put a fresh "None" device back when it starts afresh
        public static InputDevice ActiveDevice = new InputDevice("None");
    }

    public class InputStick
    {
        public float X, Y;
    }

    public class InputButton
    {
        public bool IsPressed;

        public static implicit operator bool(InputButton button)
        {
            return button.IsPressed;
        }
    }

    public class InputDevice
    {
        public readonly string Name;
        public readonly InputStick LeftStick = new InputStick(), RightStick = new InputStick();
        public readonly InputButton Action1 = new InputButton(), Action2 = new InputButton(), Command = new InputButton();
        float leftMotor, rightMotor;

        public InputDevice(string name)
        {
            Name = name;
        }

        // Sets one control (LeftX, LeftY, RightX, RightY, Action1, Action2 or Command), which makes this the active device
        public void Set(string control, float value)
        {
            switch (control)
            {
                case "LeftX": LeftStick.X = value; break;
                case "LeftY": LeftStick.Y = value; break;
                case "RightX": RightStick.X = value; break;
                case "RightY": RightStick.Y = value; break;
                case "Action1": Action1.IsPressed = value != 0; break;
                case "Action2": Action2.IsPressed = value != 0; break;
                case "Command": Command.IsPressed = value != 0; break;
                default: throw new ArgumentException("No control named " + control);
            }
            InputManager.ActiveDevice = this;
        }

        // Writes a line when the motors' speeds change
        public void Vibrate(float leftMotor, float rightMotor)
        {
            if (leftMotor != this.leftMotor || rightMotor != this.rightMotor)
            {
                Console.WriteLine(Name + " vibrates " + leftMotor + ", " + rightMotor);
            }
            this.leftMotor = leftMotor;
            this.rightMotor = rightMotor;
        }
    }
}
