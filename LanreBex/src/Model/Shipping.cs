/*
 * One shipped product line of a pallet, using the same token and pallet_id limits as the other
 * models plus a product_key of up to 25 characters.
 */
namespace LanreBex.Model
{
    public class Shipping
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
