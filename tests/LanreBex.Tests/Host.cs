using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LanreBex.clases.Entity;
using Xunit;

// The jobs share one database and the company row, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreBex.Tests
{
    /// <summary>
    /// Runs the app on the stand-in host, as a person would, and puts rows into the company
    /// database.
    /// </summary>
    static class Host
    {
        static readonly Random random = new Random();

        /// <summary>
        /// A new phone: an empty personal folder, with this device's UUID saved unless told not to.
        /// </summary>
        public static string NewPhone(bool registered = true)
        {
            string home = Path.Combine(Path.GetTempPath(), "lanrebex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            if (registered)
            {
                File.WriteAllText(Path.Combine(home, "Documents", "BlueBerryConfigFile"), "ABCDE-FGHIJ-KLMNO");
            }
            return home;
        }

        public static string Run(string phone, params string[] lines)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "LanreBexHost.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.Environment["HOME"] = phone;
            start.Environment.Remove("XDG_DOCUMENTS_DIR");
            using (Process host = Process.Start(start))
            {
                host.StandardInput.Write(string.Concat(lines.Select(line => line + "\n")));
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                Assert.True(host.WaitForExit(120000));
                Assert.DoesNotContain("ERROR", output);
                return output;
            }
        }

        /// <summary>
        /// A new number of the given length, for ids that must not meet another test's.
        /// </summary>
        public static string Number(int digits)
        {
            lock (random)
            {
                return random.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits) - 1).ToString();
            }
        }

        public static string Sql(string sql, params object[] values)
        {
            return csDataBase.execute(sql, values).ToString();
        }

        public static string Value(string sql, params object[] values)
        {
            return csDataBase.getValue(sql, values);
        }

        /// <summary>
        /// A pallet of one customer with one row per product: product key, description, boxes.
        /// </summary>
        public static string Pallet(string lot, params (string key, string description, int boxes)[] products)
        {
            string pallet = "T" + Number(7);
            string customer = Sql("INSERT INTO bbapp_customers (nombre) VALUES ('Fresh Foods')");
            foreach (var p in products)
            {
                Sql("INSERT INTO bbapp_inventory (id_pallet, product_key, descripcion, quantity_boxes, lot, id_customer) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", pallet, p.key, p.description, p.boxes, lot, customer);
            }
            return pallet;
        }
    }
}
