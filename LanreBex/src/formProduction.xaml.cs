/*
 * Runs a production-capture screen. The operator looks up a repack and confirms it, then enters
 * scanned or typed codes one at a time, and save sends all collected rows as one batch of INSERT
 * statements. The repack lookup sets id_repack, the quality picker sets quality, and each pallet
 * code sets id_pallet. Every later person code is recorded with whichever three values are current
 * at that moment, so the repack, a pallet and a quality should be chosen before person codes are
 * entered. Rows build up in the in-memory table dt until save turns them into SQL text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MySql.Data.MySqlClient;
using SQLite;

namespace LanreBex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formProduction : ContentPage
    {
        string token;
        /// <summary>
        /// Shown in lblQtyPallets and lblQtyBoxes; this page only ever increments them and never
        /// resets them.
        /// </summary>
        int Qty_Pallets;
        int Qty_Boxes;
        string id_pallet, id_repack;
        DataRow row;
        /// <summary>
        /// When true, the entry box takes focus back after each read, so the next scan lands in it.
        /// </summary>
        Boolean read_mode;
        /// <summary>
        /// Holds the quality rows with "descripcion" and "color" columns, kept so the picker
        /// handler can look up the colour for the chosen description.
        /// </summary>
        DataTable dtcolor = new DataTable();
        string quality;
        /// <summary>
        /// Rows waiting to be saved; its columns are only created in btnConfirm_Clicked.
        /// </summary>
        DataTable dt = new DataTable();


        public formProduction()
        {
            InitializeComponent();
            csEntityProduction production = new csEntityProduction();
            List<string> qualityList = new List<string>();
            // Picker items are the descripcion values in table order; when the call returns null
            // the picker gets no items.
            dtcolor = production.getQualityList();

            if (dtcolor != null)
            {
                foreach (DataRow rw in dtcolor.Rows)
                {
                    qualityList.Add(rw["descripcion"].ToString());
                }

                pickerQuality.ItemsSource = qualityList;
            }
            

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            csFunctions functions = new csFunctions();
            token = functions.getTokenString();
        }

        private void btnFindRepackUnfocused(object sender, FocusEventArgs e)
        {
            
        }

        private void btnFindRepack_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtRepackNumber.Text))
            {
                csEntityProduction repack = new csEntityProduction();
                DataTable repackinfo = repack.getRepackInformacion(txtRepackNumber.Text.Trim());

                if (repackinfo != null && repackinfo.Rows.Count > 0)
                {
                    // When several rows come back, the label and id_repack end up holding the last
                    // row's values.
                    foreach (DataRow rw in repackinfo.Rows)
                    {
                        lblRepackInformation.Text = "Repack#: " + rw["id"].ToString() + "\nDate: " + rw["date"].ToString() + "\nReference: " + rw["lots"].ToString();
                        id_repack = rw["id"].ToString();
                    }
                    // Confirm is only offered after a lookup has found at least one row.
                    btnConfirm.IsEnabled = true;
                    btnConfirm.IsVisible = true;
                }
                else
                {
                    lblRepackInformation.Text = "No records found.";
                }
                
            }
            else
            {
                lblRepackInformation.Text = "Type a repack number.";
            }
        }

        private void btnConfirm_Clicked(object sender, EventArgs e)
        {
            btnFindRepack.IsVisible = false;
            btnConfirm.IsVisible = false;
            gridQty.IsVisible = true;
            txtReadData.IsVisible = true;
            txtReadData.IsEnabled = true;
            btnConfirm.IsVisible = false;
            pickerQuality.IsVisible = true;
            lblQualitycolor.IsVisible = true;
            txtReadData.Focus();
            txtRepackNumber.IsVisible = false;
            lblHeader.Text = "Type or scan PalletID or ReID";

            // Columns are added here, and the entry box only becomes visible here, so rows are
            // never added before this step.
            dt.Columns.Add("id_repack");
            dt.Columns.Add("id_pallet");
            dt.Columns.Add("id_person");
            dt.Columns.Add("quality");
            read_mode = true; // Default barcode read mode
        }

        private void txtReadData_Unfocused(object sender, FocusEventArgs e)
        {
            int len = 0;
            string id_person = null;
            try
            {
                if (txtReadData.Text != "")
                {
                    id_person = txtReadData.Text.Trim();
                    len = id_person.Length;

                    // Text length decides the kind of code. A trimmed "PAL0012" (7 characters)
                    // becomes the current pallet, while "417" (3 characters) is treated as a
                    // person ID and adds a row.
                    if (len > 5) // PalletID
                    {
                        id_pallet = id_person;
                        Qty_Pallets++;
                        id_person = null;
                        lblQtyPallets.Text = Qty_Pallets.ToString();
                    }
                    else // Person ID
                    {
                        // The row copies the current repack, pallet and quality; if no pallet has
                        // been read yet, id_pallet is null in it.
                        row = dt.NewRow();
                        row["id_repack"] = id_repack;
                        row["id_pallet"] = id_pallet;
                        row["id_person"] = id_person;
                        row["quality"] = quality;
                        dt.Rows.Add(row);
                        Qty_Boxes++;
                        lblQtyBoxes.Text = Qty_Boxes.ToString();
                    }

                    // Clearing the box means the next unfocus with no new input skips the
                    // empty-text branch instead of recording the same code again.
                    txtReadData.Text = "";
                    btnSave.IsVisible = true;
                }
                
            }
            catch (Exception ex)
            {
                // The alert is shown only when text was actually read.
                if (len != 0)
                {
                    DisplayAlert("Error", ex.Message, "Ok");
                }
            }
            if (read_mode)
            {
                txtReadData.Focus();
            }
            
        }

        /// <summary>
        /// Doubles every backslash and then every single quote, so O'Neil\ becomes O''Neil\\; null
        /// is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void btnSave_Clicked(object sender, EventArgs e)
        {
            btnSave.IsEnabled = false;
            string id_pallet = null;
            string id_person = null;
            string id_repack = null;
            string quality = null;

            string sql = null;
            // Each row's share of 100 percent; with 4 rows each adds 25, and the label reads
            // 25.0%, 50.0%, 75.0% and 100.0%.
            double total = 100 / Convert.ToDouble(dt.Rows.Count);
            double progress = 0;
            
            lblProgress.IsVisible = true;

            foreach (DataRow row in dt.Rows)
            {
                // Cells that were set to null hold DBNull, whose ToString gives an empty string,
                // so they are written as ''.
                id_pallet = EscapeSql(row["id_pallet"].ToString());
                id_person = EscapeSql(row["id_person"].ToString());
                id_repack = EscapeSql(row["id_repack"].ToString());
                quality = EscapeSql(row["quality"].ToString());

                // All statements are appended into one string, separated by semicolons, and sent
                // in a single call below.
                sql = sql + "INSERT INTO bbapp_production_details (id_pallet,id_repack,id_person,quality) VALUES ('" + id_pallet + "','" + id_repack + "','" + id_person + "','" + quality + "'); ";
                progress = progress + total;
                lblProgress.Text = progress.ToString("0.0") + "%";
            }

            // The entry box stays disabled after both success and failure, so no more codes can be
            // added once a save starts.
            txtReadData.IsEnabled = false;

            csEntityProduction production = new csEntityProduction();

            try
            {
                production.setDataProduction(sql);
                lblProgress.Text = "100.0%";
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "OK");
                // Save is enabled again only on failure, so a batch that succeeded cannot be sent
                // a second time from the button.
                btnSave.IsEnabled = true;
            }

        }

        private void switchBarCode_Toggled(object sender, ToggledEventArgs e)
        {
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

        private void pickerQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            string quality_name = pickerQuality.SelectedItem.ToString();
            string hex = "";
           
            // If several rows share the description, the last match sets the colour.
            foreach(DataRow row in dtcolor.Rows)
            {
                if (row["descripcion"].ToString() == quality_name)
                {
                    hex = row["color"].ToString();
                }
            }

            Color clr = Color.FromHex(hex);
            lblQualitycolor.BackgroundColor = clr;
            // Only rows added after this change get the new quality; rows already in dt keep the
            // value they were given.
            quality = quality_name;
        }
    }
}
