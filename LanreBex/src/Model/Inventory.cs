/*
 * One row per inventory session, with an AutoIncrement id; token is capped at 25 characters, the
 * length of a generated session token.
 */
using SQLite;

namespace LanreBex.Model
{
    public class Inventory
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        [MaxLength(25)]
        public string token { get; set; }
        [MaxLength(150)]
        public string description { get; set; }
        public int boxes_total { get; set; }
        public int pallets_total { get; set; }
        public int weight_total { get; set; }
        public bool Status { get; set; }
    }
}
