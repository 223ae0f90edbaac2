/*
 * Engine options page: the horsepower, engine type and volume selectors write their choices into
 * the car object shared through Application.Current.GetCar(). Each change runs Calculate, which
 * reprices all three from their selected indexes, stores the prices and total back on the car,
 * redraws the car summary through PopulateCarData and replays the price animation. On load the
 * page draws the summary first and then shows the prices already stored on the car.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Input;
using CarConfigurator_Example;
using System.Windows.Browser;
using System.Windows.Input;
using SelectionChangedEventArgs = Telerik.Windows.Controls.SelectionChangedEventArgs;
using SelectionChangedEventHandler = Telerik.Windows.Controls.SelectionChangedEventHandler;

namespace CarConfigurator
{
    /// <summary>
    /// engineType.SelectedIndex is cast straight to this enum, so the selector's items must stay in
    /// this order: index 0 is V6, 1 is V8 and 2 is V12.
    /// </summary>
    public enum EngineType
    {
        V6,
        V8,
        V12
    }

    public partial class EnginePage : RadPage
    {
        public EnginePage()
        {
            InitializeComponent();
            AttachEvents();
        }

        private void AttachEvents()
        {
            BHP.SelectionChanged += new SelectionChangedEventHandler(BHP_SelectionChanged);
            Volume.SelectionChanged += new SelectionChangedEventHandler(Volume_SelectionChanged);
            engineType.SelectionChanged += new SelectionChangedEventHandler(EngineType_SelectionChanged);
            Loaded += new RoutedEventHandler(EnginePage_Loaded);
        }

        private void EnginePage_Loaded(object sender, RoutedEventArgs e)
        {
            PopulateCarData();
            GetDefaultValues();
        }

        private void EngineType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Application.Current.GetCar().EngineType = (CarConfigurator.EngineType)engineType.SelectedIndex;
            selectedEngine.Text = "Current selected engine type: " + Application.Current.GetCar().EngineType.ToString();
            Calculate();
        }

        private void Volume_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is cast to ContentControl, so the selector's items must be content
            // controls; the stored value is their shown text, not a number.
            Application.Current.GetCar().Volume = ((ContentControl)Volume.SelectedItem).Content.ToString();
            selectedVolume.Text = "Volume: " + Application.Current.GetCar().Volume;
            Calculate();
        }

        private void BHP_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Application.Current.GetCar().Bhp = ((ContentControl)BHP.SelectedItem).Content.ToString();
            selectedBHP.Text = "Current selected bhp: " + Application.Current.GetCar().Bhp;
            Calculate();
        }

        private void PopulateCarData()
        {
            Helper helper = new Helper();
            string name = Application.Current.GetCar().Name;
            carPrice.Text = Application.Current.GetCar().Price;
            string color = Application.Current.GetCar().Color;
            carImage.Source = new BitmapImage(new Uri("/Images/Cars/" + name + color + ".png", UriKind.Relative));
            // The model name is the part before the first hyphen, so "ABC-1" gives "ABC"; a name
            // without a hyphen makes IndexOf return -1 and Remove throw.
            carModel.Text = name.Remove(name.IndexOf("-"));
            secondImage.Margin = helper.SetSecondWheelMargin(name, carName);
        }

        private void GetDefaultValues()
        {
            selectedVolumePrice.Text = string.Format("{0:c}", Application.Current.GetCar().VolumePrice);
            selectedEnginePrice.Text = string.Format("{0:c}", Application.Current.GetCar().EnginePrice);
            selectedBHPPrice.Text = string.Format("{0:c}", Application.Current.GetCar().BhpPrice);
        }

        /// <summary>
        /// Each price grows by 1000 per step of its selector's index. With BHP index 2, engine
        /// index 1 and volume index 0, the prices are 3000, 11000 and 1000, and EnginePrice becomes
        /// their sum, 15000.
        /// </summary>
        private void Calculate()
        {
            //BHP
            int currentBhp = (BHP.SelectedIndex * 1000) + 1000;
            selectedBHPPrice.Text = string.Format("{0:c}", currentBhp);

            //Engine Type
            int currentEngine = (engineType.SelectedIndex * 1000) + 10000;
            selectedEnginePrice.Text = string.Format("{0:c}", currentEngine);

            //Volume
            int currentVolume = (Volume.SelectedIndex * 1000) + 1000;
            selectedVolumePrice.Text = string.Format("{0:c}", currentVolume);

            Application.Current.GetCar().VolumePrice = currentVolume;
            Application.Current.GetCar().BhpPrice = currentBhp;
            Application.Current.GetCar().EnginePrice = currentBhp + currentEngine + currentVolume;

            // The total adds the wheel and color prices already stored on the car. Price keeps it
            // as currency text, which PopulateCarData then copies into carPrice.
            int total = Application.Current.GetCar().EnginePrice + Application.Current.GetCar().Wheels + Application.Current.GetCar().ColorPrice;
            Application.Current.GetCar().Price = string.Format("{0:c}", total);

            PopulateCarData();

            // Stopping first makes the animation restart from the beginning even if it is still
            // running.
            priceAnimation.Stop();
            priceAnimation.Begin();
        }

        private void PriceAnimation_Completed(object sender, EventArgs e)
        {
            priceAnimation.Stop();
        }

        private void Navigate_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a fixed external page in a new browser window.
            HtmlPage.Window.Navigate(new Uri("http://www.vendor.example/login.aspx?ReturnUrl=%2faccount%2ffree-trials.aspx"), "_blank");
        }

        private void CarImage_Loaded(object sender, RoutedEventArgs e)
        {
            // The wheel images are shown only after the car image has loaded.
            firstWheel.Visibility = Visibility.Visible;
            secondWheel.Visibility = Visibility.Visible;
        }
    }
}
