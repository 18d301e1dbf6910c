using Android.Content;
using Android.Views.InputMethods;
using LanreBex.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(KeyboardHelper))]
namespace LanreBex.Droid
{
    /// <summary>
    /// Closes the soft keyboard of the current activity; the focused view keeps its focus.
    /// </summary>
    public class KeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard()
        {
            var activity = MainActivity.Current;
            var focused = activity?.CurrentFocus;

            if (focused != null)
            {
                var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(focused.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
