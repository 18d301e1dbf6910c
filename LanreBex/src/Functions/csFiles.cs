/*
 * Keeps small text files in the user's Documents folder: a configuration text, an inventory status
 * value, and a data file that grows by one line per call. Every method builds its path from the
 * same folder and a fixed file name, so the files persist between runs and methods that use the
 * same name constant work on the same file. Reads return null when the file is missing instead of
 * throwing.
 */
using System;
using System.Data;
using System.IO;

namespace LanreBex.Functions
{
    public class csFiles
    {
        /// <summary>
        /// Resolved once, when the class is first used.
        /// </summary>
        static string DEFAULTPATH = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        static string CONFIG = "BlueBerryConfigFile"; //Configuration File.
        static string DATA_FILE = "data_file"; //Data file.
        /// <summary>
        /// Only data_file_exists reads this name, and no method in this class writes the header
        /// file.
        /// </summary>
        static string DATA_FILE_H = "data_file_header"; //Data file header.
        static string ISTATUS = "istatus";

        public static void SaveText(string data)
        {
            string path = Path.Combine(DEFAULTPATH, CONFIG);

            if (File.Exists(path)) //If the file exists, it will be overwritten.
            {
                File.Delete(path);
            }

            File.WriteAllText(path, data);
        }

        public static string ReadText()
        {
            string path = Path.Combine(DEFAULTPATH, CONFIG);

            if (!File.Exists(path))
            {
                return null;
            }

            return File.ReadAllText(path);
        }

        public static string get_inventory_status()
        {
            string path = Path.Combine(DEFAULTPATH, ISTATUS);

            if (!File.Exists(path))
            {
                return null;
            }

            return File.ReadAllText(path);
        }

        public static void set_inventory_status(string data)
        {
            string path = Path.Combine(DEFAULTPATH, ISTATUS);

            if (File.Exists(path)) //If the file exists, it will be overwritten.
            {
                File.Delete(path);
            }

            File.WriteAllText(path, data);
        }

        public static void Convert_DataTable_To_File(DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                }
            }
        }

        public static string get_data_file_name()
        {
            return Path.Combine(DEFAULTPATH, DATA_FILE);
        }

        public static bool create_data_file()
        {
            string path = Path.Combine(DEFAULTPATH, DATA_FILE);

            if (!File.Exists(path)) //If the file doesn't exist, it will be create.
            {
                // Create returns an open stream; disposing it at once releases the handle so the
                // next write can open the file.
                File.Create(path).Dispose();

                return true;
            }

            return false;
        }

        public static void set_data_to_file(string str)
        {
            string path = Path.Combine(DEFAULTPATH, DATA_FILE);

            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }

            // AppendText writes at the end, so each call adds one line and keeps the earlier
            // lines.
            using (StreamWriter sw = File.AppendText(path))
            {
                sw.WriteLine(str);
            }
        }

        public static bool data_file_exists()
        {
            string path = Path.Combine(DEFAULTPATH, DATA_FILE);
            string path_h = Path.Combine(DEFAULTPATH, DATA_FILE_H);

            // The result depends only on the header file. When that file is missing, the empty
            // data file is created if it is absent and false is returned.
            if (File.Exists(path_h))
            {
                return true;
            }
            else
            {
                create_data_file();

                return false;
            }
        }

        public static bool delete_data_file()
        {
            try
            {
                string path = Path.Combine(DEFAULTPATH, DATA_FILE);

                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                return true;
            } catch {
                return false;
            }
        }
    }
}
