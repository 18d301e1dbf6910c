/*
 * Pairs pallets with rack locations by scanning codes into one entry field, and keeps a running
 * list of the pairings on screen and in the app's SQLite store. Each scan is handled when the
 * entry loses focus: a code starting with "r:" is looked up as a location, and anything else as a
 * pallet. Once both a pallet and a free rack are held, the pallet is assigned to that location and
 * recorded. In Clear mode a rack scan frees that location instead. The table dtPallets mirrors the
 * stored rows and feeds the list, which is redrawn newest first after each change; on appearing,
 * stored rows can be resumed or wiped.
 */
using LanreBex.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanreBex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formRackPallet : ContentPage
    {

        /// <summary>
        /// Display pattern read from company settings and used to format each location in the list;
        /// while it is null, OnAppearing shows an alert and does no other setup.
        /// </summary>
        private string location_pattern;

        int location_id = 1;
        /// <summary>
        /// id_pallet holds the record's "id" column and is what setLocation receives; pallet_id
        /// holds the "id_pallet" column, which is shown and saved. loc is the value returned by
        /// getLocation, and location_data is the raw "r:" scan.
        /// </summary>
        string id_pallet, pallet_id, loc, lot;

        int qty_pallets, qty_boxes_total;
        /// <summary>
        /// Set by a good pallet scan and by a free rack scan. The assignment runs once both are
        /// true, in either scan order, and both are reset afterwards.
        /// </summary>
        bool ctrl_pallet, ctrl_rack;

        /// <summary>
        /// Current mode of the action button, "Scan" or "Clear"; set_actions keeps it and the
        /// button text in step.
        /// </summary>
        string action = "Scan";

        /// <summary>
        /// Pairings of this session, one row per pallet id. Rows are never accepted, so they stay
        /// in Added state and Delete in saveData removes them outright.
        /// </summary>
        DataTable dtPallets = new DataTable();
        int qty_boxes;
        string location_data;

        DataRow prow;

        bool pallets_found;

        /// <summary>
        /// While true, the next unfocus puts focus back on the entry and then turns this off; the
        /// bar code switch also sets it.
        /// </summary>
        bool read_mode = true;


        public formRackPallet()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IKeyboardHelper>().HideKeyboard();

            csEntityCompany company = new csEntityCompany();

            location_pattern = company.GetLocationPatern();

            if (location_pattern == null)
            {
                DisplayAlert("Houston, We have a problem.", "Please setup the pattern for locations in settings", "Ok");
            }
            else
            {
                // Columns are added only on the first appearance, because the table outlives
                // repeated appearances and adding a column name twice throws.
                if (dtPallets.Columns.Count == 0)
                {
                    dtPallets.Columns.Add("pallet_id");
                    dtPallets.Columns.Add("lot");
                    dtPallets.Columns.Add("qty_boxes");
                    dtPallets.Columns.Add("location");
                }

                // The page appears again each time the screen comes back on; it starts in Scan
                // mode then too.
                btnActionInputData.Text = "";
                // The button text was just emptied, so set_actions takes its else branch and the
                // page always starts in Scan mode.
                set_actions();

                txtpallet.Focus();
                read_mode = true;

                look_for_previus_data();
            }
        }

        void set_actions()
        {

            // Toggles by reading the button's own text: "Scan" switches to Clear mode with the
            // delete icon and a red button. Anything else, including the empty text set in
            // OnAppearing, switches to Scan mode.
            if (btnActionInputData.Text == "Scan")
            {
                action = "Clear";
                lblIconInputDataScan.IsVisible = false;
                lblIconInputDataDelete.IsVisible = true;
                btnActionInputData.BackgroundColor = Color.Red;
            }
            else
            {
                action = "Scan";
                lblIconInputDataScan.IsVisible = true;
                lblIconInputDataDelete.IsVisible = false;                
                btnActionInputData.BackgroundColor = Color.DodgerBlue;
            }
            btnActionInputData.Text = action;
        }

        private void txtpallet_Unfocused(object sender, FocusEventArgs e)
        {
            string data;
            int count;
            DataTable dt;
            csEntityInventory objinventory;


            // Empty text skips all scan handling but still reaches the refocus step at the end.
            if (txtpallet.Text != "" && txtpallet.Text != null)
            {

                data = txtpallet.Text;
                count = data.Length;

                if (!data.StartsWith("r:"))
                {


                    // A code of 8 or 9 characters is used directly as the pallet id; one longer
                    // than 10 is parsed by csFunctions first. Lengths below 8 and exactly 10 match
                    // neither branch, so the text stays in the entry and no state changes.
                    if (count >= 8 && count < 10)
                    {

                        lblInformation.IsVisible = false;

                        objinventory = new csEntityInventory();
                        dt = objinventory.getPalletDetails(data);
                        if (dt != null)
                        {
                            // If several rows come back, the fields keep the values of the last
                            // one. Convert.ToInt32 throws on a non-numeric quantity or location.
                            foreach (DataRow row in dt.Rows)
                            {
                                id_pallet = row["id"].ToString();
                                pallet_id = row["id_pallet"].ToString();
                                qty_boxes = Convert.ToInt32(row["quantity_boxes"].ToString());
                                lot = row["lot"].ToString();
                                location_id = Convert.ToInt32(row["id_location"]);
                            }

                            txtpallet.Text = "";
                            ctrl_pallet = true;
                            lblPalletIDScanned.Text = "Pallet:" + pallet_id;
                        }
                        else
                        {
                            txtpallet.Text = "";
                            DisplayAlert("Warning", "Pallet id not found.", "OK");
                            ctrl_pallet = false;
                        }
                    }
                    else if (count > 10)
                    {
                        csFunctions objfn = new csFunctions();

                        // data_processing must run before getPalletID, which returns the id taken
                        // from the parsed code.
                        objfn.data_processing(data);


                        pallet_id = objfn.getPalletID();
                        objinventory = new csEntityInventory();
                        dt = objinventory.getPalletDetails(pallet_id);

                        if (dt != null)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                id_pallet = row["id"].ToString();
                                qty_boxes = Convert.ToInt32(row["quantity_boxes"].ToString());
                                lot = row["lot"].ToString();
                                location_id = Convert.ToInt32(row["id_location"]);
                            }

                            txtpallet.Text = "";
                            ctrl_pallet = true;
                            lblPalletIDScanned.Text = "Pallet:" + pallet_id;
                        }
                        else
                        {
                            txtpallet.Text = "";

                            DisplayAlert("Houston we have a problem", "Pallet id not found.", "OK");
                            ctrl_pallet = false;
                        }
                    }

                }
                else
                {

                    csEntityLocations objloc = new csEntityLocations();

                    string location = objloc.getLocation(data);


                    if (location != null)
                    {
                        // Gives the pallet occupying the location, or null when it is free.
                        string occupedwith = objloc.validateLocation(data);

                        if (action == "Clear")
                        {
                            objinventory = new csEntityInventory();
                            // In Clear mode the location is freed even if nothing occupies it. A
                            // list entry is written only when there was an occupant; it uses the
                            // occupant's id, lot "Cleared" and zero boxes, so it replaces that
                            // pallet's earlier row.
                            objinventory.setFreeLocationFromInventory(location);

                            txtpallet.Text = "";
                            if(occupedwith != null)
                            {
                                saveData(occupedwith, "Cleared", data, 0);
                            }
                            action = "Scan";

                            // The button text is still "Clear" here, so set_actions switches back
                            // to Scan mode. Each press of the button allows one clear.
                            set_actions();
                        }
                        else
                        {
                            if (occupedwith == null)
                            {
                                // Drops the two-character "r:" prefix for the label, so "r:A0102"
                                // shows as "Rack:A0102".
                                lblRackScanned.Text = "Rack:" + data.Substring(2, count - 2);

                                location_data = data;
                                loc = location;
                                txtpallet.Text = "";
                                ctrl_rack = true;
                            }
                            else
                            {
                                txtpallet.Text = "";
                                // An occupied rack leaves ctrl_rack as it was, so a rack accepted
                                // earlier stays held.
                                DisplayAlert("Warning", "Location " + data + " is occuped by " + occupedwith, "Ok");
                            }

                        }


                    }
                    else
                    {
                        DisplayAlert("Warning", "Location not found", "OK");
                        ctrl_rack = false;
                        txtpallet.Text = "";
                    }

                }

                // The pairing completes on whichever scan comes second. For example, a pallet scan
                // sets ctrl_pallet, and a later free rack scan sets ctrl_rack and runs this block.
                if (ctrl_rack == true && ctrl_pallet == true)
                {

                    objinventory = new csEntityInventory();
                    objinventory.setLocation(id_pallet, loc);

                    // The arguments are taken before the fields are cleared below, so the reset
                    // does not reach the saved row.
                    saveData(pallet_id, lot, location_data, qty_boxes);

                    ctrl_pallet = false;
                    ctrl_rack = false;
                    lblInformation.Text = "Pallet stored correctly.";
                    pallet_id = null; loc = null; lot = null; location_data = null;
                    qty_boxes = 0;
                    lblPalletIDScanned.Text = "";
                    lblRackScanned.Text = "";
                }

            }

            if (read_mode == true)
            {
                txtpallet.Focus();
                read_mode = false;
            }

        }


        /// <summary>
        /// Replaces any table row for the same pallet id with a new row at the end, writes the
        /// pairing to the store and redraws the list. It is async void, so callers cannot await it,
        /// and failures surface only as the alert below.
        /// </summary>
        private async void saveData(string palletid, string lot, string location, int qty_boxes)
        {

            bool idexists = false;
            int count = 0, idposition = 0;

            // Records the position of the last row with this id. One delete is enough because each
            // save leaves at most one row per id.
            foreach (DataRow row in dtPallets.Rows)
            {
                if (palletid == row["pallet_id"].ToString())
                {
                    idexists = true;
                    idposition = count;
                }
                count++;
            }

            if (idexists)
            {
                dtPallets.Rows[idposition].Delete();
            }

            Rackpallet objrackpallet = new Rackpallet()
            {
                Palletid = palletid,
                location = location,
                lot = lot,
                Qty_boxes = qty_boxes
            };

            try
            {
                prow = dtPallets.NewRow();
                prow["pallet_id"] = palletid;
                prow["qty_boxes"] = qty_boxes;
                prow["location"] = location;
                prow["lot"] = lot;

                dtPallets.Rows.Add(prow);
                // The row is in the table before the write; if the write throws, the catch shows
                // the error and the list is not redrawn.
                await App.SQLiteDB.SaveRackPalletAsync(objrackpallet);

                // A fresh list is needed because ReversePopulateProductsOnPallet only appends to
                // dgPallets.
                dgPallets = new List<rpalletlist>();
                ReversePopulateProductsOnPallet(dtPallets);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Houston, We have a problem!", "ErrCod.302. " + ex.Message, "Ok");
            }
        }


        public IList<rpalletlist> dgPallets { get; set; }

        /// <summary>
        /// Walks rows from last to first so the newest pairing is on top, formats each location
        /// with location_pattern and totals pallets and boxes. Cleared rows count as pallets with 0
        /// boxes. For example, rows of 10 and then 5 boxes list the 5 first and show "Boxes: 15"
        /// and "Pallets: 2". dgPallets must be non-null before the call.
        /// </summary>
        private void ReversePopulateProductsOnPallet(DataTable dtp)
        {
            int boxes = 0, pallets = 0;

            csFunctions objfn = new csFunctions();

            if (dtp != null)
            {
                for (int i = dtp.Rows.Count - 1; i >= 0; i--)
                {
                    dgPallets.Add(new rpalletlist
                    {
                        PID = dtp.Rows[i]["pallet_id"].ToString(),
                        Lot = dtp.Rows[i]["lot"].ToString(),
                        Qty = dtp.Rows[i]["qty_boxes"].ToString(),
                        Location = objfn.GetPatronDeUbicacion(location_pattern, dtp.Rows[i]["location"].ToString())
                    });

                    pallets++;
                    boxes = boxes + Convert.ToInt32(dtp.Rows[i]["qty_boxes"].ToString());
                }
            }
            else
            {
                // A null table gives one blank entry, and both totals stay 0.
                dgPallets.Add(new rpalletlist
                {
                    PID = null, Location = null, Lot = null, Qty = null
                });
            }

            lblQtyBoxes.Text = "Boxes: " + boxes.ToString();
            lblQtyPallets.Text = "Pallets: " + pallets.ToString();

            // The new list instance is assigned each time so the view picks up the rebuilt items.
            cvwDataProduct.ItemsSource = dgPallets;
        }


        async void look_for_previus_data()
        {

            List<Rackpallet> racks = await App.SQLiteDB.GetRackpallets();

            // Any stored row sets the flag; an empty store skips the prompt.
            foreach (Rackpallet rack in racks)
            {
                pallets_found = true;
            }

            if (pallets_found == true)
            {
                bool answer = await DisplayAlert("Warning!", "You have a previously data saved, do you want to continue?", "Yes", "No");


                if (answer)
                {
                    // Resumed rows go into dtPallets, so later scans of the same pallet replace
                    // them. The page appears again each time the screen comes back on, so the rows
                    // it already holds are replaced.
                    dtPallets.Rows.Clear();
                    foreach (Rackpallet p in racks)
                    {
                        prow = dtPallets.NewRow();

                        prow["pallet_id"] = p.Palletid;
                        prow["qty_boxes"] = p.Qty_boxes;
                        prow["location"] = p.location;
                        prow["lot"] = p.lot;

                        dtPallets.Rows.Add(prow);
                    }
                    dgPallets = new List<rpalletlist>();
                    ReversePopulateProductsOnPallet(dtPallets);
                }
                else
                {
                    // Answering No wipes every stored pairing; dtPallets keeps whatever rows it
                    // already has.
                    ClearAllInventory();
                }

            }
        }


        async void ClearAllInventory()
        {
            try
            {
                await App.SQLiteDB.ClearAllDataRackpallets();
                // The table is recreated right after clearing; this call is not awaited.
                App.SQLiteDB.CreateTableRackpallets();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Houston we have a problem", "Err.0x01: " + ex.Message, "Ok");
            }
        }


        void save_pallet()
        {
        }


        private void switchBarCode_Toggled(object sender, ToggledEventArgs e)
        {

            if (switchBarCode.IsToggled)
            {
                // The bar code switch only decides whether the next unfocus returns focus to the
                // entry.
                read_mode = true;
            }
            else
            {
                read_mode = false;
            }


        }

        void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {


        }

        /// <summary>
        /// Asks for confirmation, then goes back to the main menu.
        /// </summary>
        public async Task Volver()
        {
            bool answer = await DisplayAlert("Warning!", "Do you want return to the main menu?", "Yes", "No");

            if (answer)
            {
                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Each read builds a new Command that runs the same confirm-and-return flow as the back
        /// button.
        /// </summary>
        public Command CommandGoBack
        {
            get
            {
                return new Command(async () =>
                {
                    await Volver();
                });
            }

        }


        private void btnBack_Clicked(object sender, EventArgs e)
        {
            // The task is not awaited, so the handler returns while the prompt is still open.
            Volver();
        }

        private void btnActionInputData_Clicked(object sender, EventArgs e)
        {

            // Clears any partial scan and refocuses before toggling, so the next scan is read
            // under the new mode.
            txtpallet.Text = "";
            txtpallet.Focus();

            set_actions();
        }

        /// <summary>
        /// One display row of the list. All values are strings, and Location is already formatted
        /// with the location pattern.
        /// </summary>
        public class rpalletlist
        {
            public string PID { get; set; }
            public string Lot { get; set; }
            public string Location { get; set; }
            public string Qty { get; set; }
        }

    }
}
