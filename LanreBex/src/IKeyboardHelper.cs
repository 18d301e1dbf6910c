/*
 * Lets callers hide the on-screen keyboard without knowing how that is done.
 */
namespace LanreBex
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
