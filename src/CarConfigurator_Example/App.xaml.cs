using System.Windows;
using CarConfigurator;
using Telerik.Windows.Controls;

namespace CarConfigurator_Example
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The one car that all pages read and write. It starts as a silver X5 with the first engine
        /// choices, priced as the pages price it: Price is EnginePrice + Wheels + ColorPrice.
        /// </summary>
        public Car Currentcar { get; } = new Car
        {
            Name = "X5 - ",
            Color = "Silver",
            EngineType = EngineType.V6,
            Volume = "3.0",
            Bhp = "235",
            VolumePrice = 1000,
            BhpPrice = 1000,
            EnginePrice = 12000,
            Wheels = 1000,
            ColorPrice = 1500,
            Price = "$14,500.00"
        };

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            PageHost root = new PageHost();
            this.RootVisual = root;
            NavigationService.GetNavigationService(root).Navigate(new LandingPage());
        }
    }
}
