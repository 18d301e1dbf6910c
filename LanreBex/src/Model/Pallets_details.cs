/*
 * One product line on a pallet, holding label fields such as lot, size, quality and box count.
 * token and pallet_id tie the line to its session and its pallet, and Status false keeps it out of
 * the queries for active rows.
 */
namespace LanreBex.Model
{
    public class Pallets_details
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int id { get; set; }

        [SQLite.MaxLength(25)]
        public string token { get; set; }

        [SQLite.MaxLength(15)]
        public string pallet_id { get; set; }

        public int qty_boxes { get; set; }
        public double weight { get; set; }
        public string product { get; set; }

        [SQLite.MaxLength(50)]
        public string lot { get; set; }

        [SQLite.MaxLength(15)]
        public string size { get; set; }

        [SQLite.MaxLength(15)]
        public string quality { get; set; }

        [SQLite.MaxLength(15)]
        public string packing { get; set; }

        [SQLite.MaxLength(15)]
        public string brand { get; set; }

        public int id_product { get; set; }
        public bool Status { get; set; }
    }
}
