/*
 * A pallet placed at a rack location, tied to its session through Token, with lot and location
 * stored as free text.
 */
namespace LanreBex.Model
{
    public class Rackpallet
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        [SQLite.MaxLength(25)]
        public string Token { get; set; }
        [SQLite.MaxLength(15)]
        public string Palletid { get; set; }
        public int Qty_boxes { get; set; }
        public string lot { get; set; }
        public string location { get; set; }
    }
}
