namespace RenbeBex.CustomRender
{
    //
    // Summary:
    //     A list of possible return key types on the keyboard.
    public enum ReturnKeyTypes
    {
        //
        // Summary:
        //     The default setting for the return key.
        Default = 0,
        //
        // Summary:
        //     Go.
        Go = 1,
        //
        // Summary:
        //     Google.
        Google = 2,
        //
        // Summary:
        //     Join.
        Join = 3,
        //
        // Summary:
        //     Next.
        Next = 4,
        //
        // Summary:
        //     Route.
        Route = 5,
        //
        // Summary:
        //     Search.
        Search = 6,
        //
        // Summary:
        //     Send.
        Send = 7,
        //
        // Summary:
        //     Yahoo.
        Yahoo = 8,
        //
        // Summary:
        //     Done.
        Done = 9,
        //
        // Summary:
        //     Emergency Call.
        EmergencyCall = 10,
        //
        // Summary:
        //     Continue.
        Continue = 11
    }
}
