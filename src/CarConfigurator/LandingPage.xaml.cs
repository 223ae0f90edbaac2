/*
 * Entry page with three actions. One button moves the root visual's navigation to the model page
 * inside the default page. The other button and a mouse click each open an external web page in a
 * new browser window.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Input;

namespace CarConfigurator
{
    public partial class LandingPage : RadPage
    {
        public LandingPage()
        {
            InitializeComponent();
        }

        #region User events handling

        private void Download_Click(object sender, RoutedEventArgs e)
        {
            HtmlPage.Window.Navigate(new Uri("http://www.vendor.example/login.aspx?ReturnUrl=%2faccount%2ffree-trials.aspx"), "_blank");
        }

        private void LaunchApp_Click(object sender, RoutedEventArgs e)
        {
            // The path names the host page first and then the page to show inside it.
            NavigationService.GetNavigationService(Application.Current.RootVisual)
               .Navigate("CarConfigurator.DefaultPage/CarConfigurator.ModelPage");
        }

        #endregion User events handling

        private void Navigate_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
             HtmlPage.Window.Navigate(new Uri("http://www.vendor.example/"), "_blank");
        }
    }
}
