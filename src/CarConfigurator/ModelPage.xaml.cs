/*
 * Presents car models in a cover flow. Selecting one stores the item's Tag as the shared Car's
 * Name and refreshes a heading showing make and model. GetCarData runs on Loaded and after each
 * selection change. The Helper instance is used only to look up the make text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows.Input;
using System.Windows.Browser;

namespace CarConfigurator
{
    public partial class ModelPage : RadPage
    {
        private CarConfigurator_Example.Helper helper;

        public ModelPage()
        {
            this.InitializeComponent();
            this.helper = new CarConfigurator_Example.Helper();
            this.Loaded += new RoutedEventHandler(ModelPage_Loaded);
            this.continueText.Text = "Press the 'Engine' button to continue!";
            // Starts on the third cover-flow item; the selection handler copies that item's Tag
            // into the car's Name.
            this.coverFlow.SelectedIndex = 2;
        }

        private void ModelPage_Loaded(object sender, RoutedEventArgs e)
        {
            GetCarData();
        }

        private void CoverFlow_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.coverFlow != null && this.coverFlow.SelectedItem != null)
            {
                // The selected item must be an Image whose Tag holds a car name such as "350z - ".
                string item = (coverFlow.SelectedItem as Image).Tag.ToString();
                Application.Current.GetCar().Name = item;
                GetCarData();                        
            }
        }

        private void GetCarData()
        {
            // Helper writes the make into currentCar, replacing its text, and its returned margin
            // is discarded. The model is then appended, so "A6 - " gives "Audi A6 ", and repeated
            // calls do not pile up text.
            string model = Application.Current.GetCar().Name;
            this.helper.SetSecondWheelMargin(model, this.currentCar);
            this.currentCar.Text = this.currentCar.Text + " " + model.Remove(model.IndexOf("-"));
        }

        private void Navigate_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the fixed external address in a new browser window.
            HtmlPage.Window.Navigate(new Uri("http://www.telerik.com/login.aspx?ReturnUrl=%2faccount%2ffree-trials.aspx"), "_blank");
        }
    }
}
