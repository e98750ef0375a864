namespace RenbeBex.Enums
{
    /// <summary>The home page's tabs, by their index in _TabsContainer.</summary>
    public enum Tabs
    {
        Menu = 0,
        CompleteProfile = 1,
        Account = 2,
        Services = 3,
        Home = 4
    }
}
