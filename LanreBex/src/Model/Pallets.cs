/*
 * A pallet counted in a session, found by Token and Palletid in queries; setting Status to false
 * sets the pallet aside and keeps its row.
 */
namespace LanreBex.Model
{
    public class Pallets
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        [SQLite.MaxLength(25)]
        public string Token { get; set; }

        [SQLite.MaxLength(15)]
        public string Palletid { get; set; }

        public int Qty_products { get; set; }
        public int Qty_boxes { get; set; }
        public double Weight { get; set; }
        public bool Status { get; set; }
    }
}
