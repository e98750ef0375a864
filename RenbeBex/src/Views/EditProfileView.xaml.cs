/*
 * Profile sections that can be edited, implicitly numbered 0 to 3.
 */
namespace RenbeBex.Views
{
    public enum DataEditType
    {
        Communication,
        Education,
        Bank,
        Parent,
    }
}
