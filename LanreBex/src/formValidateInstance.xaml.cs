using System;

using Xamarin.Forms;
using LanreBex.Functions;

namespace LanreBex
{
    public partial class formValidateInstance : ContentPage
    {
        #region *** PUBLIC VAR ***
        /// <summary>
        /// Use to restore uuid value if it's over 17 characters.
        /// </summary>
        public string uuid_bkup = "";
        #endregion

        #region *** CONSTRUCTOR ***
        public formValidateInstance()
        {
            InitializeComponent();
        }
        #endregion
        #region *** FORM EVENTS ***
        private void txtUUID_TextChanged(object sender, TextChangedEventArgs e)
        {
            string uuid_tmp = txtUUID.Text;
            int pos = uuid_tmp.Length;
            
            // Up to 17 characters are accepted. At 18 the text reverts to the last accepted value,
            // so the field never holds more than 17.
            if (pos < 18)
            {
                uuid_bkup = txtUUID.Text;

                // Dashes go in after the 5th and 11th characters, giving a 5-5-5 layout, e.g.
                // ABCDE-FGHIJ-KLMNO. Setting Text raises this event again with length 6 or 12,
                // which matches no case, so no second dash is added. Erasing back to 5 or 11
                // characters adds none, so a dash can be erased.
                switch (e.OldTextValue != null && e.OldTextValue.Length > pos ? 0 : pos)
                {
                    case 5:
                        uuid_tmp += "-";
                        txtUUID.Text = uuid_tmp;
                        break;

                    case 11:
                        uuid_tmp += "-";
                        txtUUID.Text = uuid_tmp;
                        break;
                }

                // Only the first 14 characters are upper-cased. Later characters keep the case
                // they were typed in.
                if (pos == 14)
                {
                    txtUUID.Text = txtUUID.Text.ToUpperInvariant();
                }
            }
            else
                txtUUID.Text = uuid_bkup;
        }

        private void btnSaveUUID_Clicked(object sender, EventArgs e)
        {
            string uuid_tmp = txtUUID.Text;

            // Empty input is ignored without any alert. Only a 17-character code is saved.
            if (!string.IsNullOrEmpty(txtUUID.Text))
            {
                if (uuid_tmp.Length == 17)
                {
                    try
                    {
                        csFiles.SaveText(uuid_tmp);
                        DisplayAlert("Info!", "Your account is ready Please close your app and open it again.", "OK");
                                
                    }
                    catch
                    {
                        DisplayAlert("Houston, we have a problem.", "Something is wrong.", "OK");
                    }
                }
                else
                {
                    DisplayAlert("Alert", "Your UUID code is not correct, please try again.", "OK");
                }
            }
        }
        #endregion
    }
}
