using System;
using System.Data;
using MySqlConnector;

namespace LanreBex.clases.Entity
{
    /// <summary>
    /// Connection to the company's MySQL database and the query plumbing shared by the entity
    /// classes. Values go in as @p0, @p1 ... in the order they are given.
    /// </summary>
    public class csDataBase
    {
        /// <summary>
        /// The one connection setting; by default the database server on this machine.
        /// </summary>
        public static string ConnectionString = "Server=localhost;Port=3306;Database=lanrebex;User ID=lanrebex;Password=lanrebex";

        static MySqlCommand newCommand(MySqlConnection con, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i.ToString(), values[i]);
            }
            return cmd;
        }

        /// <summary>
        /// Rows of the query, or null when it finds none.
        /// </summary>
        public static DataTable getDataTable(string sql, params object[] values)
        {
            DataTable dt = new DataTable();
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                using (MySqlDataReader reader = newCommand(con, sql, values).ExecuteReader())
                {
                    dt.Load(reader);
                }
            }
            return dt.Rows.Count > 0 ? dt : null;
        }

        /// <summary>
        /// First column of the first row, or null when there is no row or the value is NULL.
        /// </summary>
        public static string getValue(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                object value = newCommand(con, sql, values).ExecuteScalar();
                return value == null || value == DBNull.Value ? null : value.ToString();
            }
        }

        /// <summary>
        /// Runs one or more statements and returns the last id an insert made.
        /// </summary>
        public static long execute(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                MySqlCommand cmd = newCommand(con, sql, values);
                cmd.ExecuteNonQuery();
                return cmd.LastInsertedId;
            }
        }
    }
}
