/*
 * Looks up a pallet ID through csEntityInventory, fills the page labels with its stock, product,
 * inbound date, age, lot, customer and hold note, and lets the user switch the pallet between on
 * hold and released. The entry's unfocus handler loads the data and sets the shared onhold field.
 * btnSave_Clicked reads that field to choose hold or release and writes it back after a successful
 * update. Both handlers call set_btnsave_style to relabel the button, and the save handler acts on
 * the ID shown in lblPalletID, so a pallet must be loaded first.
 */
using System;
using System.Linq;
using System.Data;
using System.Net.NetworkInformation;

using System.Net.Sockets;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MySql.Data.MySqlClient;
using System.Threading.Tasks;
using LanreBex.clases.Entity;
using LanreBex.clases;

namespace LanreBex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formPalletInformation : ContentPage
    {
        string temp_pallet;
        /// <summary>
        /// Hold state of the loaded pallet: 0 means released and any other value means on hold. It
        /// picks both the action and the look of btnSave.
        /// </summary>
        int onhold;
        public formPalletInformation ()
        {
            InitializeComponent();            
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            txtpalletid.Focus();
        }
        /// <summary>
        /// Runs when the pallet entry loses focus. The entry is cleared right after it is read so
        /// it is empty for the next ID, and the focus call at the end puts the cursor back in it.
        /// </summary>
        void txtpallet_Unfocused(object sender, FocusEventArgs e)
        {
            var palletid = txtpalletid.Text;
			temp_pallet = palletid;
			txtpalletid.Text = "";
            // Number of the row being written in the mixed-pallet branch, starting at 1, used to
            // decide whether another line will follow.
            int x = 1;
            if (palletid != "")
            {
                try
                {
                    csEntityInventory objInventory = new csEntityInventory();
                    DataTable dt = objInventory.getPalletDetails(palletid);
                    
                    if (dt != null)
                    {
                        // Reset only for a pallet that is found, so an unknown one leaves the pallet
                        // shown and its button as they were.
                        onhold = 0;
                        lblStock.Text = "";
                        lblProduct.Text = "";
                        lblInboundDate.Text = "";
                        lblAgin.Text = "";
                        lblLot.Text = "";
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                // A mixto value above zero marks a pallet with several rows. Each
                                // row then adds a line to the stock, product, date, age and lot
                                // labels instead of replacing them.
                                if (Convert.ToInt32(dr["mixto"].ToString()) > 0)
                                {
                                    lblStock.Text = lblStock.Text + dr["quantity_boxes"].ToString();
                                    lblPalletID.Text = palletid;
                                    lblProduct.Text = lblProduct.Text + dr["descripcion"].ToString() + " " + objInventory.getProductSize(dr["id_size"].ToString()) + " " + objInventory.getProductQuality(dr["id_quality"].ToString());
                                    lblInboundDate.Text = lblInboundDate.Text + (objInventory.getReceivingDate(dr["id_receiving"].ToString()));
                                    lblAgin.Text = lblAgin.Text + objInventory.getProductAgin(dr["id_receiving"].ToString()) + " Days";
                                    lblLot.Text = lblLot.Text + dr["lot"].ToString() + " - " + objInventory.getCustomerLot(dr["lot"].ToString());
                                    lblCostumer.Text = objInventory.getPalletCostumerName(dr["id_customer"].ToString());
                                    txtOnHoldDescription.Text = dr["onhold_description"].ToString();
                                    // Customer, hold note and hold status are single fields, so
                                    // the last row read is the one that stays.
                                    onhold = Convert.ToUInt16(dr["onhold_status"].ToString());
                                    // A line break is added only while rows remain, so none is
                                    // left at the end. With two rows of 10 and 5 boxes, x is 1 and
                                    // the count is 2, so "10" gets "\n"; then x is 2, nothing is
                                    // added, and lblStock reads "10\n5".
                                    if (dt.Rows.Count > x)
                                    {
                                        lblStock.Text = lblStock.Text + "\n";
                                        lblProduct.Text = lblProduct.Text + "\n";
                                        lblInboundDate.Text = lblInboundDate.Text + "\n";
                                        lblAgin.Text = lblAgin.Text + "\n";
                                        lblLot.Text = lblLot.Text + "\n";
                                    }
                                    x = x + 1;
                                }
                                else
                                {
                                    // For a single-product pallet each row replaces the labels
                                    // outright, so with several rows only the last one is shown.
                                    onhold = Convert.ToUInt16(dr["onhold_status"].ToString());
                                    lblStock.Text = dr["quantity_boxes"].ToString();
                                    lblPalletID.Text = palletid;
                                    lblProduct.Text = dr["descripcion"].ToString() + " " + objInventory.getProductSize(dr["id_size"].ToString()) + " " + objInventory.getProductQuality(dr["id_quality"].ToString());
                                    lblInboundDate.Text = (objInventory.getReceivingDate(dr["id_receiving"].ToString()));
                                    lblAgin.Text = objInventory.getProductAgin(dr["id_receiving"].ToString()) + " Days";
                                    lblLot.Text = dr["lot"].ToString() + " - " + objInventory.getCustomerLot(dr["lot"].ToString());
                                    lblCostumer.Text = objInventory.getPalletCostumerName(dr["id_customer"].ToString());
                                    txtOnHoldDescription.Text = dr["onhold_description"].ToString();
                                }
                            }
                            else
                            {
                                //stock 0
                                lblStock.Text = "Out of stock";
                            }
                        }
                        // Called after every row has been read, so the button reflects the final
                        // hold state and the full stock text.
                        set_btnsave_style();
                    }
                    else
                    {
                        DisplayAlert("Warning", "Pallet ID not found", "OK");
                    }
                    txtpalletid.Focus();

                }
                catch (Exception ex)
                {
                    DisplayAlert("Error", ex.Message, "ok");
                }

            }

        }
        /// <summary>
        /// Asks for confirmation, then switches the hold of the pallet in lblPalletID. A pallet at
        /// 0 is put on hold with the typed description and flag 1; any other is released with an
        /// empty description and flag 0.
        /// </summary>
        async void btnSave_Clicked(object sender, EventArgs e)
        {
            var palletid = lblPalletID.Text;
            if (onhold == 0)
            {
                var answer = await DisplayAlert("Confirm", "Do you want to put this pallet ON HOLD?", "Yes", "No");
                if (answer)
                {
                    try
                    {
                        csEntityInventory objInventory = new csEntityInventory();
                        objInventory.setHoldPallet(txtOnHoldDescription.Text, 1, palletid);
                        // The local state changes only after setHoldPallet returns without
                        // throwing, so a failed update leaves the button as it was.
                        onhold = 1;
                        set_btnsave_style();
                        await DisplayAlert("Pallet On Hold", "Pallet ID " + palletid + " On Hold status.", "Ok");
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Error", ex.Message, "OK");
                    }
                }
            }
            else
            {
                var answer = await DisplayAlert("Confirm", "Do you want to RELEASE this pallet?", "Yes", "No");
                if (answer)
                {
                    try
                    {
                        csEntityInventory objInventory = new csEntityInventory();
                        objInventory.setHoldPallet("", 0, palletid);
                        onhold = 0;
                        set_btnsave_style();
                        await DisplayAlert("Pallet released", "Pallet ID " + palletid, "Ok");
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Error", ex.Message, "OK");
                    }
                }

            }
            txtpalletid.Focus();
        }
        /// <summary>
        /// Sets the button's color and label from onhold, then checks the stock. lblStock is split
        /// on line breaks and the lines are summed: "10\n5" gives 15 and keeps the button enabled,
        /// while a total of 0 overrides the earlier color and text and disables the button.
        /// </summary>
        private void set_btnsave_style()
        {
            if (onhold == 0)
            {
                btnSave.Background = Color.Orange;
                btnSave.Text = "On Hold " + lblPalletID.Text;
            }
            else
            {
                btnSave.Background = Color.Green;
                btnSave.Text = "Release " + lblPalletID.Text;
            }
            if (lblStock.Text.Split('\n').Sum(line => Convert.ToInt16(line)) == 0)
            {
                btnSave.IsEnabled = false;
                btnSave.Background = Color.LightGray;
                btnSave.Text = "Out of stock " ; 
            }
            else
            {
                btnSave.IsEnabled = true;
            }


        }
        /// <summary>
        /// Asks before leaving. Only Yes pops the navigation stack back to the root page; No keeps
        /// this page open.
        /// </summary>
        async private Task Volver()
        {
            var response = await DisplayAlert("Warning!", "Do you want return to the main menu?", "Yes", "No");

            if (response)
            {
                await Navigation.PopToRootAsync();
            }

        }
        /// <summary>
        /// Each read builds a new Command that runs the same confirm-and-return flow as the back
        /// button.
        /// </summary>
        Command CommandGoBack { get { return new Command(async () => await Volver()); } }
        async void btnBack_Clicked(object sender, EventArgs e)
        {

            await Volver();
        }



    }
}
