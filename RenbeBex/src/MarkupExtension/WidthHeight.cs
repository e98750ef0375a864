/*
 * Picks width or height, implicitly valued 0 and 1.
 */
namespace RenbeBex.MarkupExtension
{
    public enum WidthHeight
    {
        Width,
        Height,
    }
}
