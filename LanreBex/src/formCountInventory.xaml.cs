/*
 * Collects scanned pallet identifiers into an in-memory table, looks up each pallet's box count
 * and shows running totals of pallets and boxes. When the pallet entry loses focus, a valid
 * identifier is looked up and added as a row. The create button then registers an inventory header
 * and sends one batch of INSERT statements built from every collected row. The table, token and
 * totals are fields shared by these handlers, and the table's columns are set up in OnAppearing
 * before any pallet can be added.
 */
using System;
using System.Data;
using System.Linq;
using Xamarin.Forms;

namespace LanreBex
{
    public partial class formCountInventory : ContentPage
    {
        string token;
        string id_real_inventory;
        /// <summary>
        /// Running totals shown in the labels; both grow together, and only when a pallet with a
        /// positive box count is added.
        /// </summary>
        int qty_pallets = 0;
        int qty_boxes_total = 0;
        /// <summary>
        /// Passed to setRealInventory and also written as parent_reference on every detail row.
        /// </summary>
        string reference = "real_inventory";
        string query;
        DataRow row;
        DataTable dt = new DataTable();
        bool read_mode;
        public formCountInventory()
        {

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            csFunctions cs = new csFunctions();
            token = cs.getTokenString();
            // The column check stops a repeat appearance of the page from adding columns again,
            // which DataTable rejects for duplicate names.
            if (dt.Columns.Count == 0)
            {
                dt.Columns.Add("id_pallet");
                dt.Columns.Add("token");
                dt.Columns.Add("qty_boxes");
            }
            // Each appearance turns read mode back on, so focus returns to the pallet entry after
            // each read until the switch turns it off.
            read_mode = true;

        }

        private void txtpallet_Unfocused(object sender, FocusEventArgs e)
        {
            btnCreate.IsEnabled = true;
            String xpallet = txtpallet.Text;
            // Null text counts as length 0.
            int num_carcters = xpallet == null ? 0 : xpallet.Length;
            if (txtpallet.Text != "")
            {
                csEntityInventory cs = new csEntityInventory();
                // Only identifiers of 8 or 9 characters are looked up; other input stays in the
                // entry without an alert.
                if (num_carcters == 8 || num_carcters == 9)
                {
                    try
                    {
                        int xqty_boxes = cs.getPalletQtyBoxes(txtpallet.Text);
                        // A count of zero or less adds nothing and leaves the entry as it is. For
                        // example, totals of 30 boxes on 2 pallets plus a 12-box pallet become 42
                        // and 3.
                        if (xqty_boxes > 0)
                        {
                            row = dt.NewRow();
                            row["id_pallet"] = xpallet;
                            row["token"] = token;
                            row["qty_boxes"] = xqty_boxes;
                            dt.Rows.Add(row);

                            qty_boxes_total = qty_boxes_total + xqty_boxes;
                            qty_pallets = qty_pallets + 1;
                            txtpallet.Text = "";
                            lblQtyBoxes.Text = qty_boxes_total.ToString();
                            lblQtyPallets.Text = qty_pallets.ToString();

                        }
                    }
                    catch (Exception ex)
                    {
                        DisplayAlert("Error", "Somthing wrong when try to save pallet. " + ex.Message, "Ok");
                        txtpallet.Text = "";
                        txtpallet.Focus();
                    }
                }
            }
            if (read_mode)
            {
                txtpallet.Focus();
            }

        }

        /// <summary>
        /// Doubles backslashes first, then single quotes, so O'Neil becomes O''Neil; null comes
        /// back unchanged.
        /// </summary>
        private static string escapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void btnCreate_Clicked(object sender, EventArgs e)
        {
            btnCreate.IsEnabled = false;
            String xid_pallets = null;
            // Each row's share of the progress, e.g. 4 rows give 25.0%, 50.0%, 75.0%, 100.0%; with
            // no rows the check below skips all work.
            double xprogress_percent = 100d / Convert.ToDouble(dt.Rows.Count);
            double xprogress_count = 0;
            String xqty_boxes = null;
            if (dt.Rows.Count > 0)
            {
                csEntityInventory cs = new csEntityInventory();
                try
                {
                    // The header is created first because its id is written into every detail
                    // statement.
                    id_real_inventory = cs.setRealInventory(txtdescription.Text, reference, token);
                    lblProgress.IsVisible = true;
                    query = null;
                    foreach (DataRow row in dt.Rows)
                    {
                        xid_pallets = row["id_pallet"].ToString();
                        token = row["token"].ToString();
                        xqty_boxes = row["qty_boxes"].ToString();
                        // Statements are appended to one string, each ending in "; ", so a single
                        // call sends the whole batch.
                        query = query + "INSERT bbapp_real_inventory_details (id_pallet,token,quantity_boxes,id_real_inventory,parent_reference) VALUES ('" + escapeSql(xid_pallets) + "','" + escapeSql(token) + "','" + escapeSql(xqty_boxes) + "','" + escapeSql(id_real_inventory) + "','" + escapeSql(reference) + "'); ";
                        xprogress_count = xprogress_count + xprogress_percent;
                        lblProgress.Text = xprogress_count.ToString("0.0") + "%";
                    }
                    cs.setRealInventoryDetails(query);
                    lblProgress.Text = "100.0%";
                    // After a successful save the inputs are disabled and the create button stays
                    // off, so no further pallets can be added.
                    txtpallet.IsEnabled = false;
                    txtdescription.IsEnabled = false;
                }
                catch (Exception ex)
                {
                    DisplayAlert("Error", ex.Message, "OK");
                    // On failure the button is enabled again so the save can be retried.
                    btnCreate.IsEnabled = true;
                    lblProgress.BackgroundColor = Color.Red;
                    lblProgress.Text = "Database error, please check your connection.";

                }

            }
        }

        private void switchBarCode_Toggled(object sender, ToggledEventArgs e)
        {
            // Sets read_mode, which the unfocused handler checks to decide whether to refocus the
            // entry.
            if (switchBarCode.IsToggled)
            {
                lblReadMode.Text = "ON";
                read_mode = true;
            }
            else
            {
                lblReadMode.Text = "OFF";
                read_mode = false;
            }
        }
    }
}
