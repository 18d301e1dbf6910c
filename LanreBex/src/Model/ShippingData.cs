/*
 * Holds the same columns and limits as Shipping but maps to its own table, named after this class,
 * so rows stored in one are not seen in the other.
 */
namespace LanreBex.Model
{
    public class ShippingData
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int id { get; set; }
        [SQLite.MaxLength(25)]
        public string token { get; set; }
        [SQLite.MaxLength(15)]
        public string pallet_id { get; set; }
        [SQLite.MaxLength(25)]
        public string product_key { get; set; }
        public int qty_boxes { get; set; }
        public double weight { get; set; }
        public string product { get; set; }
    }
}
