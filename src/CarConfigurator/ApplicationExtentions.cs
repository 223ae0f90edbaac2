/*
 * Extension method that returns the App's current Car; it fails if the running application is not
 * an App.
 */
using System.Windows;
using CarConfigurator_Example;

namespace CarConfigurator
{
    public static class ApplicationExtentions
    {
        public static Car GetCar(this Application app)
        {
            return (app as App).Currentcar;
        }
    }
}
