/*
 * Loads a JSON list of locations from the app's Resources folder when the window loads, groups
 * them by province name and shows the provinces in a tree view ordered by name. Clicking a
 * Location node in the tree stores it in the Location property and fills the detail labels. OK
 * sets DialogResult to true only when a location has been picked.
 */
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace DesktopiCalendar
{
    /// <summary>
    /// LocationWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LocationWindow : Window
    {
        public static LocationWindow staticLocationWindow = null;
        /// <summary>
        /// Stays null until a Location node in the tree is clicked; btnOK_Click reads it to choose
        /// the dialog result.
        /// </summary>
        public Location Location { get; private set; } = null;
        private Dictionary<string, Province> provinces = new Dictionary<string, Province>();

        public LocationWindow()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            DesktopiCalendar.Core.Utils.RemoveIcon(this);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            using (StreamReader sr = File.OpenText(Path.Combine(Setting.Instance().AppPath, "Resources/cn.cities.json")))
            using (JsonTextReader jtr = new JsonTextReader(sr))
            {
                List<Location> locations = new JsonSerializer().Deserialize<List<Location>>(jtr);

                foreach (var location in locations)
                {
                    string provinceName = location.AddressComponent.Province;
                    // A Province is created the first time a name is seen, so each province name
                    // maps to one Province that gathers every location carrying that name.
                    if (!provinces.ContainsKey(provinceName))
                    {
                        provinces.Add(provinceName, new Province(provinceName));
                    }
                    provinces[provinceName].InsertLocation(location);
                }
            }

            // Rebuilt ordered by province name before the values are handed to the tree.
            provinces = provinces
                .OrderBy(o => o.Key)
                .ToDictionary(o => o.Key, p => p.Value);

            tvLocation.ItemsSource = provinces.Values.ToList();
        }

        private void tvLocation_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only Location items are taken; a click on a province node leaves the previous choice
            // and labels unchanged.
            if (tvLocation.SelectedItem != null &&
                tvLocation.SelectedItem is Location)
            {
                Location = tvLocation.SelectedItem as Location;

                lblCity.Content = Location.AddressComponent.City;
                lblDistrict.Content = Location.AddressComponent.District;
                lblStreet.Content = Location.AddressComponent.Street;
                // Shows coordinates to two decimals, e.g. latitude 39.904 and longitude 116.407
                // give (39.90,116.41).
                lblPoint.Content = $"({Location.Coord.Latitude:0.00},{Location.Coord.Longitude:0.00})";
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Without a chosen location the dialog closes with false.
            if (Location != null)
            {
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }
    }
}
