/*
 * Android entry activity that starts Xamarin.Forms and loads the shared App. Rotation and
 * screen-size changes are declared handled, so they do not recreate the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace LanreBex.Droid
{
    [Activity(Label = "LanreBex", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// The running activity, whose window the keyboard helper works on.
        /// </summary>
        internal static MainActivity Current;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set before Forms.Init and LoadApplication, so code that runs while the app starts
            // can already reach it.
            Current = this;

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
