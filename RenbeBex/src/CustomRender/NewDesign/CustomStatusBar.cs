/*
 * One-method contract that switches the status bar design by a boolean flag.
 */
namespace RenbeBex.CustomRender.NewDesign
{
    public interface CustomStatusBar
    {
        void ChangeStatusBarDesign(bool flag);
    }
}
