// Stand-in for the phone's screen: starts the real App on the stand-in platform and lets a person
// drive its pages with typed commands, one a line (see the README). Alerts print their title and
// message; one that asks takes its answer from the next line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanreBexHost
{
    /// <summary>
    /// Runs the app's pages in a console: Main installs the platform services and alert handler,
    /// shows the main page, then runs each input line on MainThread and drains it with RunUntilIdle
    /// before reading the next line, so an alert raised by a command takes the following line as
    /// its answer. Show swaps the current page and hooks focus requests on every element. Find,
    /// Print and Execute look up controls by StyleId, and a name of the form id#row reaches the
    /// first Entry in that row of a CollectionView, whose row views Rows builds from the item
    /// template and caches.
    /// </summary>
    class Program
    {
        static Page page;
        static VisualElement focused;
        static readonly Dictionary<CollectionView, (IEnumerable source, List<View> views)> rows = new Dictionary<CollectionView, (IEnumerable, List<View>)>();

        static void Main()
        {
            // On a phone the app's personal folder always exists.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            MainThread main = new MainThread();
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<LanreBex.IKeyboardHelper, KeyboardHelper>();
            MessagingCenter.Subscribe<Page, AlertArguments>(main, Page.AlertSignalName, (sender, args) => Alert(args));

            MainThread.Run(() => Show(new LanreBex.App().MainPage));
            main.RunUntilIdle();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Echo(line);
                MainThread.Run(() => Execute(line.Trim()));
                main.RunUntilIdle();
            }
        }

        static void Echo(string line)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
        }

        static void Alert(AlertArguments args)
        {
            Console.WriteLine("ALERT " + args.Title + ": " + Escape(args.Message) + " [" + (args.Accept == null ? args.Cancel : args.Accept + "/" + args.Cancel) + "]");
            if (args.Accept == null)
            {
                args.SetResult(false);
                return;
            }
            string answer = Console.ReadLine();
            if (answer != null)
            {
                Echo(answer);
            }
            args.SetResult(answer != null && answer.Trim().Equals(args.Accept, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Puts a page on the screen; a NavigationPage shows its current page, each page pushed, and
        /// its first page again when the app goes back to it.
        /// </summary>
        static void Show(Page next)
        {
            if (next is NavigationPage nav)
            {
                nav.IsPlatformEnabled = true;
                nav.Pushed += (sender, e) => Show(e.Page);
                nav.PoppedToRoot += (sender, e) => Show(nav.CurrentPage);
                next = nav.CurrentPage;
            }
            page?.SendDisappearing();
            page = next;
            focused = null;
            Console.WriteLine("== " + next.GetType().Name + " ==");
            Watch(next);
            next.DescendantAdded += (sender, e) => Watch(e.Element);
            next.IsPlatformEnabled = true;
            next.SendAppearing();
        }

        static IEnumerable<Element> Tree(Element element)
        {
            yield return element;
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                foreach (Element e in Tree(child))
                {
                    yield return e;
                }
            }
        }

        static void Watch(Element element)
        {
            foreach (VisualElement ve in Tree(element).OfType<VisualElement>())
            {
                ve.FocusChangeRequested += FocusRequested;
            }
        }

        /// <summary>
        /// Grants the code's own Focus() to an entry that is enabled and on screen, as a touch
        /// screen does; the entry that had focus loses it first.
        /// </summary>
        static void FocusRequested(object sender, VisualElement.FocusRequestArgs args)
        {
            VisualElement ve = (VisualElement)sender;
            if (!args.Focus)
            {
                if (ve == focused)
                {
                    Leave();
                }
                args.Result = true;
                return;
            }
            if (!(ve is InputView) || !Shown(ve))
            {
                return;
            }
            Leave();
            focused = ve;
            ((IVisualElementController)ve).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            args.Result = true;
        }

        static void Leave()
        {
            VisualElement was = focused;
            if (was != null)
            {
                focused = null;
                ((IVisualElementController)was).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }
        }

        static bool Visible(VisualElement ve)
        {
            for (Element e = ve; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

        static bool Shown(VisualElement ve)
        {
            return Visible(ve) && ve.IsEnabled;
        }

        /// <summary>
        /// The views of a CollectionView's items, made from its template and kept while its items
        /// stay the same.
        /// </summary>
        static List<View> Rows(CollectionView cv)
        {
            List<object> items = cv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (!rows.TryGetValue(cv, out var known) || known.source != cv.ItemsSource || known.views.Count != items.Count)
            {
                known = (cv.ItemsSource, items.Select(item =>
                {
                    View view = (View)cv.ItemTemplate.CreateContent();
                    view.Parent = cv;
                    view.BindingContext = item;
                    Watch(view);
                    return view;
                }).ToList());
                rows[cv] = known;
            }
            return known.views;
        }

        static VisualElement Find(string name)
        {
            string[] parts = name.Split('#');
            VisualElement found = Tree(page).OfType<VisualElement>().FirstOrDefault(e => e.StyleId == parts[0]);
            if (found is CollectionView cv && parts.Length > 1)
            {
                List<View> views = Rows(cv);
                int row = int.Parse(parts[1]);
                return row < views.Count ? Tree(views[row]).OfType<Entry>().FirstOrDefault() : null;
            }
            return found;
        }

        static string Text(Element e)
        {
            switch (e)
            {
                case Entry entry:
                    return string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.Text;
                case Label label:
                    // A label with no text shows only its colour.
                    return string.IsNullOrEmpty(label.Text) && label.BackgroundColor != Color.Default ? "(" + label.BackgroundColor.ToHex() + ")" : label.Text ?? "";
                case Button button:
                    return button.Text;
                case ImageButton image:
                    return (image.Source as FileImageSource)?.File;
                case Switch sw:
                    return sw.IsToggled ? "on" : "off";
                case Picker picker:
                    return (picker.SelectedIndex < 0 ? "(" + picker.Title + ")" : picker.Items[picker.SelectedIndex]) + " items: " + string.Join(", ", picker.Items);
                default:
                    return null;
            }
        }

        static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? "")
            {
                sb.Append(c == '\n' ? "\\n" : c >= '\ue000' && c <= '\uf8ff' ? "\\u" + ((int)c).ToString("X4") : c.ToString());
            }
            return sb.ToString();
        }

        static void Print()
        {
            Console.WriteLine("== " + page.GetType().Name + " ==");
            foreach (VisualElement ve in Tree(page).OfType<VisualElement>().Where(e => e.StyleId != null && Visible(e)))
            {
                string kind = ve.GetType().Name + (ve.IsEnabled ? "" : ", disabled") + (ve == focused ? ", focused" : "");
                string text = Text(ve);
                if (ve is CollectionView cv)
                {
                    List<View> views = Rows(cv);
                    Console.WriteLine(ve.StyleId + " [" + kind + "]: " + views.Count + " rows");
                    for (int i = 0; i < views.Count; i++)
                    {
                        Console.WriteLine("  #" + i + ": " + string.Join(" | ", Tree(views[i]).Select(Text).Where(t => t != null).Select(Escape)));
                    }
                }
                else if (text != null)
                {
                    Console.WriteLine(ve.StyleId + " [" + kind + "]: " + Escape(text));
                }
            }
        }

        static void Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 3);
            VisualElement target = words.Length > 1 ? Find(words[1]) : null;

            if (words[0] == "show")
            {
                Print();
            }
            else if (words[0] == "leave")
            {
                Leave();
            }
            else if (words[0] == "wake")
            {
                // The screen goes off and on again: Android sends the page Disappearing and
                // Appearing once more.
                page.SendDisappearing();
                page.SendAppearing();
            }
            else if (target == null || !Shown(target))
            {
                Console.WriteLine("ERROR: no enabled control named " + (words.Length > 1 ? words[1] : "") + " on screen");
            }
            else if (words[0] == "tap" && target is IButtonController button)
            {
                button.SendClicked();
            }
            else if (words[0] == "type" && target is Entry entry && entry.Focus())
            {
                if (!string.IsNullOrEmpty(entry.Text))
                {
                    entry.Text = "";
                }
                foreach (char c in words.Length > 2 ? words[2] : "")
                {
                    entry.Text = (entry.Text ?? "") + c;
                }
            }
            else if (words[0] == "erase" && target is Entry field && field.Focus())
            {
                for (int n = words.Length > 2 ? int.Parse(words[2]) : 1; n > 0 && !string.IsNullOrEmpty(field.Text); n--)
                {
                    field.Text = field.Text.Substring(0, field.Text.Length - 1);
                }
            }
            else if (words[0] == "toggle" && target is Switch sw)
            {
                sw.IsToggled = !sw.IsToggled;
            }
            else if (words[0] == "pick" && target is Picker picker && words.Length > 2)
            {
                picker.SelectedIndex = int.Parse(words[2]);
            }
            else
            {
                Console.WriteLine("ERROR: can't " + line);
            }
        }
    }
}
