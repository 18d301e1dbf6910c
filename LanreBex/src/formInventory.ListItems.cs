/*
 * Declares nested, property-only row types inside the inventory page, each carrying pallet data as
 * plain strings with no logic of their own.
 */
using LanreBex.Fonts;
using MySqlConnector;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace LanreBex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class formInventory : ContentPage
    {

        /// <summary>
        /// Shares its shape with palletlist but is a separate type, so instances of one cannot be
        /// assigned to the other.
        /// </summary>
        public class palletlist1
        {
            public string pallet_id { get; set; }

        }
        public class palletlist
        {
            public string pallet_id { get; set; }

        }

        public class palletsadded
        {
            /// <summary>
            /// Quantities are stored as strings, so any arithmetic on them needs parsing first.
            /// </summary>
            public string pallet_id_ { get; set; }
            public string qty_products_ { get; set; }
            public string qty_boxes_ { get; set; }



        }


        /// <summary>
        /// Every field, including weight and qty, is a string, and nothing here validates format or
        /// range.
        /// </summary>
        public class palletlistp
        {
            public string pallet_id { get; set; }
            public string description { get; set; }
            public string lot { get; set; }
            public string weight { get; set; }
            public string size { get; set; }
            public string packing { get; set; }
            public string brand { get; set; }
            public string quality { get; set; }
            public string qty { get; set; }

        }

    }
}
