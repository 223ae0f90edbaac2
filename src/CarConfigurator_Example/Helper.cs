/*
 * Stateless lookups keyed on car name strings such as "A6 - ", plus a parser that turns a
 * formatted price back into an integer. The pages use the margin lookup to set the make text and
 * place the second wheel image.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CarConfigurator_Example
{
    public class Helper
    {
        /// <summary>
        /// Expects a string like "$42,500.00": it drops the first character, cuts at the first dot
        /// and removes the first comma, giving 42500. Input with no dot or no comma makes Remove
        /// throw. Only one comma is removed, so "$1,042,500.00" fails in int.Parse.
        /// </summary>
        public int ParceComponentPrices(string price)
        {
            string firstPart = price.Remove(0, 1);
            string partForConvert = firstPart.Remove(firstPart.IndexOf("."));
            string converted = partForConvert.Remove(partForConvert.IndexOf(","), 1);
            return int.Parse(converted);
        }

        public int GetCarIndex(string carModel)
        {
            // Unknown names fall back to 0, the same index as "A6 - ".
            switch (carModel)
            {
                case "A6 - ":
                    return 0;
                case "350z - ":
                    return 1;
                case "X5 - ":
                    return 2;
                case "A6 Avant - ":
                    return 3;
                case "3 - ":
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Writes the make into carName as a side effect and returns the second wheel's left and
        /// top margin. Unmatched names get "Audi" and a left offset of 345 with top 0.
        /// </summary>
        public Thickness SetSecondWheelMargin(string carModel, TextBlock carName)
        {
            switch (carModel)
            {
                case "A6 - ":
                    carName.Text = "Audi";
                    return new Thickness(345, 2, 0, 0);
                case "350z - ":
                    carName.Text = "Nissan";
                    return new Thickness(313, 0, 0, 0);
                case "X5 - ":
                    carName.Text = "BMW";
                    return new Thickness(355, 2, 0, 0);
                case "A6 Avant - ":
                    carName.Text = "Audi";
                    return new Thickness(328, 0, 0, 0);
                case "3 - ":
                    carName.Text = "BMW";
                    return new Thickness(311, 0, 0, 0);
                default:
                    carName.Text = "Audi";
                    return new Thickness(345, 0, 0, 0);
            }
        }
    }
}
