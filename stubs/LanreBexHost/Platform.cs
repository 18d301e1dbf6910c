// Stand-in for the Xamarin.Forms platform (Android's renderers are not available here): the
// services Xamarin.Forms asks the platform for, the soft keyboard, and the UI thread with its
// queue of work.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanreBexHost
{
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != MainThread.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            MainThread.Current.Post(_ => action(), null);
        }

        public Assembly[] GetAssemblies()
        {
            // Xamarin.Forms.Xaml holds the loader of the app's embedded style sheets.
            Assembly.Load("Xamarin.Forms.Xaml");
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                case NamedSize.Caption: return 12;
                default: return 18;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(100, 20));
        }

        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// There is no soft keyboard on a console.
    /// </summary>
    class KeyboardHelper : LanreBex.IKeyboardHelper
    {
        public void HideKeyboard()
        {
        }
    }

    /// <summary>
    /// The UI thread: work posted to it waits in a queue until RunUntilIdle runs it. Async void
    /// handlers count as running until they finish.
    /// </summary>
    class MainThread : SynchronizationContext
    {
        public static new MainThread Current;
        public static Thread Thread;

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int operations;

        public MainThread()
        {
            Current = this;
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref operations);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
        }

        /// <summary>
        /// Runs queued work until nothing is queued or running for a moment (at most a minute).
        /// </summary>
        public void RunUntilIdle()
        {
            DateTime limit = DateTime.UtcNow.AddMinutes(1);
            int quiet = 0;

            while (DateTime.UtcNow < limit)
            {
                if (queue.TryTake(out Action action, 10))
                {
                    quiet = 0;
                    Run(action);
                }
                else if (Volatile.Read(ref operations) == 0 && ++quiet >= 3)
                {
                    return;
                }
            }
            Console.WriteLine("ERROR: the app is still busy");
        }

        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: " + ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
