/*
 * Builds the inventory page in code as a four-column grid. It holds the header, description entry,
 * totals and save button, mode icons and input box, product list with an editable quantity per
 * line, confirm and cancel buttons and twelve pallet labels, with a hidden progress label below.
 * Its handlers live in the Buttons part.
 */
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;

namespace LanreBex
{
    public partial class formInventory : ContentPage
    {
        private Button btnBack, btnSaveInventoryDescription, btnSaveInventory, btnActionInputData, btnConfirmPallet, btnCancelPallet;
        private Entry txtInventoryDescription, txtTempHiden, txtInputData;
        private Label lblQtyPalletsCount, lblQtyBoxesCount, lblWeightTotal, lblIconInputDataScan, lblIconInputDataEdit, lblIconInputDataDelete, lblProgress;
        private Label lblPallet1, lblPallet2, lblPallet3, lblPallet4, lblPallet5, lblPallet6, lblPallet7, lblPallet8, lblPallet9, lblPallet10, lblPallet11, lblPallet12;
        private StackLayout stlIconInputData, stlInputData, stlActionInputData;
        private CollectionView cvwDataProduct;

        private void InitializeComponent()
        {
            Color headerColor = Color.FromHex("#2196F3");

            NavigationPage.SetHasNavigationBar(this, false);
            Resources.Add(StyleSheet.FromResource("styles/styles.css", typeof(formInventory).GetTypeInfo().Assembly));

            var mainLayout = new StackLayout();

            var mainGrid = new Grid
            {
                InputTransparent = false,
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                RowSpacing = 2
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 18 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 60 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 38 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 15 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 200 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 82 });
            for (int i = 0; i < 4; i++)
            {
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            // Header
            var headerLayout = new StackLayout
            {
                BackgroundColor = headerColor,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(headerLayout, 0);
            Grid.SetColumn(headerLayout, 0);
            Grid.SetColumnSpan(headerLayout, 4);

            var headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = 18 });
            for (int i = 0; i < 6; i++)
            {
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            btnBack = new Button
            {
                StyleId = "btnBack",
                Margin = new Thickness(-11),
                FontFamily = "1fontello",
                Text = "\uF0A8",
                BackgroundColor = headerColor,
                TextColor = Color.White,
                IsEnabled = true,
                FontSize = 20
            };
            Grid.SetColumn(btnBack, 0);
            Grid.SetRow(btnBack, 0);
            btnBack.Clicked += btnBack_Clicked;
            headerGrid.Children.Add(btnBack);

            var lblTitle = new Label
            {
                Margin = new Thickness(-11),
                Text = "Inventory",
                BackgroundColor = headerColor,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                IsEnabled = true,
                FontSize = 20,
                WidthRequest = 200,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(lblTitle, 0);
            Grid.SetColumn(lblTitle, 1);
            Grid.SetColumnSpan(lblTitle, 5);
            headerGrid.Children.Add(lblTitle);

            headerLayout.Children.Add(headerGrid);
            mainGrid.Children.Add(headerLayout);

            // Inventory description
            var descriptionLayout = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(descriptionLayout, 1);
            Grid.SetColumn(descriptionLayout, 0);
            Grid.SetColumnSpan(descriptionLayout, 3);

            txtInventoryDescription = new Entry
            {
                StyleId = "txtInventoryDescription",
                IsEnabled = true,
                WidthRequest = 350,
                Text = "",
                Placeholder = "Inventory description",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(txtInventoryDescription, 0);
            Grid.SetRow(txtInventoryDescription, 0);
            Grid.SetColumnSpan(txtInventoryDescription, 3);
            descriptionLayout.Children.Add(txtInventoryDescription);
            mainGrid.Children.Add(descriptionLayout);

            var saveDescriptionLayout = new StackLayout { BackgroundColor = Color.Transparent };
            Grid.SetRow(saveDescriptionLayout, 1);
            Grid.SetColumn(saveDescriptionLayout, 3);

            btnSaveInventoryDescription = new Button { StyleId = "btnSaveInventoryDescription" };
            btnSaveInventoryDescription.Clicked += btnSaveInventoryDescription_Clicked;
            btnSaveInventoryDescription.IsEnabled = true;
            btnSaveInventoryDescription.WidthRequest = 350;
            btnSaveInventoryDescription.FontFamily = "1fontello";
            btnSaveInventoryDescription.Text = "\uE804";
            btnSaveInventoryDescription.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnSaveInventoryDescription.CornerRadius = 5;
            btnSaveInventoryDescription.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button));
            btnSaveInventoryDescription.Margin = new Thickness(2);
            btnSaveInventoryDescription.HeightRequest = 35;
            btnSaveInventoryDescription.VerticalOptions = LayoutOptions.CenterAndExpand;
            btnSaveInventoryDescription.BackgroundColor = Color.FromHex("#FFC107");
            btnSaveInventoryDescription.TextColor = Color.White;
            saveDescriptionLayout.Children.Add(btnSaveInventoryDescription);

            txtTempHiden = new Entry
            {
                StyleId = "txtTempHiden",
                Text = "",
                IsVisible = false
            };
            saveDescriptionLayout.Children.Add(txtTempHiden);
            mainGrid.Children.Add(saveDescriptionLayout);

            // Totals
            var palletsCountLayout = new StackLayout { BackgroundColor = Color.LightSkyBlue };
            Grid.SetColumn(palletsCountLayout, 0);
            Grid.SetRow(palletsCountLayout, 2);
            lblQtyPalletsCount = new Label
            {
                StyleId = "lblQtyPalletsCount",
                Text = "",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            palletsCountLayout.Children.Add(lblQtyPalletsCount);
            mainGrid.Children.Add(palletsCountLayout);

            var boxesCountLayout = new StackLayout { BackgroundColor = Color.LightGreen };
            Grid.SetColumn(boxesCountLayout, 1);
            Grid.SetRow(boxesCountLayout, 2);
            lblQtyBoxesCount = new Label
            {
                StyleId = "lblQtyBoxesCount",
                Text = "",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            Grid.SetColumn(lblQtyBoxesCount, 1);
            Grid.SetRow(lblQtyBoxesCount, 1);
            boxesCountLayout.Children.Add(lblQtyBoxesCount);
            mainGrid.Children.Add(boxesCountLayout);

            var weightTotalLayout = new StackLayout { BackgroundColor = Color.LightCoral };
            Grid.SetColumn(weightTotalLayout, 2);
            Grid.SetRow(weightTotalLayout, 2);
            lblWeightTotal = new Label
            {
                StyleId = "lblWeightTotal",
                Text = "",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            Grid.SetColumn(lblWeightTotal, 1);
            Grid.SetRow(lblWeightTotal, 1);
            weightTotalLayout.Children.Add(lblWeightTotal);
            mainGrid.Children.Add(weightTotalLayout);

            var saveInventoryLayout = new StackLayout { BackgroundColor = Color.Transparent };
            Grid.SetColumn(saveInventoryLayout, 3);
            Grid.SetRow(saveInventoryLayout, 2);
            btnSaveInventory = new Button
            {
                StyleId = "btnSaveInventory",
                FontFamily = "1fontello",
                Text = "\uF0EE"
            };
            btnSaveInventory.Clicked += btnSaveInventory_Clicked;
            btnSaveInventory.BackgroundColor = Color.Green;
            btnSaveInventory.TextColor = Color.White;
            btnSaveInventory.IsEnabled = false;
            btnSaveInventory.CornerRadius = 5;
            btnSaveInventory.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button));
            btnSaveInventory.Margin = new Thickness(2);
            btnSaveInventory.HeightRequest = 35;
            btnSaveInventory.VerticalOptions = LayoutOptions.Center;
            saveInventoryLayout.Children.Add(btnSaveInventory);
            mainGrid.Children.Add(saveInventoryLayout);

            // Input data icons
            stlIconInputData = new StackLayout
            {
                StyleId = "stlIconInputData",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(stlIconInputData, 2);
            Grid.SetRow(stlIconInputData, 3);

            lblIconInputDataScan = new Label
            {
                StyleId = "lblIconInputDataScan",
                FontFamily = "1fontello",
                Text = "\uE81B",
                TextColor = Color.DodgerBlue,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = true
            };
            lblIconInputDataScan.Unfocused += txtInputData_Unfocused;
            lblIconInputDataScan.WidthRequest = 80;
            lblIconInputDataScan.HorizontalTextAlignment = TextAlignment.End;
            lblIconInputDataScan.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            stlIconInputData.Children.Add(lblIconInputDataScan);

            lblIconInputDataEdit = new Label
            {
                StyleId = "lblIconInputDataEdit",
                FontFamily = "1fontello",
                Text = "\uE818",
                TextColor = Color.Orange,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = false
            };
            lblIconInputDataEdit.Unfocused += txtInputData_Unfocused;
            lblIconInputDataEdit.WidthRequest = 80;
            lblIconInputDataEdit.HorizontalTextAlignment = TextAlignment.End;
            lblIconInputDataEdit.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            stlIconInputData.Children.Add(lblIconInputDataEdit);

            lblIconInputDataDelete = new Label
            {
                StyleId = "lblIconInputDataDelete",
                FontFamily = "1fontello",
                Text = "\uF1F8",
                TextColor = Color.IndianRed,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = false
            };
            lblIconInputDataDelete.Unfocused += txtInputData_Unfocused;
            lblIconInputDataDelete.WidthRequest = 80;
            lblIconInputDataDelete.HorizontalTextAlignment = TextAlignment.End;
            lblIconInputDataDelete.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            stlIconInputData.Children.Add(lblIconInputDataDelete);
            mainGrid.Children.Add(stlIconInputData);

            // Input data
            stlInputData = new StackLayout
            {
                StyleId = "stlInputData",
                BackgroundColor = Color.Transparent
            };
            Grid.SetColumn(stlInputData, 1);
            Grid.SetRow(stlInputData, 3);
            Grid.SetColumnSpan(stlInputData, 2);

            txtInputData = new Entry
            {
                StyleId = "txtInputData",
                Placeholder = "Pallet ID",
                TextColor = Color.LightGray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry))
            };
            txtInputData.Unfocused += txtInputData_Unfocused;
            txtInputData.WidthRequest = 150;
            txtInputData.Keyboard = Keyboard.Text;
            txtInputData.HorizontalTextAlignment = TextAlignment.Center;
            stlInputData.Children.Add(txtInputData);
            mainGrid.Children.Add(stlInputData);

            stlActionInputData = new StackLayout
            {
                StyleId = "stlActionInputData",
                BackgroundColor = Color.Transparent
            };
            Grid.SetColumn(stlActionInputData, 0);
            Grid.SetRow(stlActionInputData, 3);
            Grid.SetColumnSpan(stlActionInputData, 1);

            btnActionInputData = new Button
            {
                StyleId = "btnActionInputData",
                FontFamily = "Lobster",
                Text = ""
            };
            btnActionInputData.Clicked += btnActionInputData_Clicked;
            btnActionInputData.TextColor = Color.White;
            btnActionInputData.HorizontalOptions = LayoutOptions.CenterAndExpand;
            btnActionInputData.VerticalOptions = LayoutOptions.CenterAndExpand;
            btnActionInputData.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button));
            btnActionInputData.Unfocused += txtInputData_Unfocused;
            btnActionInputData.WidthRequest = 80;
            btnActionInputData.HeightRequest = 40;
            btnActionInputData.BackgroundColor = Color.DodgerBlue;
            btnActionInputData.CornerRadius = 5;
            stlActionInputData.Children.Add(btnActionInputData);
            mainGrid.Children.Add(stlActionInputData);

            // Product list headers
            var lotHeaderLayout = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(lotHeaderLayout, 0);
            Grid.SetRow(lotHeaderLayout, 4);
            lotHeaderLayout.Children.Add(new Label
            {
                Text = "Lot",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Padding = new Thickness(-2),
                FontAttributes = FontAttributes.Bold
            });
            mainGrid.Children.Add(lotHeaderLayout);

            var descriptionHeaderLayout = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(descriptionHeaderLayout, 1);
            Grid.SetColumnSpan(descriptionHeaderLayout, 2);
            Grid.SetRow(descriptionHeaderLayout, 4);
            descriptionHeaderLayout.Children.Add(new Label
            {
                Text = "Description",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Padding = new Thickness(-2),
                FontAttributes = FontAttributes.Bold
            });
            mainGrid.Children.Add(descriptionHeaderLayout);

            var quantityHeaderLayout = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(quantityHeaderLayout, 3);
            Grid.SetRow(quantityHeaderLayout, 4);
            quantityHeaderLayout.Children.Add(new Label
            {
                Text = "Quantity",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Padding = new Thickness(-2),
                FontAttributes = FontAttributes.Bold
            });
            mainGrid.Children.Add(quantityHeaderLayout);

            // Product list
            var productsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.LightGray
            };
            Grid.SetColumn(productsLayout, 0);
            Grid.SetRow(productsLayout, 5);
            Grid.SetColumnSpan(productsLayout, 4);

            cvwDataProduct = new CollectionView
            {
                StyleId = "cvwDataProduct",
                Margin = new Thickness(4),
                SelectionMode = SelectionMode.Single
            };
            Grid.SetRow(cvwDataProduct, 6);
            Grid.SetColumnSpan(cvwDataProduct, 4);
            cvwDataProduct.SelectionChanged += OnCollectionViewSelectionChanged;
            cvwDataProduct.IsEnabled = false;
            cvwDataProduct.ItemTemplate = new DataTemplate(() =>
            {
                var productGrid = new Grid { HeightRequest = 25 };
                productGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });
                productGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.5, GridUnitType.Star) });
                productGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.2, GridUnitType.Star) });
                productGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var lblLot = new Label
                {
                    FontAttributes = FontAttributes.None,
                    TextColor = Color.DarkCyan,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                lblLot.SetBinding(Label.TextProperty, "lot");
                Grid.SetColumn(lblLot, 0);
                productGrid.Children.Add(lblLot);

                var lblDescription = new Label
                {
                    FontAttributes = FontAttributes.None,
                    TextColor = Color.DarkCyan,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label))
                };
                lblDescription.SetBinding(Label.TextProperty, "description");
                Grid.SetColumn(lblDescription, 1);
                productGrid.Children.Add(lblDescription);

                var txtQtyOnPallet = new Entry
                {
                    StyleId = "txtQtyOnPallet",
                    FontAttributes = FontAttributes.None,
                    TextColor = Color.DarkCyan,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry)),
                    Margin = new Thickness(-8),
                    Keyboard = Keyboard.Numeric
                };
                txtQtyOnPallet.Focused += txtQtyOnPallet_Focused;
                txtQtyOnPallet.BindingContextChanged += txtQtyOnPallet_BindingContextChanged;
                txtQtyOnPallet.TextChanged += txtQtyOnPallet_TextChanged;
                txtQtyOnPallet.SetBinding(Entry.TextProperty, "qty");
                txtQtyOnPallet.SelectionLength = 2;
                Grid.SetColumn(txtQtyOnPallet, 2);
                productGrid.Children.Add(txtQtyOnPallet);

                return new Frame
                {
                    Padding = new Thickness(2),
                    CornerRadius = 2,
                    IsClippedToBounds = true,
                    Content = productGrid
                };
            });
            productsLayout.Children.Add(cvwDataProduct);
            mainGrid.Children.Add(productsLayout);

            // Pallet confirmation
            var confirmPalletLayout = new StackLayout { BackgroundColor = Color.Transparent };
            Grid.SetColumn(confirmPalletLayout, 2);
            Grid.SetColumnSpan(confirmPalletLayout, 2);
            Grid.SetRow(confirmPalletLayout, 6);
            btnConfirmPallet = new Button
            {
                StyleId = "btnConfirmPallet",
                FontFamily = "1fontello"
            };
            btnConfirmPallet.Clicked += btnConfirmPallet_Clicked;
            btnConfirmPallet.IsVisible = true;
            btnConfirmPallet.Text = "\uE804";
            btnConfirmPallet.BackgroundColor = Color.DodgerBlue;
            btnConfirmPallet.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button));
            btnConfirmPallet.TextColor = Color.White;
            btnConfirmPallet.Padding = new Thickness(-5);
            btnConfirmPallet.CornerRadius = 5;
            confirmPalletLayout.Children.Add(btnConfirmPallet);
            mainGrid.Children.Add(confirmPalletLayout);

            var cancelPalletLayout = new StackLayout { BackgroundColor = Color.Transparent };
            Grid.SetColumn(cancelPalletLayout, 0);
            Grid.SetColumnSpan(cancelPalletLayout, 2);
            Grid.SetRow(cancelPalletLayout, 6);
            btnCancelPallet = new Button
            {
                StyleId = "btnCancelPallet",
                FontFamily = "1fontello"
            };
            btnCancelPallet.Clicked += btnCancelPallet_Clicked;
            btnCancelPallet.IsVisible = true;
            btnCancelPallet.Text = "\uE819";
            btnCancelPallet.BackgroundColor = Color.IndianRed;
            btnCancelPallet.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button));
            btnCancelPallet.TextColor = Color.White;
            btnCancelPallet.Padding = new Thickness(-5);
            btnCancelPallet.CornerRadius = 5;
            cancelPalletLayout.Children.Add(btnCancelPallet);
            mainGrid.Children.Add(cancelPalletLayout);

            // Pallet list
            Label NewPalletLabel(string styleId)
            {
                return new Label
                {
                    StyleId = styleId,
                    Text = "",
                    TextColor = Color.Black,
                    BackgroundColor = Color.White,
                    IsVisible = true,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(2)
                };
            }

            var palletsColumn1 = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(palletsColumn1, 0);
            Grid.SetRow(palletsColumn1, 7);
            lblPallet1 = NewPalletLabel("lblPallet1");
            lblPallet1.Padding = new Thickness(0);
            palletsColumn1.Children.Add(lblPallet1);
            lblPallet2 = NewPalletLabel("lblPallet2");
            palletsColumn1.Children.Add(lblPallet2);
            lblPallet3 = NewPalletLabel("lblPallet3");
            palletsColumn1.Children.Add(lblPallet3);
            mainGrid.Children.Add(palletsColumn1);

            var palletsColumn2 = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(palletsColumn2, 1);
            Grid.SetRow(palletsColumn2, 7);
            lblPallet4 = NewPalletLabel("lblPallet4");
            lblPallet4.Padding = new Thickness(0);
            palletsColumn2.Children.Add(lblPallet4);
            lblPallet5 = NewPalletLabel("lblPallet5");
            palletsColumn2.Children.Add(lblPallet5);
            lblPallet6 = NewPalletLabel("lblPallet6");
            palletsColumn2.Children.Add(lblPallet6);
            mainGrid.Children.Add(palletsColumn2);

            var palletsColumn3 = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(palletsColumn3, 2);
            Grid.SetRow(palletsColumn3, 7);
            lblPallet7 = NewPalletLabel("lblPallet7");
            lblPallet7.Padding = new Thickness(0);
            palletsColumn3.Children.Add(lblPallet7);
            lblPallet8 = NewPalletLabel("lblPallet8");
            palletsColumn3.Children.Add(lblPallet8);
            lblPallet9 = NewPalletLabel("lblPallet9");
            palletsColumn3.Children.Add(lblPallet9);
            mainGrid.Children.Add(palletsColumn3);

            var palletsColumn4 = new StackLayout { BackgroundColor = Color.Gray };
            Grid.SetColumn(palletsColumn4, 3);
            Grid.SetRow(palletsColumn4, 7);
            lblPallet10 = NewPalletLabel("lblPallet10");
            lblPallet10.Padding = new Thickness(0);
            palletsColumn4.Children.Add(lblPallet10);
            lblPallet11 = NewPalletLabel("lblPallet11");
            palletsColumn4.Children.Add(lblPallet11);
            lblPallet12 = NewPalletLabel("lblPallet12");
            palletsColumn4.Children.Add(lblPallet12);
            mainGrid.Children.Add(palletsColumn4);

            mainLayout.Children.Add(mainGrid);

            lblProgress = new Label
            {
                StyleId = "lblProgress",
                Text = "",
                TextColor = Color.White,
                BackgroundColor = Color.LimeGreen,
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(5)
            };
            mainLayout.Children.Add(lblProgress);

            Content = mainLayout;
        }
    }
}
