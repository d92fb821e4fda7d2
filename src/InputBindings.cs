/*
 * Declares the enums for input handling. MouseButton lists mouse buttons and the two scroll
 * directions. BindingType names primary and secondary slots. Activity names the game actions,
 * grouped by prefix into general, debug and editor actions, with Reset and Help at the end.
 * Activity is the type argument of Input<Activity>, which PauseMenu queries through
 * IsActivityPressed.
 */
namespace BouncyCatIsBouncy
{
    internal enum MouseButton
    {
        None,
        LeftButton,
        RightButton,
        MiddleButton,
        Button4,
        Button5,
        ScrollUp,
        ScrollDown
    }

    internal enum BindingType
    {
        Primary,
        Secondary
    }

    internal enum Activity
    {
        Launch,
        Menu,
        
        Debug_Up,
        Debug_Down,
        Debug_Left,
        Debug_Right,
        Debug_ToggleControlledStep,
        Debug_Step,
        Debug_SingleStep,

        Editor_NewOBB,
        Editor_NewRadialBB,
        Editor_Delete,
        Editor_Interact,
        Editor_IncreaseRot,
        Editor_DecreaseRot,
        Editor_FineChange,
        Editor_IncreaseWidth,
        Editor_IncreaseHeight,
        Editor_DecreaseWidth,
        Editor_DecreaseHeight,
        Editor_Save,
        Editor_Load,

        Reset,
        Help
    }
}
