/*
 * Runs a shipping screen where a worker loads pallets against a pick ticket and records them in
 * the shipping table. Scanning a pick ticket calls setPickticket, which loads the request's
 * customer, PO, door and id into fields and unlocks the input box once the worker confirms.
 * txtInputData_Unfocused then expects a pallet, a rack location ("r:") and a door ("d:"), tracked
 * by the ctrl_pallet, ctrl_rack and ctrl_door flags. When all three are read, it writes one row
 * and reloads the loaded-pallet list. btnSaveShipping closes the request and resets the page for
 * the next ticket, while txtReadData_Unfocused and save form a separate path that batches INSERT
 * statements in query and sends them together.
 */
using LanreBex.Model;
using SQLite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanreBex
{
    public partial class formShipping : ContentPage
    {
        /// <summary>
        /// Gets its five columns only on the first appearance; the column check in OnAppearing
        /// keeps later appearances from adding them again.
        /// </summary>
        DataTable dtShipping = new DataTable();

        /// <summary>
        /// Starts at 1 and is replaced by the request id when setPickticket loads a ticket; the
        /// per-pallet insert, the list reload and the final status update all use it.
        /// </summary>
        int id_shipping_request = 1;
        /// <summary>
        /// Holds the current input mode text, which set_actions cycles through "Scan", "Edit" and
        /// "Delete".
        /// </summary>
        string action;

        /// <summary>
        /// Pallet codes already accepted by txtReadData_Unfocused; a scan that matches any entry is
        /// rejected as a duplicate.
        /// </summary>
        List<string> addedPallets = new List<string>();
        /// <summary>
        /// Rows of the current request; txtReadData_Unfocused accepts a pallet row only if its
        /// product_key appears in one of them.
        /// </summary>
        DataTable dtRequestDetails = new DataTable();
        bool pallets_found;
        string pick_ticket_number = "";
        string customer = "";
        string customer_po = "";
        string door_name = "";

        int qty_pallets;
        int qty_boxes_total;
        int id_customer;
        /// <summary>
        /// The same request id as id_shipping_request, kept as text for the header lookup and the
        /// batched INSERT statements.
        /// </summary>
        string id_request;
        /// <summary>
        /// Accumulates INSERT statements separated by semicolons; it stays null until the first
        /// pallet is accepted, and save sends nothing while it is null.
        /// </summary>
        string query;
        DataTable dt_pticket;
        int door_id;
        /// <summary>
        /// Becomes true once a pick ticket is confirmed and false again after the load is finished;
        /// while true, setPickticket ignores new ticket text and OnAppearing leaves the input box
        /// enabled.
        /// </summary>
        bool temp_answer;

        /// <summary>
        /// Details of the last pallet read; when the lookup returns several rows, the values from
        /// the last row are kept.
        /// </summary>
        string id_pallet;
        string pallet_id;
        int qty_boxes;
        string lot;
        string productkey;
        int id_location;

        /// <summary>
        /// The three flags track progress through the pallet, rack and door scans; the insert runs
        /// only when all three are true.
        /// </summary>
        bool ctrl_pallet;
        string loc;
        string location_data;
        bool ctrl_rack;
        bool ctrl_door;

        /// <summary>
        /// True only until the first input unfocus, so the input box takes focus back once.
        /// </summary>
        bool read_mode = true;


        public formShipping()
        {
            InitializeComponent();
            cvwDataProduct.ItemTemplate = CreatePalletTemplate();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            action = "scan";
            // The page appears again each time the screen comes back on; it starts in Scan mode
            // then too.
            btnActionInputData.Text = "";
            set_actions();

            txtPickTicket.Focus();
            txtInputData.Placeholder = "PalletID";
            txtInputData.IsEnabled = temp_answer;
            if (dtShipping.Columns.Count == 0)
            {
                dtShipping.Columns.Add("id_pallet");
                dtShipping.Columns.Add("id_shipping_request");
                dtShipping.Columns.Add("id_location");
                dtShipping.Columns.Add("device");
                dtShipping.Columns.Add("status");
            }
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the value can sit inside a single-quoted SQL
        /// literal: O'Neil becomes O''Neil and a\b becomes a\\b. A null value returns null, which
        /// string concatenation turns into empty text.
        /// </summary>
        private static string sqlText(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Loads the request's previously saved rows into dtRequestDetails and reports a failure as
        /// an alert instead of throwing. It then reads rack pallets from the local SQLite store and
        /// asks the user whether to continue if any exist.
        /// </summary>
        private async void look_for_previus_data()
        {
            try
            {
                csEntityShipping db = new csEntityShipping();
                dtRequestDetails = db.getPickTickePreviusData(id_shipping_request);

            }
            catch (Exception ex)
            {
                await DisplayAlert("Houston, we have a problem.", "ErrCod.401." + ex.Message, "Ok");
            }

            var rackpallets = await App.SQLiteDB.GetRackpallets();

            
            // Sets pallets_found as soon as one row exists; nothing in this class sets it back to
            // false, so a true value carries over to later calls.
            foreach (Rackpallet item in rackpallets)
            {
                pallets_found = true;
            }
            if (pallets_found)
            {
                bool answer = await DisplayAlert("Warning!", "You have a previously data saved, do you want to continue?", "Yes", "No");
                if (answer)
                {
                    foreach (Rackpallet item in rackpallets)
                    {
                        
                    }
                }

            }
        }

        /// <summary>
        /// Checks a pallet against the duplicates list, the inventory, the request's products and
        /// the customer, in that order. It adds an INSERT to query only when all of them pass.
        /// </summary>
        private void txtReadData_Unfocused(object sender, FocusEventArgs e)
        {
            string readData = null;
            bool added = false;
            bool exists = false;

            DataTable dt;
            if (!string.IsNullOrEmpty(txtReadData.Text))
            {

                csEntityInventory db = new csEntityInventory();

                readData = txtReadData.Text.Trim();
                // Compares against every earlier accepted code, and the comparison is exact after
                // trimming.
                foreach (string item in addedPallets)
                {
                    if (readData == item)
                    {
                        added = true;
                    }
                }

                if (added == false)
                {
                    dt = db.getPalletDetails(readData);
                    if (dt != null)
                    {
                        // Each returned row is judged on its own, so the counters, query and
                        // addedPallets are updated once per matching row.
                        foreach (DataRow dr in dt.Rows)
                        {
                            exists = false;
                            foreach (DataRow drd in dtRequestDetails.Rows)
                            {
                                if (drd["product_key"].ToString() == dr["product_key"].ToString())
                                {
                                    exists = true;
                                }
                            }
                            if (exists)
                            {
                                // id_customer comes from pickerPickTicket_SelectedIndexChanged, so
                                // the header has to be loaded before pallets can match a customer.
                                if (Convert.ToInt32(dr["id_customer"].ToString()) == id_customer)
                                {
                                    // For example, 40 boxes and 3 pallets become 52 and 4 after a
                                    // pallet row with 12 boxes.
                                    qty_boxes_total = qty_boxes_total + Convert.ToInt32(dr["quantity_boxes"].ToString());
                                    qty_pallets++;
                                    query = query + "INSERT INTO bbapp_shipping (id_pallet,id_shipping_request) VALUES ('" + sqlText(readData) + "','" + sqlText(id_request) + "');";
                                    txtReadData.Text = "";
                                    txtReadData.Focus();
                                    lblptQtyBoxes.Text = qty_boxes_total.ToString();
                                    lblptQtyPallets.Text = qty_pallets.ToString();
                                    addedPallets.Add(readData);
                                }
                                else
                                {
                                    // The alerts here are not awaited, so the field is cleared and
                                    // refocused while the message is still showing; the message
                                    // shows the expected customer id and then the pallet's.
                                    DisplayAlert("Error", "Pallet " + readData + "<" + id_customer.ToString() + "," + dr["id_customer"].ToString() + "> not match with customer, please verify.", "Ok");
                                    txtReadData.Text = "";
                                    txtReadData.Focus();
                                }
                            }
                            else
                            {
                                DisplayAlert("Error", "Pallet " + readData + " not match with request, please verify.", "Ok");
                                txtReadData.Text = "";
                                txtReadData.Focus();
                            }

                        }
                    }
                    else
                    {
                        DisplayAlert("Error", "The pallet " + readData + " is not in the inventory. ", "Ok");
                        // Leaves the text in the field so the code can be corrected, unlike the
                        // other rejections.
                        return;
                    }


                }
                else
                {
                    DisplayAlert("Error pallet", "The pallet was added previusly."+ readData, "Ok");
                }
            }
        }

        /// <summary>
        /// Uses id_request set by setPickticket, not the picker's selected item, to load the
        /// header. It fills id_customer and dtRequestDetails, which txtReadData_Unfocused depends
        /// on.
        /// </summary>
        private void pickerPickTicket_SelectedIndexChanged(object sender, EventArgs e)
        {
            string door = null;
            DataTable header;
            try
            {
                csEntityShipping db = new csEntityShipping();
                header = db.getCustomerPickTicket(id_request);
                if (header != null)
                {

                    foreach (DataRow item in header.Rows)
                    {
                        id_customer = Convert.ToInt32(item["id_customer"].ToString());
                        lblCustomer.Text = item["nombre"].ToString();
                        lblptDate.Text = item["date"].ToString();


                        dtRequestDetails = db.getShippingRequestDetailsValidation(id_request);

                        // If the door lookup fails, the label turns red with "Door unassigned" and
                        // the rest of the header still loads.
                        try
                        {
                            door = db.getDoorAssigned(item["door_id"].ToString());
                            lblptDoor.Text = door;
                            lblptDoor.TextColor = Color.Black;
                        }
                        catch
                        {
                            lblptDoor.TextColor = Color.Red;
                            lblptDoor.Text = "Door unassigned";
                        }
                        lblptNumber.Text = item["id"].ToString();
                        lblptPickupNum.Text = item["customer_request"].ToString();
                        lblptPO.Text = item["customer_po"].ToString();

                    }
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error501", ex.Message, "Ok");
            }
        }

        private void btnSave_Clicked(object sender, EventArgs e)
        {
            save();
        }

        /// <summary>
        /// Sends the whole batch built by txtReadData_Unfocused in one call. Input and the save
        /// button are disabled only when that call does not throw.
        /// </summary>
        private void save()
        {
            if (query != null)
            {
                try
                {
                    csEntityShipping db = new csEntityShipping();
                    db.setShipping(query);

                    txtReadData.IsEnabled = false;
                    DisplayAlert("Atention", "Shipping saved successfully.", "Ok");
                    btnSave.IsEnabled = false;

                }
                catch (Exception ex)
                {
                    DisplayAlert("Error502", ex.Message, "Ok");
                }
            }
        }

        /// <summary>
        /// Returns to the root page only after the user confirms; btnBack_Clicked_1 calls it
        /// without awaiting.
        /// </summary>
        public async Task Volver()
        {
            var answer = await DisplayAlert("Warning!", "Do you want return to the main menu?", "Yes", "No");
            if (answer)
                await Navigation.PopToRootAsync();

        }

        private void switchBarCode_Toggled(object sender, ToggledEventArgs e)
        {

        }

        /// <summary>
        /// Loads a pick ticket by its number only while no ticket is active (temp_answer false). If
        /// several rows come back, the last row's values are kept.
        /// </summary>
        public async Task setPickticket()
        {
            if (txtPickTicket.Text != null && txtPickTicket.Text != "")
            {
                string pickticket = txtPickTicket.Text.Trim();

                if (temp_answer == false)
                {
                    // Text of only spaces passes the check above but is empty after trimming, so
                    // it reaches the "Reading pickticket error" warning.
                    if (pickticket != "")
                    {
                        try
                        {
                            csEntityShipping db = new csEntityShipping();

                            dt_pticket = db.getPickTickByNumber(pickticket);

                            if (dt_pticket != null)
                            {
                                if (dt_pticket.Rows.Count > 0)
                                {
                                    foreach (DataRow item in dt_pticket.Rows)
                                    {
                                        pick_ticket_number = item["sales_order_num"].ToString();
                                        customer = item["c_name"].ToString();
                                        customer_po = item["customer_po"].ToString();
                                        // int.Parse throws when d_id is empty or not a whole
                                        // number, and the catch below shows that as an alert.
                                        door_id = int.Parse(item["d_id"].ToString());
                                        door_name = item["d_name"].ToString();
                                        id_shipping_request = int.Parse(item["id"].ToString());
                                        id_request = item["id"].ToString();
                                    }

                                    var answer_pt = await DisplayAlert("Confirmation", "Do you want load for:\nPick ticket: "
                                                        + pick_ticket_number + "\nCustomer: " + customer
                                                        + "\nPO: " + customer_po + "\nDoor: " + door_name, "Yes", "No");
                                    // Confirming hides the ticket field, shows a one-line summary
                                    // and unlocks pallet input; declining clears the field so
                                    // another number can be read.
                                    if (answer_pt)
                                    {
                                        temp_answer = true;
                                        txtPickTicket.IsEnabled = false;
                                        txtPickTicket.IsVisible = false;
                                        lblPickticketInfo.Text = "PT: " + pick_ticket_number + "|PO: " + customer_po + "|Door: " + door_name + "|" + customer;
                                        lblPickticketInfo.IsVisible = true;
                                        txtInputData.IsEnabled = true;
                                        txtInputData.Focus();
                                    }
                                    else
                                    {
                                        txtPickTicket.Text = "";
                                        txtPickTicket.Focus();
                                    }

                                }
                                else
                                {
                                    await DisplayAlert("Warning", "Pickticket not exists, please verify.", "Ok");
                                }
                            }
                            else
                            {
                                await DisplayAlert("Warning", "Pickticket not exists, please verify.", "Ok");
                            }
                        }
                        catch (Exception ex)
                        {

                            await DisplayAlert("Hoston we have a problem", "Err0xS001." + ex.Message, "Ok");
                        }

                    }
                    else
                    {
                        await DisplayAlert("Warning", "Reading pickticket error, please verify.", "Ok");
                    }

                }

            }
        }
        /// <summary>
        /// Advances the mode from the button's current text: "Scan" goes to "Edit", "Edit" goes to
        /// "Delete", and any other text, including the empty text set in OnAppearing or "Delete",
        /// goes to "Scan". Only the matching icon is shown and the button colour changes with the
        /// mode.
        /// </summary>
        private void set_actions()
        {

            string isAction = btnActionInputData.Text;
            switch (isAction)
            {
                case "Scan":
                    {
                        action = "Edit";
                        lblIconInputDataScan.IsVisible = false;
                        lblIconInputDataDelete.IsVisible = false;
                        lblIconInputDataEdit.IsVisible = true;
                        btnActionInputData.BackgroundColor = Color.Orange;
                        break;
                    }
                case "Edit":
                    {
                        action = "Delete";
                        lblIconInputDataScan.IsVisible = false;
                        lblIconInputDataDelete.IsVisible = true;
                        lblIconInputDataEdit.IsVisible = false;
                        btnActionInputData.BackgroundColor = Color.IndianRed;
                        break;
                    }
                default:
                    {
                        action = "Scan";
                        lblIconInputDataScan.IsVisible = true;
                        lblIconInputDataDelete.IsVisible = false;
                        lblIconInputDataEdit.IsVisible = false;
                        btnActionInputData.BackgroundColor = Color.DodgerBlue;
                        break;
                    }
            }

            btnActionInputData.Text = action;
        }

        private async void txtPickTicket_Unfocused(object sender, FocusEventArgs e)
        {

            await setPickticket();
        }

        private void btnBack_Clicked_1(object sender, EventArgs e)
        {
            Volver();
        }

        private void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Sorts each input by its prefix. Text without "r:" or "d:" is a pallet, "r:" is a rack
        /// location and "d:" is a door, each accepted only in that order. After every accepted
        /// step, the flags are checked and the row is written once all three are set.
        /// </summary>
        private async void txtInputData_Unfocused(object sender, FocusEventArgs e)
        {
            String readDataFromInput = null;
            int sizeReadInput = 0;

            DataTable dtable;
                      csEntityInventory dbinv = new csEntityInventory();

            if (txtInputData.Text != "" && txtInputData.Text != null)
            {
                readDataFromInput = txtInputData.Text;
                sizeReadInput = readDataFromInput.Length;

                if (!readDataFromInput.StartsWith("r:") && !readDataFromInput.StartsWith("d:"))
                {
                    // Codes of 8 or 9 characters are looked up directly, and longer ones go
                    // through csFunctions to pull out the pallet id. A code of exactly 10
                    // characters or fewer than 8 matches neither branch, stays in the field and
                    // gives no message.
                    if (sizeReadInput >= 8 && sizeReadInput < 10)
                    {

                        dtable = dbinv.getPalletDetails(readDataFromInput);
                        if (dtable != null)
                        {
                            foreach (DataRow dr in dtable.Rows)
                            {
                                id_pallet = dr["id"].ToString();
                                pallet_id = dr["id_pallet"].ToString();
                                qty_boxes = Convert.ToInt32(dr["quantity_boxes"].ToString());
                                lot = dr["lot"].ToString();
                                productkey = dr["product_key"].ToString();
                                // id_location comes from the pallet's own record; the scanned rack
                                // only supplies loc.
                                id_location = Convert.ToInt32(dr["id_location"]);


                            }
                            txtInputData.Placeholder = "Location QR";
                            txtInputData.Text = "";
                            lblPalletInfo.Text = pallet_id;
                            ctrl_pallet = true;
                        }
                        else
                        {
                            txtInputData.Text = "";
                            await DisplayAlert("Warning", "Pallet id not found.", "OK");
                            ctrl_pallet = false;
                        }
                    }
                    else if (sizeReadInput > 10)
                    {
                        csFunctions cfunc = new csFunctions();
                        cfunc.data_processing(readDataFromInput);
                        pallet_id = cfunc.getPalletID();
                        dtable = dbinv.getPalletDetails(pallet_id);
                        if (dtable != null)
                        {
                            foreach (DataRow dr in dtable.Rows)
                            {
                                id_pallet = dr["id"].ToString();
                                pallet_id = dr["id_pallet"].ToString();
                                qty_boxes = Convert.ToInt32(dr["quantity_boxes"].ToString());
                                lot = dr["lot"].ToString();
                                productkey = dr["product_key"].ToString();
                                id_location = Convert.ToInt32(dr["id_location"]);
                            }
                            txtInputData.Text = "";
                            lblPalletInfo.Text = pallet_id;
                            txtInputData.Placeholder = "Location";
                            ctrl_pallet = true;
                        }
                        else
                        {
                            txtInputData.Text = "";
                            await DisplayAlert("Houston we have a problem", "Pallet id not found.", "OK");
                            ctrl_pallet = false;
                        }

                    }

                }
                else if (readDataFromInput.Substring(0, 2) == "r:" && ctrl_pallet == true)
                {
                    csEntityLocations dbloc = new csEntityLocations();

                    loc = dbloc.getLocation(readDataFromInput);

                    if (loc != null)
                    {
                        csEntityInventory dbinventory = new csEntityInventory();
                        // Runs at the rack scan, before the door is read and before the shipping
                        // row is written.
                        dbinventory.setFreeLocationFromInventory(loc);

                        txtInputData.Text = "";
                        ctrl_rack = true;

                        lblLocationInfo.Text = readDataFromInput;
                        txtInputData.Placeholder = "Door";
                    }
                    else
                    {
                        await DisplayAlert("Warning", "Location not found", "OK");
                        ctrl_rack = false;
                        txtInputData.Text = "";
                    }


                }
                else if (readDataFromInput.Substring(0, 2) == "d:" && ctrl_pallet == true && ctrl_rack == true)
                {
                    ctrl_door = true;
                }
                else
                {
                    // Reached only by text starting with "r:" or "d:" that came too early in the
                    // order, so the two-character substring always exists.
                    await DisplayAlert("Warning", "Invalid input data." + readDataFromInput.Substring(0, 2), "OK");
                }

                if (ctrl_rack == true && ctrl_pallet == true && ctrl_door == true)
                {

                    string device = "ss6f65";
                    // This local query shadows the field of the same name, so the batch built by
                    // txtReadData_Unfocused is not touched.
                    string query = "INSERT INTO bbapp_shipping (id_pallet,id_shipping_request, id_location, name_location, device) VALUES ('" + sqlText(pallet_id) + "','" + id_shipping_request.ToString() + "','" + id_location.ToString() + "','" + sqlText(loc) + "','" + device + "');";

                    csEntityShipping db = new csEntityShipping();
                    try
                    {
                        db.setShipping(query);
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Error502", ex.Message, "Ok");
                        // Returning here leaves all three flags set, so the next non-empty input
                        // runs the insert again.
                        return;
                    }

                    // Clears the pallet and location state so the next scan starts a new pallet.
                    ctrl_pallet = false;
                    ctrl_rack = false;
                    ctrl_door = false;
                    pallet_id = null;
                    loc = null;
                    location_data = null;
                    qty_boxes = 0;
                    lblPalletInfo.Text = "";
                    lblLocationInfo.Text = "";
                    txtInputData.Text = "";
                    // Reloads every row saved for the request, and the list is rebuilt from a new
                    // collection instead of being appended to.
                    DataTable dtPickTicket = db.getPickTickePreviusData(id_shipping_request);
                    txtInputData.Placeholder = "Pallet ID";
                    dgPallets = new List<rpalletlist>();
                    ReversePopulateProductsOnPallet(dtPickTicket);
                    btnSaveShipping.IsEnabled = true;
                }

            }
            if (read_mode)
            {
                txtInputData.Focus();
                read_mode = false;
            }

        }



        /// <summary>
        /// The items shown in cvwDataProduct; it is replaced with a new list after each saved
        /// pallet.
        /// </summary>
        public IList<rpalletlist> dgPallets { get; set; }


        /// <summary>
        /// Adds rows from last to first, so rows A, B, C are shown as C, B, A with the newest
        /// first. A null table yields one entry with a null PID.
        /// </summary>
        void ReversePopulateProductsOnPallet(DataTable dtp)
        {
            if (dtp != null)
            {
                for (int i = dtp.Rows.Count - 1; i >= 0; i--)
                {

                    dgPallets.Add(new rpalletlist
                    {
                        PID = dtp.Rows[i]["id_pallet"].ToString(),
                        Lot = dtp.Rows[i]["lot"].ToString(),
                        Description = dtp.Rows[i]["descripcion"].ToString(),
                        Boxes = dtp.Rows[i]["quantity_boxes"].ToString()
                    });
                }
            }
            else
            {
                dgPallets.Add(new rpalletlist
                {
                    PID = null
                });
            }
            cvwDataProduct.ItemsSource = dgPallets;
        }



        private void btnConfirmPallet_Clicked(object sender, EventArgs e)
        {

        }

        private void btnCancelPallet_Clicked(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Clears pending input before switching mode so text read in one mode is not handled in
        /// the next.
        /// </summary>
        private void btnActionInputData_Clicked(object sender, EventArgs e)
        {
            txtInputData.Text = "";
            txtInputData.Focus();
            set_actions();

        }

        private void btnFinish_Clicked(object sender, EventArgs e)
        {

        }

        private void btnSave_Clicked_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After confirmation, marks the request's shipping as finished. It then resets the page so
        /// a new pick ticket can be read; clearing temp_answer is what lets setPickticket accept a
        /// ticket again.
        /// </summary>
        private async void btnSaveShipping_Clicked(object sender, EventArgs e)
        {
            var answer = await DisplayAlert("Confirmation", "Do you want finish the load for the Pick ticket: " + pick_ticket_number, "Yes", "No");
            if (answer)
            {
                try
                {
                    csEntityShipping db = new csEntityShipping();
                    db.UpdateStatusShipping(id_shipping_request);
                    btnSaveShipping.IsEnabled = false;
                    temp_answer = false;
                    txtPickTicket.IsEnabled = true;
                    txtPickTicket.IsVisible = true;
                    txtPickTicket.Text = "";
                    txtInputData.IsEnabled = false;
                    lblPickticketInfo.Text = "";
                    lblPickticketInfo.IsVisible = false;
                    // Only the view's source is cleared; dgPallets keeps its items until the next
                    // saved pallet replaces the list.
                    cvwDataProduct.ItemsSource = null;

                }
                catch (Exception ex)
                {
                    await DisplayAlert("Houston we have a problem", "ErrCod.404. " + ex.Message, "Ok");
                }
            }
        }
    }
}
