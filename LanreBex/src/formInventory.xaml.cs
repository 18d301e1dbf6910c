/*
 * Code-behind for a Xamarin.Forms page that records a pallet inventory by reading scanned label
 * text, and keeps the work in local SQLite storage through App.SQLiteDB. On each appearance it
 * resets the input mode to Scan, adds the columns of two in-memory DataTables once, and offers to
 * resume a stored inventory whose Status is true, reloading its pallets and product lines and
 * their totals. Text typed or scanned into txtInputData is parsed by csFunctions when the entry
 * loses focus, and the action field (cycled by set_actions) decides whether the parsed pallet is
 * shown as new or an existing one is looked up. The token field ties an inventory to its stored
 * pallets and details, and saving clears all local inventory data once prepare_data_to_insert
 * reports success.
 */
using SQLite;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using System.Data;


namespace LanreBex
{
    public partial class formInventory : ContentPage
    {
        /// <summary>
        /// Text shown in txtInventoryDescription; it is written into a new Inventory record and
        /// restored from the stored one when a previous inventory is resumed.
        /// </summary>
        string inventory_description;
        /// <summary>
        /// Taken from csFunctions on each appearance, then replaced by the stored inventory's token
        /// on resume; pallet and detail lookups are keyed by it.
        /// </summary>
        string token;
        /// <summary>
        /// Running totals shown in the P(...), B(...) and lbs labels; they are rebuilt from stored
        /// rows when an inventory is resumed.
        /// </summary>
        int qty_pallets_total;
        int qty_boxes_total;
        double weight_total;
        /// <summary>
        /// Pallet whose product lines are currently shown in the collection view, set by both the
        /// Scan and the Edit or Delete path.
        /// </summary>
        string temp_pallet_id;
        /// <summary>
        /// Product count reported by csFunctions for the last scanned pallet; only the Scan path
        /// sets it.
        /// </summary>
        int qty_productOnPallet;
        string query;

        /// <summary>
        /// Current input mode, one of "Scan", "Edit" or "Delete"; set_actions writes it and
        /// txtInputData_Unfocused branches on it, reporting ErrCod.101 for any other value.
        /// </summary>
        string action;


        /// <summary>
        /// One row per product line, so several rows can share a pallet_id; searchPalletID and the
        /// Edit or Delete lookup scan this table.
        /// </summary>
        DataTable dt = new DataTable();
        /// <summary>
        /// One row per pallet; its action column decides the colour of that pallet's label in
        /// ReversePopulateList.
        /// </summary>
        DataTable dtPallets = new DataTable();
        /// <summary>
        /// Shared row variables reused while the stored pallets and details are copied into the
        /// tables.
        /// </summary>
        DataRow row, prow;

        /// <summary>
        /// Holds the quantity entry's text as it was when that entry took focus.
        /// </summary>
        string data_textbox_temp;

        public formInventory()
        {
            InitializeComponent();
            

        }

        /// <summary>
        /// Runs on every appearance, so the button and mode reset happens each time, while the
        /// table columns are added only once.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            btnConfirmPallet.IsVisible = false;
            btnSaveInventory.IsEnabled = false;
            btnCancelPallet.IsVisible = false;
            action = "Scan";
            // The page appears again each time the screen comes back on; it starts in Scan mode
            // then too.
            btnActionInputData.Text = "";
            set_actions();

            csFunctions visual = new csFunctions();
            // This token is kept only if no stored inventory is resumed; resuming replaces it.
            token = visual.getTokenString();

            // Adding a column with a name that already exists throws, and the page can appear many
            // times, so both tables get their columns only while dt has none; dtPallets relies on
            // the same check.
            if (dt.Columns.Count == 0)
            {
                dt.Columns.Add("pallet_id");
                dt.Columns.Add("token");
                dt.Columns.Add("item");
                dt.Columns.Add("product");
                dt.Columns.Add("lot");
                dt.Columns.Add("size");
                dt.Columns.Add("quality");
                dt.Columns.Add("id_product");
                dt.Columns.Add("qty_boxes");
                dt.Columns.Add("packing");
                dt.Columns.Add("brand");
                dt.Columns.Add("weight");


                dtPallets.Columns.Add("pallet_id");
                dtPallets.Columns.Add("qty_products");
                dtPallets.Columns.Add("qty_boxes");
                dtPallets.Columns.Add("token");
                dtPallets.Columns.Add("action");
            }

            // Declared async void and not awaited, so OnAppearing returns while the stored
            // inventory is still being read and the prompt may show afterwards.
            look_for_previously_inventory();

        }


        #region "Create a new inventory"
        /// <summary>
        /// Stores a new active inventory with zero totals under the current token and description,
        /// reporting the result or the exception message in an alert.
        /// </summary>
        async void create_new_inventory()
        {
            Model.Inventory inv = new Model.Inventory
            {
                token = token,
                description = inventory_description,
                boxes_total = 0,
                pallets_total = 0,
                weight_total = 0,
                Status = true
            };
            try
            {
                await App.SQLiteDB.CreateNewInventory(inv);
                await DisplayAlert("Information", "New inventory created", "Ok");
            }
            catch (Exception msg)
            {
                await DisplayAlert("Houston, We have a problem!", msg.Message, "Ok");
            }
        }

        #endregion "Create a new inventory"



        #region "Previous Inventory"

        /// <summary>
        /// Asks whether to resume an active stored inventory; on yes it rebuilds dt, dtPallets and
        /// the totals from storage, on no it wipes all local inventory data, and with no active
        /// inventory it changes nothing.
        /// </summary>
        async void look_for_previously_inventory()
        {
            var inv_list = await App.SQLiteDB.GetInventoryListAsync();
            bool inv_exists = false;
            int exists_inventory_id = 0;
            Model.Inventory inv_temp;
            // Every inventory is checked and the id is overwritten on each match, so when several
            // have Status true the last one in the list is the one offered.
            foreach (var item in inv_list)
            {
                if(item.Status)
                {
                    inv_exists = true;
                    exists_inventory_id = item.id;
                }
            }


            if (inv_exists)
            {
                var answer = await DisplayAlert("Warning!", "You have a previously data inventory saved, do you want to continue?" + exists_inventory_id.ToString(),"Yes", "No");
                if (answer)
                {
                    // The full record is read again by id to get its description and token.
                    inv_temp = await App.SQLiteDB.GetInventorySavedAsync(exists_inventory_id);
                    inventory_description = inv_temp.description;
                    // The stored token replaces the one from csFunctions, so the pallet and detail
                    // queries below and any later work use the resumed inventory's token.
                    token = inv_temp.token;

                    lblWeightTotal.Text = weight_total.ToString();
                    // Counters restart at zero because the loops below add every stored pallet and
                    // line again.
                    qty_pallets_total = 0;
                    qty_boxes_total = 0;
                    txtInventoryDescription.Text = inventory_description;
                    btnSaveInventory.IsEnabled = false;
                    txtInventoryDescription.IsEnabled = false;
                    // A resumed inventory keeps its description, so the description entry and its
                    // save button are locked.
                    btnSaveInventoryDescription.IsEnabled = false;

                    // The page appears again each time the screen comes back on, so what it already
                    // holds is replaced by the stored count.
                    dt.Rows.Clear();
                    dtPallets.Rows.Clear();

                    // Each stored pallet becomes a dtPallets row marked "Insert", which
                    // ReversePopulateList draws in black.
                    var listPallets = await App.SQLiteDB.GetListPalletsOnInventoryAsync(inv_temp.token);
                    foreach (var item in listPallets)
                    {
                        prow = dtPallets.NewRow();
                        prow["pallet_id"] = item.Palletid;
                        prow["qty_boxes"] = item.Qty_boxes;
                        prow["qty_products"] = item.Qty_products;
                        prow["token"] = token;
                        prow["action"] = "Insert";
                        dtPallets.Rows.Add(prow);
                        qty_pallets_total = qty_pallets_total + 1;
                    }

                    weight_total = 0;
                    // Weight is reset before the loop so the total comes only from the stored
                    // lines of this inventory.
                    var listPalletsDetails = await App.SQLiteDB.GetListPalletsDetailsOnInventoryAsync(inv_temp.token);
                    foreach (var item in listPalletsDetails)
                    {
                        row = dt.NewRow();
                        row["pallet_id"] = item.pallet_id;
                        row["token"] = item.token;
                        row["product"] = item.product;
                        row["lot"] = item.lot;
                        row["size"] = item.size;
                        row["quality"] = item.quality;
                        row["id_product"] = item.id_product;
                        row["qty_boxes"] = item.qty_boxes;
                        row["packing"] = item.packing;
                        row["brand"] = item.brand;
                        row["weight"] = item.weight;
                        dt.Rows.Add(row);
                        // Boxes and weight are added up for each product line, the weight as box
                        // weight times boxes. For example, lines of 40 boxes at 20 and 20 boxes at 10
                        // give B(60) and 1,000lbs.
                        qty_boxes_total = qty_boxes_total + item.qty_boxes;
                        weight_total += item.weight * item.qty_boxes;
                    }
                    lblQtyPalletsCount.Text = "P(" + qty_pallets_total.ToString() + ")";
                    lblQtyBoxesCount.Text = "B(" + qty_boxes_total.ToString() + ")";
                    // "N0" formats with group separators and no decimals, so a total of 1234.6
                    // shows as 1,235lbs under a culture that uses a comma separator.
                    lblWeightTotal.Text = weight_total.ToString("N0") + "lbs";

                    await DisplayAlert("Testing", "Inventario cargado: " + inventory_description, "Ok");

                    // Saving is enabled only after the stored data has been fully loaded.
                    btnSaveInventory.IsEnabled = true;

                }
                else
                {
                    // Declining the resume discards the stored inventory, its pallets and its
                    // details.
                    ClearAllInventory();
                }

            }
        }
        #endregion "Previous Inventory"

        #region "Clear All Inventory Data"
        /// <summary>
        /// Empties the three local inventory stores in order, inventory, pallets, then details, and
        /// then calls CreateTableInventory; any exception stops the sequence and is shown with the
        /// Err.0x01 prefix.
        /// </summary>
        async void ClearAllInventory()
        {
            try
            {
                await App.SQLiteDB.ClearAllDataInventory();
                await App.SQLiteDB.ClearAllDataInventoryPallets();
                await App.SQLiteDB.ClearAllDataInventoryPalletsDetails();
                // This call is not awaited, so the method can finish before it completes, and an
                // exception it raises later is not caught by this handler.
                App.SQLiteDB.CreateTableInventory();
            }
            catch(Exception msg)
            {
                await DisplayAlert("Houston we have a problem", "Err.0x01: " + msg.Message, "Ok");
            }
        } 

        #endregion "Clear All Data Inventory"

        #region "Search PalletID" 
        
        /// <summary>
        /// Linear scan of dt for a product line with this pallet id, returning on the first match;
        /// an empty table gives false. Scan mode uses it to refuse a repeated pallet, and Edit or
        /// Delete mode to require an existing one.
        /// </summary>
        private bool searchPalletID(string palletid)
        {
            foreach (DataRow r in dt.Rows)
            {
                if (r["pallet_id"].ToString() == palletid)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion "Search PalletID"


        #region "Pallet List on Grid" 

        public IList<palletlist1> products1 { get; set; }

        /// <summary>
        /// PopulateList adds to this list, so it has to be assigned before that method runs.
        /// </summary>
        public IList<palletlist> pallets { get; set; }

        /// <summary>
        /// Appends one entry per row, carrying only the pallet id; a null table adds nothing.
        /// </summary>
        private void PopulateList(DataTable dtp)
        {
            if (dtp != null)
            {
                foreach (DataRow p in dtp.Rows)
                {
                    pallets.Add(new palletlist
                    {
                        pallet_id = p["pallet_id"].ToString()
                    }) ;
                }
            }

        }
        #endregion "Pallet List if Grid"


        #region "Pallet added List in Grid" 
        public IList<palletsadded> dgridPallets { get; set; }

        /// <summary>
        /// Fills the twelve pallet labels from dtPallets, newest row first; the dtp argument is not
        /// read.
        /// </summary>
        private void ReversePopulateList(DataTable dtp)
        {
            Color orange = Color.Orange;
            Color red = Color.IndianRed;
            Color black = Color.Black;

            if (dtPallets != null)
            {
                // a walks backwards from the last row while j picks the label. With 3 rows, a
                // starts at 2 and k is 2, so lblPallet1 gets row 2, lblPallet2 row 1 and
                // lblPallet3 row 0. With 13 or more rows k stays 12, and that extra pass matches
                // no case. With no rows k is -1 and the loop does not run.
                int a = dtPallets.Rows.Count - 1;
                int j = 0;
                int k = 12;
                if (a < 12)
                {
                    k = dtPallets.Rows.Count-1;
                }

                while (j <= k)
                {
                    switch (j)
                    {
                        case 0:
                            lblPallet1.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            // "Edit" shows orange, "Delete" IndianRed, and every other value,
                            // including "Insert", black. Labels beyond the row count keep whatever
                            // text they had before.
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet1.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet1.TextColor = red;
                            else
                                lblPallet1.TextColor = black;
                            break;
                        case 1:
                            lblPallet2.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet2.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet2.TextColor = red;
                            else
                                lblPallet2.TextColor = black;
                            break;
                        case 2:
                            lblPallet3.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet3.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet3.TextColor = red;
                            else
                                lblPallet3.TextColor = black;
                            break;
                        case 3:
                            lblPallet4.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet4.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet4.TextColor = red;
                            else
                                lblPallet4.TextColor = black;
                            break;
                        case 4:
                            lblPallet5.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet5.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet5.TextColor = red;
                            else
                                lblPallet5.TextColor = black;
                            break;
                        case 5:
                            lblPallet6.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet6.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet6.TextColor = red;
                            else
                                lblPallet6.TextColor = black;
                            break;
                        case 6:
                            lblPallet7.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet7.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet7.TextColor = red;
                            else
                                lblPallet7.TextColor = black;
                            break;
                        case 7:
                            lblPallet8.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet8.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet8.TextColor = red;
                            else
                                lblPallet8.TextColor = black;
                            break;
                        case 8:
                            lblPallet9.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet9.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet9.TextColor = red;
                            else
                                lblPallet9.TextColor = black;
                            break;
                        case 9:
                            lblPallet10.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet10.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet10.TextColor = red;
                            else
                                lblPallet10.TextColor = black;
                            break;
                        case 10:
                            lblPallet11.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet11.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet11.TextColor = red;
                            else
                                lblPallet11.TextColor = black;
                            break;
                        case 11:
                            lblPallet12.Text = dtPallets.Rows[a]["pallet_id"].ToString();
                            if (dtPallets.Rows[a]["action"].ToString() == "Edit") //edit if pallet was edited
                                lblPallet12.TextColor = orange;
                            else if (dtPallets.Rows[a]["action"].ToString() == "Delete")
                                lblPallet12.TextColor = red;
                            else
                                lblPallet12.TextColor = black;
                            break;
                    }
                    // Moving one label forward and one row back gives the newest-first order.
                    j = j + 1;
                    a = a - 1;
                }

            }
        }
        #endregion "Pallet added List in Grid"


        /// <summary>
        /// Shows the tapped button's CommandParameter in an alert that is not awaited; the
        /// parameter has to be set, because calling ToString on null throws.
        /// </summary>
        void btnHold_Clicked(object sender, EventArgs e)
        {
            
            var btn = (Button)sender;
            DisplayAlert("", btn.CommandParameter.ToString(), "");

        }

        #region "Save Inventory details and Pallets" 
        //Guardar los datos del inventartio final y guardar los productos ingresados.
        async void btnSaveInventory_Clicked(object sender, EventArgs e)
        {
            // Everything after this point happens only when the user confirms the upload.
            var answer = await DisplayAlert("Confirmation!", "Confirm if do you want to load the inventory to the server.", "Yes", "No");
            if (answer) {

                // The local stores are wiped only when prepare_data_to_insert returns true; when
                // it returns false this handler leaves the page unchanged.
                if ( prepare_data_to_insert() )
                {
                    txtInputData.IsEnabled = false;
                    btnSaveInventory.IsEnabled = false;
                    btnSaveInventory.IsVisible = false;
                    await DisplayAlert("Success", "Data loaded correctly.", "Ok");
                    // After a successful upload the local inventory, pallets and details are
                    // cleared, so the next appearance finds nothing to resume.
                    ClearAllInventory();
                }
            }
            else
            {
                // Declining clears the input and puts the cursor back in it for the next scan.
                txtInputData.Text = "";
                txtInputData.Focus();
            }
        }
        #endregion "Save Inventory details and Pallets "  

        #region "Actions Scan, Edit, Delete"
        /// <summary>
        /// Advances the mode from the button's current text: Scan becomes Edit (orange), Edit
        /// becomes Delete (IndianRed), and any other text, including "Delete" and the empty text
        /// set by OnAppearing, becomes Scan (DodgerBlue).
        /// </summary>
        void set_actions()
        {
            var bttn_action = btnActionInputData.Text;
            if(bttn_action == "Scan")
            {
                action = "Edit";
                lblIconInputDataScan.IsVisible = false;
                lblIconInputDataDelete.IsVisible = false;
                lblIconInputDataEdit.IsVisible = true;
                btnActionInputData.BackgroundColor = Color.Orange;

            }else if(bttn_action == "Edit")
            {
                action = "Delete";
                lblIconInputDataScan.IsVisible = false;
                lblIconInputDataDelete.IsVisible = true;
                lblIconInputDataEdit.IsVisible = false;
                btnActionInputData.BackgroundColor = Color.IndianRed;
            }
            else
            {
                // OnAppearing clears the button text and then calls this method, so each time the
                // page appears it starts in Scan mode.
                action = "Scan";
                lblIconInputDataScan.IsVisible = true;
                lblIconInputDataDelete.IsVisible = false;
                lblIconInputDataEdit.IsVisible = false;
                btnActionInputData.BackgroundColor = Color.DodgerBlue;
            }
            // Writing the new mode back to the button is what lets the next press advance from it.
            btnActionInputData.Text = action;
        }
        #endregion "Actions Scan, Edit, Delete"

        #region "Text Input Scan, Edit or Delete"       
        /// <summary>
        /// Processes the entered label text when the entry loses focus. Text of 10 characters or
        /// less is cleared and focus is returned to the entry, while empty or null text is ignored.
        /// </summary>
        void txtInputData_Unfocused(object sender, FocusEventArgs e)
        {
            if (txtInputData.Text != "" && txtInputData.Text != null)
            {
                if (txtInputData.Text.Length > 10)
                {
                    csFunctions fnc = new csFunctions();
                    string data_read = txtInputData.Text;
                    // data_processing parses the text into a product table, and getPalletID and
                    // getQtyProductsOnPallet are then called on the same csFunctions instance.
                    DataTable dtPallet_tmp = fnc.data_processing(data_read);
                    string _pallet_id = fnc.getPalletID();

                    if (action == "Scan")
                    {

                        qty_productOnPallet = fnc.getQtyProductsOnPallet();
                        // A pallet id that already has product lines in dt is refused in Scan mode
                        // with a warning, and the input is cleared.
                        if (!searchPalletID(_pallet_id))
                        {
                            // A fresh list is assigned first because
                            // ReversePopulateProductsOnPallet only appends to it.
                            dgridProductsOnPallets = new List<palletlistp>();
                            ReversePopulateProductsOnPallet(dtPallet_tmp);
                            temp_pallet_id = _pallet_id;
                            txtInputData.Text = "";
                            txtInputData.Focus();
                            // Focus moves to txtInputData and then to txtTempHiden, so the input
                            // ends up without focus.
                            txtTempHiden.Focus();
                        }
                        else
                        {
                            DisplayAlert("Warning!", "Current Pallet ID Was added, please check your Labels", "Ok");
                            txtInputData.Text = "";
                            txtInputData.Focus();
                        }
                    }
                    else if (action == "Edit" || action == "Delete")
                    {
                        // Edit and Delete only work on a pallet that already has lines in dt; any
                        // other id gets an alert and the input is cleared.
                        if (searchPalletID(_pallet_id))
                        {
                            DataTable dtPallet_loaded = new DataTable();
                            dtPallet_loaded.Columns.Add("pallet_id");
                            dtPallet_loaded.Columns.Add("token");
                            dtPallet_loaded.Columns.Add("item");
                            dtPallet_loaded.Columns.Add("product");
                            dtPallet_loaded.Columns.Add("lot");
                            dtPallet_loaded.Columns.Add("size");
                            dtPallet_loaded.Columns.Add("quality");
                            dtPallet_loaded.Columns.Add("id_product");
                            dtPallet_loaded.Columns.Add("qty_boxes");
                            dtPallet_loaded.Columns.Add("packing");
                            dtPallet_loaded.Columns.Add("brand");
                            dtPallet_loaded.Columns.Add("weight");
                            temp_pallet_id = _pallet_id;
                            // Copies this pallet's lines into a table shaped like dt; token, item
                            // and id_product are left unset in the copy.
                            foreach (DataRow r in dt.Rows)
                            {
                                if (r["pallet_id"].ToString() == _pallet_id)
                                {
                                    DataRow row = dtPallet_loaded.NewRow();
                                    row["pallet_id"] = r["pallet_id"].ToString();
                                    row["lot"] = r["lot"].ToString();
                                    row["size"] = r["size"].ToString();
                                    row["quality"] = r["quality"].ToString();
                                    row["qty_boxes"] = r["qty_boxes"].ToString();
                                    row["product"] = r["product"].ToString();
                                    row["brand"] = r["brand"].ToString();
                                    row["packing"] = r["packing"].ToString();
                                    row["weight"] = r["weight"].ToString();
                                    dtPallet_loaded.Rows.Add(row);
                                }
                            }
                            // The copied lines are shown only if at least one was found.
                            if (dtPallet_loaded.Rows.Count > 0)
                            {
                                dgridProductsOnPallets = new List<palletlistp>();
                                ReversePopulateProductsOnPallet(dtPallet_loaded);
                                temp_pallet_id = _pallet_id;
                                txtInputData.Text = "";
                                txtInputData.Focus();
                            }
                        }else
                        {
                            DisplayAlert("Important!", "This Pallet isn't previusly added. Please review your inventory.", "Ok");
                            txtInputData.Text = "";
                            txtInputData.Focus();
                        }

                    }
                    else
                    {
                        // Reached only when action holds something other than the three known
                        // modes; the alert is not awaited.
                        DisplayAlert("Houston, We have a problem!",  "ErrCod.101. Not action setting.", "Ok");
                    }

                }
                else
                {
                    txtInputData.Text = "";
                    txtInputData.Focus();
                }

            }

        }
        #endregion "Text Input Scan, Edit or Delete"


        #region "Pallet List on Grid" 

        public IList<palletlistp> dgridProductsOnPallets { get; set; }

        /// <summary>
        /// Shows a pallet's lines in cvwDataProduct in reverse row order, so the last line appears
        /// first. It appends to dgridProductsOnPallets, so callers assign a new list before
        /// calling.
        /// </summary>
        private void ReversePopulateProductsOnPallet(DataTable dtp)
        {
            if (dtp != null)
            {

                for (int i = dtp.Rows.Count-1; i>=0; i--)
                {
                    dgridProductsOnPallets.Add(new palletlistp
                    {
                        pallet_id = dtp.Rows[i]["pallet_id"].ToString(),
                        description = dtp.Rows[i]["product"].ToString() + "|" + dtp.Rows[i]["size"].ToString() + "|" + dtp.Rows[i]["packing"].ToString() + "|" + dtp.Rows[i]["brand"].ToString() + "|" + dtp.Rows[i]["quality"].ToString(),
                        lot = dtp.Rows[i]["lot"].ToString(),
                        qty = dtp.Rows[i]["qty_boxes"].ToString(),
                        weight = dtp.Rows[i]["weight"].ToString() 
                    });
                }
            }
            else
            {
                // A null table still yields one entry, with every field null.
                dgridProductsOnPallets.Add(new palletlistp
                {
                    pallet_id = null,
                    description = null,
                    lot = null,
                    qty = null,
                    weight = null                   
                });
            }
            // The list is assigned after it is filled, since a plain List does not notify the view
            // of later additions.
            cvwDataProduct.ItemsSource = dgridProductsOnPallets;
            
            btnConfirmPallet.IsVisible = true;
            btnCancelPallet.IsVisible = true;
            txtInputData.Focus();
            // The input is disabled after the focus call and focus is then moved to the cancel
            // button, so scanning stays blocked while the pallet is on screen, and the confirm and
            // cancel buttons are visible.
            txtInputData.IsEnabled = false;
            btnCancelPallet.Focus();

        }

        /// <summary>
        /// With single selection the first selected item is taken; as yields null when nothing is
        /// selected or the item is not a palletlistp.
        /// </summary>
        void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var currentSelection = e.CurrentSelection.Count > 0 ? e.CurrentSelection[0] as palletlistp : null;
        }

        #endregion "Pallet List if Grid"

        #region "On Focused an Entry QTY text" 
        /// <summary>
        /// Selects the whole text of the focused quantity entry and stores that text in
        /// data_textbox_temp; nothing in the method is awaited.
        /// </summary>
        async void txtQtyOnPallet_Focused(object sender, FocusEventArgs e)
        {
            data_textbox_temp = null;
            // The selection is posted to the main thread, so it runs after the focus event has
            // been handled; null text selects nothing.
            Dispatcher.BeginInvokeOnMainThread(() => {
                var entry = (Entry)sender;
                entry.CursorPosition = 0;
                entry.SelectionLength = entry.Text != null ? entry.Text.Length : 0;
            });

            // The entry's text at focus time is what is kept, before any change the user makes.
            data_textbox_temp = ((Entry)sender).Text;


        }
        #endregion "On Focused an Entry QTY text"
    }

}
