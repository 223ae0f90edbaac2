// The host runner: stands in for the Silverlight plug-in in the browser. It does the plug-in's part only:
// the browser's culture (en-US), creating App, raising Startup and running the pending work; then it prints
// what the pages show and takes the user's input, one command a line:
//   click BUTTON | press NAME | release NAME | select NAME INDEX | drag NAME | over NAME | drop | cancel
// BUTTON is a button's name or content, NAME an element's x:Name, and NAME[I] the I-th item of a list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using CarConfigurator_Example;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace Host
{
    public static class Program
    {
        public static App Start()
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            App app = new App();
            Plugin.Start(app);
            return app;
        }

        public static void Main()
        {
            Start();
            Print();
            for (string line; (line = Console.ReadLine()) != null;)
            {
                try
                {
                    Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                Plugin.RunPending();
                Print();
            }
        }

        private static void Do(string[] words)
        {
            switch (words[0])
            {
                case "click": Plugin.Click(Shown().OfType<Button>().First(b => b.Name == words[1] || b.Content as string == words[1])); break;
                case "press": Plugin.Press(Find(words[1])); break;
                case "release": Plugin.Release(Find(words[1])); break;
                case "select": ((Selector)Find(words[1])).SelectedIndex = int.Parse(words[2]); break;
                case "drag": RadDragAndDropManager.StartDrag(Find(words[1])); break;
                case "over": RadDragAndDropManager.DragOver(Find(words[1])); break;
                case "drop": RadDragAndDropManager.Drop(); break;
                case "cancel": RadDragAndDropManager.CancelDrag(); break;
                default: throw new InvalidOperationException();
            }
        }

        // NAME, or NAME[I]: the innermost element of the I-th item's container.
        private static UIElement Find(string name)
        {
            string[] parts = name.TrimEnd(']').Split('[');
            UIElement element = Shown().First(e => e.Name == parts[0]);
            if (parts.Length == 1) return element;
            element = element.VisualChildren.ElementAt(int.Parse(parts[1]));
            while (element.VisualChildren.Any()) element = element.VisualChildren.First();
            return element;
        }

        private static IEnumerable<UIElement> Shown(UIElement element = null)
        {
            element ??= Application.Current.RootVisual;
            return new[] { element }.Concat(element.VisualChildren.SelectMany(Shown));
        }

        private static void Print()
        {
            foreach (UIElement element in Shown())
            {
                string shown = element switch
                {
                    RadPage => "[" + element.GetType().Name + "]",
                    TextBlock text when !string.IsNullOrEmpty(text.Text) => text.Text,
                    Button button => "(" + button.Content + ")",
                    Image { Source: BitmapImage image } when element.Name != null => image.UriSource.OriginalString,
                    Ellipse ellipse when ellipse.Fill != null => ellipse.Fill is RadialGradientBrush ? "lit" : "not lit",
                    Selector list when element.Name != null => "item " + list.SelectedIndex + " of " + list.ShownItems.Count + " " + (list.SelectedItem as ContentControl)?.Content,
                    _ => null
                };
                if (shown != null) Console.WriteLine("  " + (element.Name == null ? "" : element.Name + ": ") + shown);
            }
            Console.WriteLine();
        }
    }
}
