/*
 * A Xamarin.Forms page whose constructor only builds the controls declared in its XAML layout.
 */
using Xamarin.Forms;


using LanreBex;

namespace LanreBex
{
    public partial class formSignShipping : ContentPage
    {
        public formSignShipping()
        {
            InitializeComponent();

            
        }


        private void setDriverSign(string id)
        {
        }
        



    }

}
