namespace RenbeBex.CustomRender
{
    //
    // Summary:
    //     Defines constants that specify the border style for a text box.
    public enum TextBorderStyle : long
    {
        //
        // Summary:
        //     The Control.BorderStyle property displays the default border style.
        None = 0,
        //
        // Summary:
        //     The Control.BorderStyle property displays a single line border around a System.Windows.Forms.TextBox
        //     control.
        Line = 1,
        //
        // Summary:
        //     The Control.BorderStyle property displays a raised inset border around a System.Windows.Forms.TextBox
        //     control.
        Bezel = 2,
        //
        // Summary:
        //     The Control.BorderStyle property displays a rounded rectangle border.
        RoundedRect = 3
    }
}
