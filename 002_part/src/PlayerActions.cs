/*
 * Defines the game's input actions on top of InControl: a PlayerActionSet with named gamepad-style
 * buttons, three groups of four directions, and three two-axis actions built from those groups.
 * The constructor only creates and names the actions. One of the two static factories must then
 * attach default bindings, either keyboard and mouse or gamepad. Each factory returns a fresh set.
 * The two-axis actions take their values from the directional actions they were built from, so
 * binding a direction is enough to drive the matching axis.
 */
using InControl;

public class PlayerActions : PlayerActionSet
{
	public PlayerAction X;
    public PlayerAction Circle;
    public PlayerAction Triangle;
    public PlayerAction Square;
    public PlayerAction Start;

	public PlayerAction Select;
    public PlayerAction Pad;

	public PlayerAction R1;
	public PlayerAction R2;
	public PlayerAction L1;
	public PlayerAction L2;
	public PlayerAction L3;
	public PlayerAction R3;

	/// <summary>
	/// Primary directions: both factories bind these, and Rotate combines them.
	/// </summary>
	public PlayerAction Left;
	public PlayerAction Right;
	public PlayerAction Up;
	public PlayerAction Down;

	/// <summary>
	/// Right-stick directions: only the joystick factory binds them, so RotateRight stays at zero
	/// in a keyboard set.
	/// </summary>
	public PlayerAction RLeft;
	public PlayerAction RRight;
	public PlayerAction RUp;
	public PlayerAction RDown;

    /// <summary>
    /// Mouse-motion directions: only the keyboard factory binds them, so MouseMove stays at zero in
    /// a joystick set.
    /// </summary>
    public PlayerAction MLeft;
    public PlayerAction MRight;
    public PlayerAction MUp;
    public PlayerAction MDown;

	public PlayerTwoAxisAction Rotate;
    public PlayerTwoAxisAction RotateRight;
    public PlayerTwoAxisAction MouseMove;

    /// <summary>
    /// Creates every action and registers it with the set under its name, with no bindings, so a
    /// set made by this constructor alone reacts to no input until bindings are added.
    /// </summary>
    public PlayerActions()
    {
        X = CreatePlayerAction("X");
        Circle = CreatePlayerAction("Circle");
        Triangle = CreatePlayerAction("Triangle");
        Square = CreatePlayerAction("Square");
        Start = CreatePlayerAction("Start");
        Select = CreatePlayerAction("Select ");
        Pad = CreatePlayerAction("Pad");
        R1 = CreatePlayerAction("R1");
        R2 = CreatePlayerAction("R2");
        L1 = CreatePlayerAction("L1");
        L2 = CreatePlayerAction("L2");
        L3 = CreatePlayerAction("L3");
        R3 = CreatePlayerAction("R3");
        Left = CreatePlayerAction("Left");
        Right = CreatePlayerAction("Right");
        Up = CreatePlayerAction("Up");
        Down = CreatePlayerAction("Down");
        RLeft = CreatePlayerAction("RLeft");
        RRight = CreatePlayerAction("RRight");
        RUp = CreatePlayerAction("RUp");
        RDown = CreatePlayerAction("RDown");

        MLeft = CreatePlayerAction("MLeft");
        MRight = CreatePlayerAction("MRight");
        MUp = CreatePlayerAction("MUp");
        MDown = CreatePlayerAction("MDown");

        // The argument order is negative X, positive X, negative Y, positive Y, so holding Right
        // and Up pushes both axes of Rotate toward positive.
        Rotate = CreateTwoAxisPlayerAction( Left, Right, Down, Up );
        RotateRight = CreateTwoAxisPlayerAction(RLeft, RRight, RDown, RUp );
        MouseMove = CreateTwoAxisPlayerAction(MLeft, MRight, MDown, MUp);
    }
		
	
	public static PlayerActions CreateWithKeyboardBindings()
	{
		var actions = new PlayerActions();
        actions.X.AddDefaultBinding(Key.Space);
        actions.Circle.AddDefaultBinding(Key.E);
        actions.Triangle.AddDefaultBinding(Key.Escape);
        actions.Square.AddDefaultBinding(Key.Q);
		actions.Start.AddDefaultBinding( Key.Return );
		// R1 and R2 share the left mouse button, so one click fires both. L1 gets two bindings,
		// the right mouse button here and LeftAlt below, and either one triggers it.
		actions.R1.AddDefaultBinding(Mouse.LeftButton);
        actions.R2.AddDefaultBinding(Mouse.LeftButton);
        actions.L1.AddDefaultBinding(Mouse.RightButton);
        actions.L2.AddDefaultBinding(Key.LeftShift);
        actions.L1.AddDefaultBinding(Key.LeftAlt);
        actions.Pad.AddDefaultBinding(Key.Tab);
        actions.L3.AddDefaultBinding(Key.LeftControl);
        actions.R3.AddDefaultBinding(Key.RightControl);

		actions.Up.AddDefaultBinding( Key.W );
		actions.Down.AddDefaultBinding( Key.S );
		actions.Left.AddDefaultBinding( Key.A );
		actions.Right.AddDefaultBinding( Key.D );

		// The arrow keys are added alongside WASD, so each direction answers to two keys.
		actions.Up.AddDefaultBinding( Key.UpArrow );
		actions.Down.AddDefaultBinding( Key.DownArrow );
		actions.Left.AddDefaultBinding( Key.LeftArrow );
		actions.Right.AddDefaultBinding( Key.RightArrow );

        // Mouse movement drives MouseMove: upward motion feeds MUp and so the positive Y side of
        // the axis.
        actions.MUp.AddDefaultBinding(Mouse.PositiveY);
        actions.MDown.AddDefaultBinding(Mouse.NegativeY);
        actions.MLeft.AddDefaultBinding(Mouse.NegativeX);
        actions.MRight.AddDefaultBinding(Mouse.PositiveX);
       

        return actions;
	}
	
	
	public static PlayerActions CreateWithJoystickBindings()
	{
		var actions = new PlayerActions();
        actions.X.AddDefaultBinding(InputControlType.Action1);
        actions.Circle.AddDefaultBinding(InputControlType.Action2);
        actions.Triangle.AddDefaultBinding(InputControlType.Action4);
        actions.Square.AddDefaultBinding(InputControlType.Action3);

        actions.Start.AddDefaultBinding(InputControlType.Options);
		// Back is bound to both Select and Pad, so on a controller that reports Back, one press
		// triggers both actions.
		actions.Select.AddDefaultBinding( InputControlType.Select );
        actions.Select.AddDefaultBinding(InputControlType.Back);
        actions.Pad.AddDefaultBinding(InputControlType.TouchPadButton);
        actions.Pad.AddDefaultBinding(InputControlType.Back);
        actions.R1.AddDefaultBinding(InputControlType.RightBumper);
        actions.R2.AddDefaultBinding(InputControlType.RightTrigger);
        actions.L1.AddDefaultBinding(InputControlType.LeftBumper);
        actions.L2.AddDefaultBinding(InputControlType.LeftTrigger);
        actions.L3.AddDefaultBinding(InputControlType.LeftStickButton);
        actions.R3.AddDefaultBinding(InputControlType.RightStickButton);

		actions.Up.AddDefaultBinding( InputControlType.LeftStickUp );
		actions.Down.AddDefaultBinding( InputControlType.LeftStickDown );
		actions.Left.AddDefaultBinding( InputControlType.LeftStickLeft );
		actions.Right.AddDefaultBinding( InputControlType.LeftStickRight );

        actions.RUp.AddDefaultBinding( InputControlType.RightStickUp );
        actions.RDown.AddDefaultBinding(InputControlType.RightStickDown);
        actions.RLeft.AddDefaultBinding( InputControlType.RightStickLeft);
        actions.RRight.AddDefaultBinding(InputControlType.RightStickRight);

		// The D-pad is bound to the same actions as the left stick, so Rotate reads either one.
		actions.Up.AddDefaultBinding( InputControlType.DPadUp );
		actions.Down.AddDefaultBinding( InputControlType.DPadDown );
		actions.Left.AddDefaultBinding( InputControlType.DPadLeft );
		actions.Right.AddDefaultBinding( InputControlType.DPadRight );

		return actions;
	}
}
