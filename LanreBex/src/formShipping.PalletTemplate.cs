/*
 * Builds a data template in code for pallet items: each item renders as a framed, single-row grid
 * of four centred labels, each bound by name to a string property of rpalletlist.
 * CreatePalletTemplate lays out the grid and calls CreatePalletLabel once per cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanreBex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class formShipping : ContentPage
	{
		/// <summary>
		/// The template's binding paths match these property names, so renaming one leaves its
		/// column blank without raising an error.
		/// </summary>
		public class rpalletlist
		{
			public string PID { get; set; }
			public string Lot { get; set; }
			public string Description { get; set; }
			public string Boxes { get; set; }
		}

		private static DataTemplate CreatePalletTemplate()
		{
			// The lambda runs once per templated item, so each item gets its own grid and labels.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					HeightRequest = 25d
				};
				// Star weights are relative and total 0.9, so Description gets 0.4/0.9 (about 44%)
				// of the width and Boxes about 11%.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				// PID uses a fixed size of 13, while the other labels use the platform's Caption
				// size.
				grid.Children.Add(CreatePalletLabel(0, 13d, "PID"));
				grid.Children.Add(CreatePalletLabel(1, Device.GetNamedSize(NamedSize.Caption, typeof(Label)), "Lot"));
				grid.Children.Add(CreatePalletLabel(2, Device.GetNamedSize(NamedSize.Caption, typeof(Label)), "Description"));
				grid.Children.Add(CreatePalletLabel(3, Device.GetNamedSize(NamedSize.Caption, typeof(Label)), "Boxes"));

				return new Frame
				{
					Padding = new Thickness(0d),
					CornerRadius = 0f,
					IsClippedToBounds = true,
					Content = grid
				};
			});
		}

		private static Label CreatePalletLabel(int column, double fontSize, string path)
		{
			var label = new Label
			{
				FontAttributes = FontAttributes.None,
				TextColor = Color.DarkCyan,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				FontSize = fontSize
			};
			Grid.SetColumn(label, column);
			// The binding resolves against each item's BindingContext rather than the page.
			label.SetBinding(Label.TextProperty, new Binding(path));
			return label;
		}
	}
}
