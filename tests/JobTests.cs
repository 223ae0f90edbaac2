/*
 * Drives the car configurator end to end: each test starts the host program, clicks or presses
 * controls through Plugin, then reads back control text, image sources and the shared Car. Launch,
 * Show and OpenExterior form the usual path: start the app, leave the landing page, then pick a
 * page from the menu and cast whatever the menu's panel now holds. Show only works after Launch,
 * because it reads the panel of a DefaultPage that is already on screen. Each test calls
 * Host.Program.Start again, so the Car and Root a test sees come from its own start.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CarConfigurator;
using CarConfigurator_Example;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Xunit;

// The tests share Application.Current.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the app as the host runner does, then works it through the views and their handlers.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The page on screen is the host's Content, so each navigation replaces it and any earlier
        /// cast goes stale.
        /// </summary>
        private static PageHost Root => (PageHost)Application.Current.RootVisual;

        /// <summary>
        /// This is read through GetCar on every access, so it follows the app created by the latest
        /// Start.
        /// </summary>
        private static Car Car => Application.Current.GetCar();

        /// <summary>
        /// The cast throws InvalidCastException if the launch click did not replace the landing
        /// page with a DefaultPage.
        /// </summary>
        private static DefaultPage Launch()
        {
            Host.Program.Start();
            Plugin.Click(((LandingPage)Root.Content).launch);
            return (DefaultPage)Root.Content;
        }

        /// <summary>
        /// The page is read straight after the click, so this relies on the menu's navigation
        /// finishing inside Plugin.Click.
        /// </summary>
        private static T Show<T>(DefaultPage menu, Button button)
        {
            Plugin.Click(button);
            return (T)menu.panel.Content;
        }

        private static ExteriorPage OpenExterior()
        {
            DefaultPage menu = Launch();
            return Show<ExteriorPage>(menu, menu.exterior);
        }

        /// <summary>
        /// This works only for images whose Source is a BitmapImage. OriginalString keeps the
        /// relative text, such as "/Images/Cars/X5 - Silver.png".
        /// </summary>
        private static string Source(Image image) => ((BitmapImage)image.Source).UriSource.OriginalString;

        // The element that shows the list's item, inside its container.
        private static UIElement Item(ItemsControl list, int index) => list.VisualChildren.ElementAt(index).VisualChildren.Single();

        [Fact]
        public void StartShowsLandingPageAndTheSharedCar()
        {
            // The App that Start returns owns the same Car object that the extension hands out.
            App app = Host.Program.Start();
            Assert.IsType<LandingPage>(Root.Content);
            Assert.Same(app.Currentcar, Application.Current.GetCar());
        }

        [Fact]
        public void LinksOpenInNewWindow()
        {
            Host.Program.Start();
            LandingPage landing = (LandingPage)Root.Content;
            Plugin.Click(landing.download);
            // The download link opens its address in a new window, which shows here as Target
            // "_blank".
            Assert.Equal("http://www.vendor.example/login.aspx?ReturnUrl=%2faccount%2ffree-trials.aspx", HtmlPage.Window.Address.OriginalString);
            Assert.Equal("_blank", HtmlPage.Window.Target);
            // The logo reacts to a mouse press, not a click, and reuses the window call with a
            // different address.
            Plugin.Press(landing.logo);
            Assert.Equal("http://www.vendor.example/", HtmlPage.Window.Address.OriginalString);
        }

        [Fact]
        public void LaunchShowsModelPageInsideDefaultPage()
        {
            Assert.IsType<ModelPage>(Launch().panel.Content);
        }

        [Fact]
        public void MenuShowsPagesWithFadeAndWalksHistory()
        {
            DefaultPage menu = Launch();
            EnginePage engine = Show<EnginePage>(menu, menu.engine);
            Show<ExteriorPage>(menu, menu.exterior);
            // The fade belongs to the panel's navigation service, not to any single page.
            FadeTransition fade = NavigationService.GetNavigationService(menu.panel).Transition;
            Assert.Equal(TimeSpan.FromMilliseconds(500), fade.Duration);
            Assert.Same(menu.panel, fade.Element);
            // Back brings back the same EnginePage instance. Forward is only checked by type.
            Plugin.Click(menu.back);
            Assert.Same(engine, menu.panel.Content);
            Plugin.Click(menu.forward);
            Assert.IsType<ExteriorPage>(menu.panel.Content);
            Assert.IsType<ModelPage>(Show<ModelPage>(menu, menu.model));
        }

        [Fact]
        public void ReloadPutsNewExteriorPageInPanel()
        {
            DefaultPage menu = Launch();
            ExteriorPage first = Show<ExteriorPage>(menu, menu.exterior);
            Plugin.Click(first.reload);
            Assert.NotSame(first, Assert.IsType<ExteriorPage>(menu.panel.Content));
        }

        [Fact]
        public void CoverFlowNamesTheCarAndShowsMakeAndModel()
        {
            ModelPage model = (ModelPage)Launch().panel.Content;
            // Car.Name holds the model key, with a trailing " - ". currentCar shows make and model
            // followed by a space.
            Assert.Equal("X5 - ", Car.Name);
            Assert.Equal("BMW X5 ", model.currentCar.Text);
            Assert.Equal("Press the 'Engine' button to continue!", model.continueText.Text);
            // Pressing a cover-flow item selects it and renames the car.
            Plugin.Press((UIElement)model.coverFlow.Items[0]);
            Assert.Equal("A6 - ", Car.Name);
            Assert.Equal("Audi A6 ", model.currentCar.Text);
            model.coverFlow.SelectedIndex = 1;
            Assert.Equal("Nissan 350z ", model.currentCar.Text);
            // Nothing selected changes nothing.
            model.coverFlow.SelectedIndex = -1;
            // After a reset to -1, the name and text keep the last real selection.
            Assert.Equal("350z - ", Car.Name);
            Assert.Equal("Nissan 350z ", model.currentCar.Text);
        }

        [Fact]
        public void HelperParsesPricesAndKnowsEachModelKey()
        {
            ModelPage model = (ModelPage)Launch().panel.Content;
            Helper helper = new Helper();
            // Currency sign and separators are dropped and the cents are cut off, so "$12,345.00"
            // gives 12345.
            Assert.Equal(12345, helper.ParceComponentPrices("$12,345.00"));
            Assert.Equal(14500, helper.ParceComponentPrices(Car.Price));
            string[] keys = { "A6 - ", "350z - ", "X5 - ", "A6 Avant - ", "3 - " };
            // GetCarIndex gives the index of the cover-flow image whose Tag equals the key.
            Assert.Equal(keys, keys.Select(key => ((Image)model.coverFlow.Items[helper.GetCarIndex(key)]).Tag));
            // A key it does not know falls back to index 0.
            Assert.Equal(0, helper.GetCarIndex("Z4 - "));
            TextBlock make = new TextBlock();
            // SetSecondWheelMargin writes the make into the given TextBlock as a side effect and
            // returns a margin.
            Assert.Equal(new[] { "Audi", "Nissan", "BMW", "Audi", "BMW" }, keys.Select(key => { helper.SetSecondWheelMargin(key, make); return make.Text; }));
            Assert.Equal(new Thickness(311, 0, 0, 0), helper.SetSecondWheelMargin("3 - ", make));
        }

        [Fact]
        public void EngineChoicesSetPartPricesAndTotal()
        {
            DefaultPage menu = Launch();
            EnginePage engine = Show<EnginePage>(menu, menu.engine);
            Assert.Equal("/Images/Cars/X5 - Silver.png", Source(engine.carImage));
            Assert.Equal("BMW X5 ", engine.carName.Text + " " + engine.carModel.Text);
            Assert.Equal(Visibility.Visible, engine.secondWheel.Visibility);
            // Each SelectedIndex change runs that list's handler, which updates the Car and the
            // price labels.
            engine.engineType.SelectedIndex = 1;
            engine.Volume.SelectedIndex = 0;
            engine.BHP.SelectedIndex = 2;
            Assert.Equal("Current selected engine type: V8", engine.selectedEngine.Text);
            Assert.Equal("Current selected bhp: 355", engine.selectedBHP.Text);
            Assert.Equal("$11,000.00", engine.selectedEnginePrice.Text);
            Assert.Equal("$1,000.00", engine.selectedVolumePrice.Text);
            Assert.Equal("$3,000.00", engine.selectedBHPPrice.Text);
            // The three part prices add up: 11000 + 1000 + 3000 = 15000.
            Assert.Equal(15000, Car.EnginePrice);
            // EnginePrice + Wheels (1000) + ColorPrice (1500).
            Assert.Equal("$17,500.00", engine.carPrice.Text);
            // A fresh EnginePage reads the part prices back from the Car, so revisiting shows the
            // earlier choices.
            EnginePage again = Show<EnginePage>(menu, menu.engine);
            Assert.Equal("$1,000.00", again.selectedVolumePrice.Text);
            Assert.Equal("$3,000.00", again.selectedBHPPrice.Text);
        }

        [Fact]
        public void ExteriorShowsTheCarAsTheEnginePageLeftIt()
        {
            DefaultPage menu = Launch();
            EnginePage engine = Show<EnginePage>(menu, menu.engine);
            engine.engineType.SelectedIndex = 1;
            engine.Volume.SelectedIndex = 1;
            engine.BHP.SelectedIndex = 2;
            ExteriorPage exterior = Show<ExteriorPage>(menu, menu.exterior);
            // $18,500.00 less ColorPrice (1500) and Wheels (1000).
            Assert.Equal("$16,000.00", exterior.enginePrice.Text);
            Assert.Equal("BMW X5 ", exterior.carName.Text + " " + exterior.carModel.Text);
            // The engine text joins type, volume and bhp with single spaces.
            Assert.Equal("V8 4.4 355", exterior.Engine.Text);
            Assert.Equal("$18,500.00", exterior.carPrice.Text);
            // The wheel list has seven visual children, one per item container.
            Assert.Equal(7, exterior.listBox.VisualChildren.Count());
        }

        [Fact]
        public void ColourSwatchPricesByTagAndShowsTheNewColour()
        {
            ExteriorPage exterior = OpenExterior();
            // The swatch's price comes from its Tag. The new image goes to newCarImage first,
            // while carImage keeps the old picture.
            Plugin.Press(exterior.Red);
            Assert.Equal("$2,000.00", exterior.colorPrice.Text);
            Assert.Equal("Red color metallic", exterior.selectedColor.Text);
            Assert.Equal("/Images/Cars/X5 - Red.png", Source(exterior.newCarImage));
            Assert.Equal("/Images/Cars/X5 - Silver.png", Source(exterior.carImage));
            // The base total of 14,500 included the 1,500 colour. Red costs 2,000, so the total
            // rises by 500 to 15,000.
            Assert.Equal("$15,000.00", exterior.carPrice.Text);
            // carImage changes only once the queued work runs.
            Plugin.RunPending();
            Assert.Equal("/Images/Cars/X5 - Red.png", Source(exterior.carImage));
            Plugin.Press(exterior.White);
            Assert.Equal("$1,500.00", exterior.colorPrice.Text);
            Assert.Equal("$14,500.00", exterior.carPrice.Text);
        }

        [Fact]
        public void WheelDroppedOnTheCarGoesOnBothWheels()
        {
            ExteriorPage exterior = OpenExterior();
            UIElement wheel = Item(exterior.listBox, 2);
            // Pressing a wheel lights both wheel borders with radial gradients.
            Plugin.Press(wheel);
            Assert.IsType<RadialGradientBrush>(exterior.firstBorder.Fill);
            Assert.IsType<RadialGradientBrush>(exterior.secondBorder.Fill);
            // A drop on either wheel sets both wheels to the dragged image, resets both borders to
            // transparent solid brushes and describes the wheel.
            RadDragAndDropManager.StartDrag(wheel);
            RadDragAndDropManager.DragOver(exterior.firstWheel);
            RadDragAndDropManager.Drop();
            Assert.Equal("/CarConfigurator-Example;component/Images/Wheels/Wheel 02.png", Source(exterior.firstWheel));
            Assert.Equal(Source(exterior.firstWheel), Source(exterior.secondWheel));
            Assert.Equal(Colors.Transparent, ((SolidColorBrush)exterior.firstBorder.Fill).Color);
            Assert.Equal(Colors.Transparent, ((SolidColorBrush)exterior.secondBorder.Fill).Color);
            Assert.Equal("Aluminium wheel 3 stars 239", exterior.wheelText.Text);
            // A cancelled drag, or a release, clears the light.
            Plugin.Press(wheel);
            RadDragAndDropManager.StartDrag(wheel);
            RadDragAndDropManager.CancelDrag();
            // The cancelled drag leaves a solid brush in place of the gradient.
            Assert.IsType<SolidColorBrush>(exterior.firstBorder.Fill);
            Plugin.Press(wheel);
            Plugin.Release(wheel);
            Assert.IsType<SolidColorBrush>(exterior.secondBorder.Fill);
        }

        [Fact]
        public void DraggableListBoxDragsTheSelectedItemAndRefusesWhatItHolds()
        {
            ExteriorPage exterior = OpenExterior();
            DraggableListBox listBox = exterior.listBox;
            Brush own = new SolidColorBrush(Colors.Transparent);
            DraggableListBox other = new DraggableListBox { BorderBrush = own, ItemsSource = new ObservableCollection<ApplicationInfo>() };
            ((Grid)exterior.Content).Children.Add(other);
            // Captured from DragQuery so the test can inspect the payload and the drag cue.
            DragDropOptions options = null;
            listBox.DragQuery += (sender, e) => options = e.Options;
            UIElement wheel = Item(listBox, 2);

            // Nothing selected: no payload, and no list takes it.
            RadDragAndDropManager.StartDrag(wheel);
            // DragQuery still fires with nothing selected, so options is set, but it carries no
            // payload.
            Assert.Null(options.Payload);
            RadDragAndDropManager.DragOver(other);
            // With no payload, the other list does not light up and keeps its own brush.
            Assert.Same(own, other.BorderBrush);
            RadDragAndDropManager.CancelDrag();

            // The press selects the item, so the next drag carries it.
            Plugin.Press(wheel);
            RadDragAndDropManager.StartDrag(wheel);
            Assert.Same(listBox.SelectedItem, options.Payload);
            ContentControl cue = (ContentControl)options.DragCue;
            // The cue shows the payload through the list's ApplicationDragTemplate resource.
            Assert.Same(listBox.Resources["ApplicationDragTemplate"], cue.ContentTemplate);
            Assert.Same(options.Payload, cue.Content);
            RadDragAndDropManager.DragOver(Item(listBox, 0));
            // Over one of its own items, the source list refuses the drop and its border stays
            // null.
            Assert.Null(listBox.BorderBrush);
            RadDragAndDropManager.DragOver(other);
            // A different list accepts the drop and shows an orange border.
            Assert.Equal(Colors.Orange, ((SolidColorBrush)other.BorderBrush).Color);
            RadDragAndDropManager.Drop();
            // Dropping puts the target's own brush back.
            Assert.Same(own, other.BorderBrush);
        }
    }
}
