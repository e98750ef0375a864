/*
 * Names three local database tables, implicitly numbered 0, 1 and 2.
 */
namespace RenbeBex.LocalDB
{
    public enum LocalDBTables
    {
        UserLocalInfo,
        DeviceLocalInfo,
        LocalNote
    }
}
