using System;

namespace RenbeBex.CustomRender
{
    //
    // Summary:
    //     Defines constants that specify the on-screen keyboard you want displayed for picking
    //     with a ICustomEntry.
    [Flags]
    public enum InputType
    {
        //
        // Summary:
        //     The default input type for the current input method. Default text entry setting
        //     for the keyboard.
        None = 1,
        //
        // Summary:
        //     Keyboard for entering SA Mobile.
        SaudiMobile = 2,
        //
        // Summary:
        //     Keyboard for entering Mobile.
        Mobile = 4,

        //
        // Summary:
        //     Keyboard for entering a Phone.
        Phone = 8,
        //
        // Summary:
        //     Keyboard for entering Email address.
        Email = 16,
        //
        // Summary:
        //     Keyboard for entering Number.
        Number = 32,
        //
        // Summary:
        //     Keyboard for entering Percentage.
        Percentage = 64,
        //
        // Summary:
        //     Keyboard for entering English Input.
        EnglishInput = 128,
        //
        // Summary:
        //     Keyboard for entering Integer Number.
        IntegerNumber = 256,
    }
}
