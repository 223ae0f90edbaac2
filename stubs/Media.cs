// Stand-in for the rest of the Silverlight runtime that the app uses: brushes and images (values only,
// nothing is drawn), storyboards, shapes, mouse input and the browser.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color(a, r, g, b);
    }

    public static class Colors
    {
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
        public static Color Orange => Color.FromArgb(255, 255, 165, 0);
    }

    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class GradientStop
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public class RadialGradientBrush : Brush
    {
        public List<GradientStop> GradientStops { get; } = new List<GradientStop>();
    }

    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Animates nothing: Begin completes when the plug-in next runs its pending work, unless Stop or
    /// another Begin comes first.
    /// </summary>
    public class Storyboard
    {
        private Action running;

        public event EventHandler Completed;

        public void Begin()
        {
            Action run = null;
            run = () =>
            {
                if (running != run) return;
                running = null;
                Completed?.Invoke(this, EventArgs.Empty);
            };
            running = run;
            Plugin.Post(run);
        }

        public void Stop() => running = null;
    }
}

namespace System.Windows.Shapes
{
    public class Ellipse : UIElement
    {
        public Media.Brush Fill { get; set; }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs { }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// The browser window: a navigation prints and keeps the address and target; nothing is fetched.
    /// </summary>
    public class HtmlWindow
    {
        public Uri Address { get; private set; }
        public string Target { get; private set; }

        public void Navigate(Uri navigateToUri, string target)
        {
            Address = navigateToUri;
            Target = target;
            Console.WriteLine("browser: open " + navigateToUri.OriginalString + " in " + target);
        }
    }
}

namespace System.Windows.Navigation
{
    // DefaultPage imports this namespace and uses nothing in it; this type only makes it exist.
    internal static class NamespaceMarker { }
}
