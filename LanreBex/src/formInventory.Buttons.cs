/*
 * Runs the inventory-count page. Each confirmed pallet goes into two in-memory tables: dt, with
 * one row per product line, and dtPallets, with one row per pallet. It is also saved to the local
 * SQLite store through App.SQLiteDB and folded into running totals of boxes, pallets and weight.
 * The action field decides whether a confirm scans, edits or deletes a pallet, and every confirm
 * sets it back to Scan. prepare_data_to_insert turns dt into one batch of MySQL INSERTs sent
 * through csEntityInventory.
 */
using LanreBex.Functions;
using LanreBex.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using MySqlConnector;

using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace LanreBex
{
    public partial class formInventory : ContentPage
    {
        /// <summary>
        /// Commits the pallet held in temp_pallet_id and dgridProductsOnPallets according to
        /// action, then resets the input area, labels and mode. The reset runs after every branch,
        /// including Delete when the user answers No.
        /// </summary>
        private async void btnConfirmPallet_Clicked(object sender, EventArgs e)
        {
            Int32 qty = 0;
            Int32 qty_temp = 0;
            // Old weight of the pallet being replaced or removed, summed as weight times boxes
            // over its lines.
            Double weight_temp = 0;

            if (action == "Scan")
            {
                foreach (var i in dgridProductsOnPallets)
                {
                    row = dt.NewRow();

                    row["pallet_id"] = i.pallet_id;
                    row["lot"] = i.lot;
                    row["size"] = i.size;
                    row["quality"] = i.quality;
                    row["qty_boxes"] = i.qty;
                    row["product"] = i.description;
                    row["brand"] = i.brand;
                    row["packing"] = i.packing;
                    row["weight"] = i.weight;
                    // A line of 25 boxes at weight 40 adds 25 to qty and 1000 to weight_total;
                    // non-numeric text throws here, before the line is added to dt.
                    qty += Convert.ToInt32(i.qty);
                    weight_total += Convert.ToDouble(i.weight) * Convert.ToDouble(i.qty);
                    dt.Rows.Add(row);

                    Pallets_details pd = new Pallets_details()
                    {
                        token = token,
                        pallet_id = i.pallet_id,
                        lot = i.lot,
                        product = i.description,
                        qty_boxes = int.Parse(i.qty),
                        size = i.size,
                        quality = i.quality,
                        brand = i.brand,
                        packing = i.packing,
                        weight = double.Parse(i.weight),
                        Status = true,

                    };

                    // A failed local save only shows an alert; the line is already counted and in
                    // dt, and the loop goes on to the next line.
                    try
                    {
                         await App.SQLiteDB.SavePalletsDetailToInventory(pd);
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Error1", ex.Message,"Ok");
                    }                           

                }

                // A Scan confirm always counts as one new pallet, even when dgridProductsOnPallets
                // is empty.
                qty_boxes_total += qty;
                qty_pallets_total++;

                prow = dtPallets.NewRow();
                prow["pallet_id"] = temp_pallet_id;
                prow["qty_boxes"] = qty;
                prow["qty_products"] = qty_productOnPallet;
                prow["token"] = token;
                prow["action"] = action;
                dtPallets.Rows.Add(prow);

                Pallets pa = new Pallets()
                {
                    Token = token,
                    Palletid = temp_pallet_id,
                    Qty_boxes = qty,
                    Qty_products = qty_productOnPallet,
                    Status = true,

                };

                try
                {
                    await App.SQLiteDB.SavePalletAsync(pa);
                }catch (Exception ex)
                {
                    await DisplayAlert("Error2", ex.Message, "Ok");
                }                       
                    
            }

            else if (action == "Edit")
            {
                
                // Walks dt backward so that removing a matching row does not shift rows still to
                // be visited; qty_temp and weight_temp collect the pallet's old boxes and weight
                // for the correction below.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (dt.Rows[i]["pallet_id"].ToString() == temp_pallet_id)
                    {
                        qty_temp += Convert.ToInt32(dt.Rows[i]["qty_boxes"].ToString());
                        weight_temp += Convert.ToDouble(dt.Rows[i]["weight"].ToString()) * Convert.ToDouble(dt.Rows[i]["qty_boxes"].ToString());

                            dt.Rows[i].Delete();

                            // Runs once per matching dt row and each time sets Status false on
                            // every active SQLite detail record of the pallet, so the old lines
                            // are switched off before the edited ones are saved.
                            var pdetails = await App.SQLiteDB.GetListPalletsOnInventoryByPalletDetailsIDAsync(temp_pallet_id,true);

                            foreach (var item in pdetails)
                            {
                                Pallets_details pd = new Pallets_details()
                                {
                                    id = item.id,
                                    id_product = item.id_product,
                                    lot = item.lot,
                                    pallet_id = item.pallet_id,
                                    token = item.token,
                                    Status = false,

                               };

                                await App.SQLiteDB.SetPallet_detailsToStatusFalse(pd);


                          }                             
                          
                    }
                }
                                 


                // The edited lines go back in as fresh dt rows and new SQLite detail records, and
                // qty becomes the pallet's new box count.
                foreach (var p in dgridProductsOnPallets)
                {

                        row = dt.NewRow();

                        row["pallet_id"] = p.pallet_id;
                        row["lot"] = p.lot;
                        row["size"] = p.size;
                        row["quality"] = p.quality;
                        row["qty_boxes"] = p.qty;
                        row["product"] = p.description;
                        row["brand"] = p.brand;
                        row["packing"] = p.packing;
                        row["weight"] = p.weight;

                        Pallets_details pd = new Pallets_details()
                        {
                            lot = p.lot,
                            pallet_id = p.pallet_id,
                            token = token,
                            size = p.size,
                            quality = p.quality,
                            qty_boxes = int.Parse(p.qty),
                            product = p.description,
                            brand = p.brand,
                            packing = p.packing,
                            weight = double.Parse(p.weight),
                            Status = true,

                         };

                        await App.SQLiteDB.SavePalletsDetailToInventory(pd);

                        qty += Convert.ToInt32(p.qty);
                        weight_total += Convert.ToDouble(p.weight) * Convert.ToDouble(p.qty);


                        dt.Rows.Add(row);

                }

                // Only the first dtPallets row for the pallet is removed, because setting i past
                // the end stops the loop after one match.
                for (int i = 0; i < dtPallets.Rows.Count; i++)
                {
                    if (dtPallets.Rows[i]["pallet_id"].ToString() == temp_pallet_id)
                    {
                            dtPallets.Rows[i].Delete();
                            i = dtPallets.Rows.Count + 1000;
                    }
                }                    

                prow = dtPallets.NewRow();
                prow["pallet_id"] = temp_pallet_id;
                prow["qty_boxes"] = qty;
                prow["qty_products"] = qty_productOnPallet;
                prow["token"] = token;
                prow["action"] = action;
                dtPallets.Rows.Add(prow);

                // The local pallet record is found among active records by pallet id; when none
                // exists, Id 0 is passed to UpdatePalletAsync.
                Pallets pa = new Pallets()
                {
                    Id = (await App.SQLiteDB.GetListPalletsOnInventoryByPalletIDAsync(temp_pallet_id, true)).FirstOrDefault()?.Id ?? 0,
                    Token = token,
                    Palletid = temp_pallet_id,
                    Qty_boxes = qty,
                    Qty_products = qty_productOnPallet,
                    Status = true,

                };

                await App.SQLiteDB.UpdatePalletAsync(pa);

                // Swaps the old box count for the new one: with a total of 100 and the pallet
                // going from 10 to 12 boxes, the total becomes 100 + 12 - 10 = 102. Weight was
                // already raised by the new lines, so only the old weight is subtracted.
                qty_boxes_total = qty_boxes_total + qty - qty_temp;

                weight_total = weight_total - weight_temp;


            }

            else if (action == "Delete")
            {
                // Answering No skips all removal, but the reset at the end still runs.
                if (await DisplayAlert("Warning!", "Confirm if do you want to remove the pallet:" + temp_pallet_id, "Yes","No"))
                {
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {
                        if (dt.Rows[i]["pallet_id"].ToString() == temp_pallet_id)
                        {
                            qty_temp += Convert.ToInt32(dt.Rows[i]["qty_boxes"].ToString());
                            weight_temp += Convert.ToDouble(dt.Rows[i]["weight"].ToString()) * Convert.ToDouble(dt.Rows[i]["qty_boxes"].ToString());
                            dt.Rows[i].Delete();

                            var pdetails = await App.SQLiteDB.GetListPalletsOnInventoryByPalletDetailsIDAsync(temp_pallet_id, true);

                            foreach (var item in pdetails)
                            {
                                Pallets_details pd = new Pallets_details()
                                {
                                    id = item.id,
                                    id_product = item.id_product,
                                    lot = item.lot,
                                    pallet_id = item.pallet_id,
                                    token = item.token,
                                    Status = false,

                                };

                                await App.SQLiteDB.SetPallet_detailsToStatusFalse(pd);


                            }
                        }
                    }


                            // Removes the pallet's first dtPallets row; a replacement row marked
                            // Delete, carrying the removed box count, is then added, so the list
                            // still shows the pallet.
                            for (int i = 0; i < dtPallets.Rows.Count; i++)
                            {
                                if (dtPallets.Rows[i]["pallet_id"].ToString() == temp_pallet_id)
                                {
                                    dtPallets.Rows[i].Delete();
                                    i = dtPallets.Rows.Count + 1000;
                                }
                            }
                            //Update Pallet
                            Pallets pa = new Pallets()
                            {
                                Id = (await App.SQLiteDB.GetListPalletsOnInventoryByPalletIDAsync(temp_pallet_id, true)).FirstOrDefault()?.Id ?? 0,
                                Palletid = temp_pallet_id,
                                Qty_boxes = qty_temp,
                                Qty_products = qty_productOnPallet,
                                Status = false,

                            };

                            // The local pallet record is kept but set to Status false with its old
                            // box count.
                            await App.SQLiteDB.UpdatePalletAsync(pa);

                            prow = dtPallets.NewRow();
                            prow["pallet_id"] = temp_pallet_id;
                            prow["qty_boxes"] = qty_temp;
                            prow["qty_products"] = qty_productOnPallet;
                            prow["action"] = action;
                            dtPallets.Rows.Add(prow);

                            // Totals drop by the pallet's old boxes and weight and by one pallet;
                            // if dt had no rows for it, only the pallet count falls.
                            qty_boxes_total -= qty_temp;
                            weight_total -= weight_temp;
                            qty_pallets_total--;
                  
                }

            }

            else
            {
                // Reached when action holds anything other than Scan, Edit or Delete; nothing is
                // changed, but the reset below still runs.
                await DisplayAlert("Houston, We have a problem!", "ErrCod.102. Not action setting.", "Cancel");
                
            }
            
            txtInputData.IsEnabled = true;
            lblQtyBoxesCount.Text = "B(" + qty_boxes_total.ToString() + ")";
            lblQtyPalletsCount.Text = "P(" + qty_pallets_total.ToString() + ")";
            // N0 rounds to whole units with the current culture's group separator, so 12345.6
            // shows as 12,346lbs under en-US.
            lblWeightTotal.Text = weight_total.ToString("N0") + "lbs";
            txtInputData.Text = "";
            // The first confirm is what enables saving the count.
            btnSaveInventory.IsEnabled = true;
            cvwDataProduct.ItemsSource = null;
            btnConfirmPallet.IsVisible = false;
            btnCancelPallet.IsVisible = false;
            ReversePopulateList(dtPallets);
            lblIconInputDataScan.IsVisible = true;
            lblIconInputDataDelete.IsVisible = false;
            lblIconInputDataEdit.IsVisible = false;
            // Every confirm returns to Scan mode, with its icon and blue button, whichever mode
            // was used.
            action = "Scan";
            btnActionInputData.Text = action;
            btnActionInputData.BackgroundColor = Color.DodgerBlue;
            txtInputData.Focus();
            
        }

        /// <summary>
        /// Prepares a value for a single-quoted MySQL literal: null becomes empty, each backslash
        /// is doubled and each single quote is doubled, so it's becomes it''s.
        /// </summary>
        private static string sql_escape(string value)
        {
            if (value == null)
            {
                return "";
            }

            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Builds one text batch: a header INSERT into bbapp_real_inventory with the totals and
        /// token, then one detail INSERT per dt row carrying the same token. The batch is sent in a
        /// single call. Returns false only when that call throws; with no rows nothing is sent and
        /// the result is true.
        /// </summary>
        private bool prepare_data_to_insert()
        {

            string last_pallet_id = null;

            // Each row adds step percent, so 4 rows show 25.0%, 50.0%, 75.0% and 100.0%. With no
            // rows this is 100 divided by zero, which is infinity as a double, but the block that
            // uses it is skipped.
            double step = (100 / Convert.ToDouble(dt.Rows.Count));
            double progress = 0;

            if (dt.Rows.Count > 0)
            {
                
                csEntityInventory objentity = new csEntityInventory();

                lblProgress.IsVisible = true;

                query = "INSERT INTO bbapp_real_inventory (description, total_pallets,total_boxes,token,total_weight) VALUES ( '" + sql_escape(inventory_description) + "','" + qty_pallets_total.ToString() + "','" + qty_boxes_total.ToString() + "','" + sql_escape(token) + "','" + sql_escape(weight_total.ToString()) + "'); ";

                foreach (DataRow i in dt.Rows)
                {
                    last_pallet_id = i["pallet_id"].ToString();
                    query = query + "INSERT INTO bbapp_real_inventory_details (id_pallet,token,quantity_boxes,product,lot,weight) VALUES ('" + sql_escape(last_pallet_id) + "','" + sql_escape(token) + "','" + sql_escape(i["qty_boxes"].ToString()) + "','" + sql_escape(i["product"].ToString()) + "','" + sql_escape(i["lot"].ToString()) + "','" + sql_escape(i["weight"].ToString()) + "'); ";

                    // Progress tracks building the batch text, not the database write; 100.0% is
                    // set again only once the write succeeds.
                    progress += step;
                    lblProgress.Text = progress.ToString("0.0") + "%";

                }

                try
                {
                    objentity.setRealInventoryDetails(query);
                    lblProgress.Text = "100.0%";
                }
                catch (Exception ex)
                {
                    // The alert is started without waiting, so false is returned at once while the
                    // label turns red with a connection message.
                    DisplayAlert("Error", ex.Message, "OK");
                    lblProgress.BackgroundColor = Color.Red;
                    lblProgress.Text = "Database error, please check your connection.";
                    return false;
                }

            }

            return true;

        }

        /// <summary>
        /// Opens the file named by csFiles.get_data_file_name and reads it to the end, discarding
        /// each line; nothing is returned, and a file that cannot be opened throws.
        /// </summary>
        private void get_Data_from_file()
        {

            string temp_fileName;

            temp_fileName = csFiles.get_data_file_name();

            using (System.IO.StreamReader sr = new System.IO.StreamReader(temp_fileName))
            {
                while (sr.Peek() >= 0)
                {
                    sr.ReadLine();
                }
            }

        }

        /// <summary>
        /// A description is required before counting. Once set, it is locked, create_new_inventory
        /// is called and the save button is shown, though the button stays disabled until a pallet
        /// is confirmed.
        /// </summary>
        private void btnSaveInventoryDescription_Clicked(object sender, EventArgs e)
        {
            
            if (!string.IsNullOrEmpty(txtInventoryDescription.Text))
            {

                inventory_description = txtInventoryDescription.Text;
                txtInventoryDescription.IsEnabled = false;
                btnSaveInventoryDescription.IsEnabled = false;
                btnSaveInventory.IsVisible = true;
                create_new_inventory();
                txtInputData.Focus();

            }
            else
            {

                DisplayAlert("Warning!", "Please provide the Inventory description", "Ok");

            }
        }

        /// <summary>
        /// Drops the pending pallet without touching dt, dtPallets or the totals; the list is
        /// redrawn from dtPallets and the mode goes back to Scan.
        /// </summary>
        private void btnCancelPallet_Clicked(object sender, EventArgs e)
        {
            txtInputData.IsEnabled = true;
            ReversePopulateList(dtPallets);
            action = "Scan";
            txtInputData.Text = "";
            txtInputData.Focus();

        }

        /// <summary>
        /// Clears the input before set_actions changes the mode.
        /// </summary>
        private void btnActionInputData_Clicked(object sender, EventArgs e)
        {
            txtInputData.Text = "";
            txtInputData.Focus();
            set_actions();
        }

        private void txtQtyOnPallet_BindingContextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Caps a quantity entry at three characters, so 999 at most, by restoring
        /// data_textbox_temp when a fourth is typed; the empty catch swallows any failure, such as
        /// a null Text.
        /// </summary>
        private void txtQtyOnPallet_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                if (((Entry)sender).Text.Length > 3)
                {
                    ((Entry)sender).Text = data_textbox_temp;
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Asks before leaving; Yes pops every page back to the navigation root, and No leaves the
        /// page as it is.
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
        /// Each read builds a new Command wrapping Volver.
        /// </summary>
        public Command CommandGoBack => new Command(async () => await Volver());

        //Botion para back desde aqui
        private void btnBack_Clicked(object sender, EventArgs e)
        {
            // Not awaited, so the click handler returns while the dialog is still open.
            Volver();
        }
    }
}
