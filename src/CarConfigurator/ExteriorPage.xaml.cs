/*
 * Lets the user repaint the shared Car by clicking colour swatch images and drag a wheel style
 * from a list box onto two wheel images, keeping a running total price. On Loaded it reads the
 * car's name, colour, engine data and price string to fill the labels and car image, fills the
 * wheel list and registers drop handlers on both wheel images. A swatch click sets the car's
 * ColorPrice and Color, fades in the new picture with CarAnimation, and CarAnimation_Completed
 * then swaps the main image. Calculation sums the component prices and writes the total back to
 * Car.Price as a currency string. Pressing a list image lights the wheel borders with a radial
 * glow, and release, cancel or a completed drop clears it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CarConfigurator_Example;
using Telerik.Windows;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Browser;

namespace CarConfigurator
{
    public partial class ExteriorPage : RadPage
    {
        /// <summary>
        /// Only assigned in Button_Click, which navigates to a fresh instance of this same page.
        /// </summary>
        private NavigationService service;
        /// <summary>
        /// Name of the chosen swatch image; it also forms part of the car image file name.
        /// </summary>
        private string color;
        /// <summary>
        /// Car name read on load, such as "X5 - ", used as the prefix of every car image path.
        /// </summary>
        private string selectedCar;

        public ExteriorPage()
        {
            this.InitializeComponent();
            this.AttachEvents();
        }

        /// <summary>
        /// Handles drop events on either wheel image, and only DropComplete acts. The list box's
        /// selected index picks the picture, so index 2 loads "Wheel 02.png" for both wheels. The
        /// label's number is 119 * index + 1, so index 2 gives "Aluminium wheel 3 stars 239". The
        /// border glow is then cleared.
        /// </summary>
        protected virtual void DropInfo(object sender, DragDropEventArgs e)
        {

            if (e.Options.Status == DragStatus.DropComplete)
            {
                int index = this.listBox.SelectedIndex;
                firstWheel.Source = new BitmapImage(new Uri("/CarConfigurator-Example;component/Images/Wheels/Wheel 0" + index + ".png", UriKind.RelativeOrAbsolute));
                secondWheel.Source = new BitmapImage(new Uri("/CarConfigurator-Example;component/Images/Wheels/Wheel 0" + index + ".png", UriKind.RelativeOrAbsolute));
                firstBorder.Fill = new SolidColorBrush(Colors.Transparent);
                secondBorder.Fill = new SolidColorBrush(Colors.Transparent);
                wheelText.Text = "Aluminium wheel " + (index + 1) + " stars " + ((119 * index) + 1);
            }
        }

        /// <summary>
        /// Accepts every destination query, so both wheel images take any dragged item.
        /// </summary>
        protected virtual void OnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            if (e.Options.Status == DragStatus.DropDestinationQuery)
            {
                e.QueryResult = true;
            }
        }

        /// <summary>
        /// All eight swatches share one handler, which tells them apart by the sender's Name and
        /// Tag. Loaded is hooked so that data setup waits until the page is loaded.
        /// </summary>
        private void AttachEvents()
        {
            this.Loaded += new RoutedEventHandler(Page_Loaded);
            this.Black.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.Red.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.LightBlue.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.DarkBlue.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.Green.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.Yellow.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.White.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);
            this.Silver.MouseLeftButtonDown += new MouseButtonEventHandler(Color_MouseLeftButtonDown);            
        }

        /// <summary>
        /// The engine price shown is the stored total minus colour and wheels. For example, Price
        /// "$42,500.00" with ColorPrice 1500 and Wheels 0 shows $41,000.00. Calculation has to run
        /// last, because it overwrites the Price string read at the start.
        /// </summary>
        private void SetCarDefaultValues()
        {
            CarConfigurator_Example.Helper helper = new CarConfigurator_Example.Helper();
            this.selectedCar = Application.Current.GetCar().Name;
            int price = helper.ParceComponentPrices(Application.Current.GetCar().Price);
            this.enginePrice.Text = String.Format("{0:c}", (price - Application.Current.GetCar().ColorPrice) - Application.Current.GetCar().Wheels);
            this.color = Application.Current.GetCar().Color;
            carImage.Source = new BitmapImage(new Uri("/Images/Cars/" + this.selectedCar + this.color + ".png", UriKind.RelativeOrAbsolute));                           
            // Keeps the name up to its first hyphen, so "X5 - " gives "X5 ". A name with no hyphen
            // makes Remove throw.
            carModel.Text = this.selectedCar.Remove(this.selectedCar.IndexOf("-"));
            // Besides returning the margin, the helper writes the car's make into carName.
            this.secondImage.Margin = helper.SetSecondWheelMargin(this.selectedCar, carName);
            this.Engine.Text = Application.Current.GetCar().EngineType.ToString() + " " + Application.Current.GetCar().Volume + " " + Application.Current.GetCar().Bhp;
            this.Calculation();
        }

        /// <summary>
        /// The total is ColorPrice + EnginePrice + Wheels, stored back as a culture-dependent
        /// currency string. For example, 1500 + 41000 + 0 gives "$42,500.00" under US formatting.
        /// Readers of Price must parse it back to a number.
        /// </summary>
        private void Calculation()
        {
            int colorPrice = Application.Current.GetCar().ColorPrice;
            int enginePrice = Application.Current.GetCar().EnginePrice;
            int wheels = Application.Current.GetCar().Wheels;
            var result = colorPrice + enginePrice + wheels;
            Application.Current.GetCar().Price = String.Format("{0:c}", result);
            this.carPrice.Text = Application.Current.GetCar().Price;
        }

        /// <summary>
        /// Stops the price storyboard when it ends. NewCarImage_Loaded restarts it.
        /// </summary>
        private void PriceAnimation_Completed(object sender, EventArgs e)
        {
            this.priceAnimation.Stop();
        }

        /// <summary>
        /// The sender's Name becomes the colour, and its Tag picks the price tier: "standart" costs
        /// 1500 and any other tag 2000. The new picture goes into newCarImage, not carImage, and
        /// the main image is replaced only when CarAnimation completes.
        /// </summary>
        private void Color_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image img = sender as Image;
            this.color = img.Name;
            if (img.Tag.ToString() == "standart")
            {
                this.colorPrice.Text = "$1,500.00";
                Application.Current.GetCar().ColorPrice = 1500;
            }
            else
            {
                this.colorPrice.Text = "$2,000.00";
                Application.Current.GetCar().ColorPrice = 2000;
            }
            this.selectedColor.Text = this.color + " color " + img.Tag.ToString();            
            this.newCarImage.Source = new BitmapImage(new Uri("/Images/Cars/" + this.selectedCar + img.Name + ".png", UriKind.RelativeOrAbsolute));
            // Stopping first makes Begin restart the storyboard from its start even if an earlier
            // click's run is active.
            CarAnimation.Stop();
            CarAnimation.Begin();
            // Set after the animation starts; CarAnimation_Completed reads this value, so the last
            // click decides the final image.
            Application.Current.GetCar().Color = this.color;
            this.Calculation();
        }

        private void CarAnimation_Completed(object sender, EventArgs e)
        {            
            // Reloads the main image from the car's stored Color rather than the clicked image, so
            // it matches the latest selection.
            CarAnimation.Stop();
            carImage.Source = new BitmapImage(new Uri("/Images/Cars/" + this.selectedCar + Application.Current.GetCar().Color + ".png", UriKind.RelativeOrAbsolute));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Defaults load before the list is filled. This also runs again whenever the page
            // reloads, re-reading the shared Car.
            SetCarDefaultValues();
            // Seven entries, so a selected item gives DropInfo an index from 0 to 6.
            listBox.ItemsSource = new ObservableCollection<ApplicationInfo>
                        {
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel0.png"},
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel1.png"},
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel2.png"},
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel3.png"},
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel4.png"},
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel5.png"},
                            new ApplicationInfo(){IconPath="/CarConfigurator-Example;component/Images/Wheels/wheel6.png"},
                        };
            // Both wheel images get the same query and drop handlers, so either one accepts and
            // applies a dragged wheel.
            this.firstWheel.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.OnDropQuery));
            this.firstWheel.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.DropInfo));
            this.secondWheel.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.OnDropQuery));
            this.secondWheel.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.DropInfo));
        }

        private void ListBox_DragQuery(object sender, DragDropQueryEventArgs e)
        {
            // Lets any drag start from the list box.
            if (e.Options.Status == DragStatus.DragQuery)
            {
                e.QueryResult = true;
            }
        }

        private void ListBox_DragInfo(object sender, DragDropEventArgs e)
        {
            // A cancelled drag clears the glow that Image_MouseLeftButtonDown put on the wheel
            // borders.
            if (e.Options.Status == DragStatus.DragCancel)
            {
                this.firstBorder.Fill = new SolidColorBrush(Colors.Transparent);
                this.secondBorder.Fill = new SolidColorBrush(Colors.Transparent);
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each border gets its own new brush instance.
            this.firstBorder.Fill = GetGradientColor();
            this.secondBorder.Fill = GetGradientColor();
        }

        /// <summary>
        /// White at alpha 200 fills out to 63.8% of the radius, then fades to fully transparent
        /// white at the edge.
        /// </summary>
        private RadialGradientBrush GetGradientColor()
        {
            RadialGradientBrush gradientBrush = new RadialGradientBrush();
            GradientStop first = new GradientStop();
            first.Color = Color.FromArgb(200, 255, 255, 255);
            first.Offset = 0.638;
            GradientStop second = new GradientStop();
            second.Color = Color.FromArgb(0, 255, 255, 255);
            second.Offset = 1;
            gradientBrush.GradientStops.Add(first);
            gradientBrush.GradientStops.Add(second);
            return gradientBrush;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Navigates to a new ExteriorPage, which rebuilds its labels from the shared Car on
            // load.
            this.service = NavigationService.GetNavigationService(this);
            this.service.Navigate(new ExteriorPage());
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.firstBorder.Fill = new SolidColorBrush(Colors.Transparent);
            this.secondBorder.Fill = new SolidColorBrush(Colors.Transparent);
        }

        private void Navigate_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the fixed external address in a new browser window.
            HtmlPage.Window.Navigate(new Uri("http://www.telerik.com/login.aspx?ReturnUrl=%2faccount%2ffree-trials.aspx"), "_blank");
        }

        private void NewCarImage_Loaded(object sender, RoutedEventArgs e)
        {
            // Each time newCarImage loads, the first wheel is shown and the price storyboard
            // restarts from the beginning.
            this.firstWheel.Visibility = Visibility.Visible;
            this.priceAnimation.Stop();
            this.priceAnimation.Begin();
        }

        private void CarImage_Loaded(object sender, RoutedEventArgs e)
        {
            this.firstWheel.Visibility = Visibility.Visible;
        }
    }
}
