/*
 * Main menu page. On construction it loads company data through csEntityCompany, then appends the
 * company name to the lblAppName label. If any step throws, it shows an alert instead. Each button
 * handler pushes a new form page onto the navigation stack.
 */
using System;
using System.Data;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;
using StackLayout = Xamarin.Forms.StackLayout;

namespace LanreBex
{
    public partial class MainPage : ContentPage
    {
        private string UUID = "00000-00000-00000";
        private string myUUID;
      
        public MainPage()
        {
            try
            {
                InitializeComponent();
                string myNamecompany = null;
                csEntityCompany myCompany = new csEntityCompany();
                DataTable myDataTable = myCompany.getCompanyInfo();
                // A null table leaves the name null, and appending null to a string adds nothing,
                // so the label keeps its text.
                if (myDataTable != null)
                {
                    foreach (DataRow myRow in myDataTable.Rows)
                    {
                        // Each row overwrites the name, so the last row's "nombre" value is the
                        // one shown.
                        myNamecompany = myRow["nombre"].ToString();
                    }
                }
                lblAppName.Text = lblAppName.Text + myNamecompany;

            }
            catch
            {
                // This catch handles exceptions from InitializeComponent and from the company
                // lookup alike.
                DisplayAlert("Error 101", "Please check your internet connection.", "Ok");
            }
           
           
        }

        private async void btnPalletInformation_Clicked(object sender, EventArgs e)
        {
            // Only this handler awaits the push; the others start it without awaiting.
            await Navigation.PushAsync(new formPalletInformation());
        }

        private  void btnCountInventory_Clicked(object sender, EventArgs e)
        {
          
             Navigation.PushAsync(new formInventory());
        }

        private void btnProduction_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new formProduction());
        }
        private void btnRackPallet_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new formRackPallet());
        }
        private void btnShipping_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new formShipping());
        }
    }
}
