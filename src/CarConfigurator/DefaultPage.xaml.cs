/*
 * Switches a navigation panel between the model, exterior and engine pages with a half-second
 * fade, and offers forward/back through that panel's history. Each click looks the panel's
 * NavigationService up again and stores it in the field. One FadeTransition instance serves all
 * three page navigations.
 */
using System.Windows;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using System;
using System.Windows.Browser;

namespace CarConfigurator
{
    public partial class DefaultPage : RadPage
    {
        private NavigationService service;
        private FadeTransition fadeTransition;

        public DefaultPage()
        {
            this.InitializeComponent();
            // The TimeSpan arguments (0 days, 0 h, 0 min, 0 s, 500 ms) give a 500 ms fade applied
            // to the panel.
            this.fadeTransition = new FadeTransition(this.panel, new TimeSpan(0, 0, 0, 0, 500));
        }

        private void Model_Click(object sender, RoutedEventArgs e)
        {
            // The transition is assigned before Navigate so that this navigation fades; each click
            // builds a new page instance.
            this.service = NavigationService.GetNavigationService(this.panel);
            this.service.Transition = this.fadeTransition;
            this.service.Navigate(new ModelPage());
        }

        private void Exterior_Click(object sender, RoutedEventArgs e)
        {
            this.service = NavigationService.GetNavigationService(this.panel);
            this.service.Transition = this.fadeTransition;
            this.service.Navigate(new ExteriorPage());
        }

        private void Engine_Click(object sender, RoutedEventArgs e)
        {
            this.service = NavigationService.GetNavigationService(this.panel);
            this.service.Transition = this.fadeTransition;
            this.service.Navigate(new EnginePage());
        }

        private void Forward_Click(object sender, RoutedEventArgs e)
        {
            this.service = NavigationService.GetNavigationService(this.panel);
            // Forward and Back set no transition here and only walk the history that earlier
            // Navigate calls on the panel built up.
            this.service.GoForward();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            this.service = NavigationService.GetNavigationService(this.panel);
            this.service.GoBack();
        }

        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens a fixed external address in a new browser window ("_blank") through the
            // hosting page's HTML bridge.
            HtmlPage.Window.Navigate(new Uri("http://www.telerik.com/login.aspx?ReturnUrl=%2faccount%2ffree-trials.aspx"), "_blank");
        }
    }
}
