using System;
using System.IO;
using LanreBex.Data;
using LanreBex.Functions;
using Xamarin.Forms;

namespace LanreBex
{
    public class App : Application
    {
        static sqlitehelper db;

        /// <summary>
        /// The local store for unfinished work, a file in the app's personal folder.
        /// </summary>
        public static sqlitehelper SQLiteDB
        {
            get
            {
                if (db == null)
                {
                    db = new sqlitehelper(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LanreBex.db3"));
                }
                return db;
            }
        }

        public App()
        {
            // The device must be registered with its UUID before the main menu is shown.
            if (csFiles.ReadText() == null)
            {
                MainPage = new formValidateInstance();
            }
            else
            {
                MainPage = new NavigationPage(new MainPage());
            }
        }
    }
}
