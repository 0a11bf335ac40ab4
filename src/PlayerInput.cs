/*
 * Keeps one input record per controller, in the order the controllers are first used. Each frame
 * it adds the active device if it has no record yet, copies every device's sticks and buttons into
 * its record, and zeroes small stick movements. Other scripts fetch a record by player index, so a
 * player's index is the order in which their controller first became active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using InControl;

[System.Serializable]
public class PlayerInputData{
    /// <summary>
    /// The device is the key used to find this record and the source of all the fields below.
    /// </summary>
    public InputDevice device;
    public Vector2 leftStick;
    public Vector2 rightStick;
    public Vector2 dPad;
    public bool hasData = false;
    
    public bool xIsPressed;
    public bool circleIsPressed;
    public bool optionIsPressed;
}

public class PlayerInput : MonoBehaviour
{
    public List<PlayerInputData> controllers = new List<PlayerInputData>();
    public float deadZone = 0.5f;
    public Text debugText;

    /// <summary>
    /// An index outside the list, including a negative one, raises ArgumentOutOfRangeException,
    /// which turns into null. Callers check for null to tell that no controller has joined for that
    /// slot.
    /// </summary>
    public PlayerInputData GetInputForPlayer(int id)
    {
        try {
            return controllers[id];
        } catch (System.ArgumentOutOfRangeException) {
            return null;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }
    
    public PlayerInputData InputDeviceToPlayerInputData(InputDevice device)
    {
        foreach (var controller in controllers) 
        {
            if (controller.device == device)
            {
                return controller;
            }
        }

        return null;
    }

    // Update is called once per frame
    void Update()
    {
        InputDevice device = InputManager.ActiveDevice;

        // Only the active device is checked, so at most one new controller is added per frame. A
        // device named None is never added.
        if (device != null && device.Name != "None" && InputDeviceToPlayerInputData(device) == null)
        {
            PlayerInputData playerData = new PlayerInputData();
            playerData.device = device;
            controllers.Add(playerData);
        }

        if (debugText)
        {
            debugText.text = "";
        }

        foreach (PlayerInputData pid in controllers)
        {
            pid.leftStick = new Vector2(pid.device.LeftStick.X, pid.device.LeftStick.Y);
            pid.rightStick = new Vector2(pid.device.RightStick.X, pid.device.RightStick.Y);
            // Action1 and Action2 convert to their pressed state, so these fields are true on
            // every frame the button is held.
            pid.xIsPressed = pid.device.Action1;
            pid.circleIsPressed = pid.device.Action2;
            pid.optionIsPressed = pid.device.Command.IsPressed;

            
            // The dead zone applies to each stick's total length: (0.3, 0.3) has a length of about
            // 0.42, which is below 0.5, so it becomes zero.
            if (pid.leftStick.magnitude < deadZone)
            {
                pid.leftStick = new Vector2(0, 0);
            }

            if (pid.rightStick.magnitude < deadZone)
            {
                pid.rightStick = new Vector2(0, 0);
            }

            if (debugText)
            {
                debugText.text = debugText.text +
                    pid.device.Name + " left: " + pid.leftStick.ToString() +
                    ", right: " + pid.rightStick.ToString() + "\n";   
            }
        }
    }
}
