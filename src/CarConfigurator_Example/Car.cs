using CarConfigurator;

namespace CarConfigurator_Example
{
    /// <summary>
    /// The configuration that the pages share. Name is the model key, such as "X5 - ", and Color the
    /// colour's name; the prices are whole dollars, and Price is the total as a currency string.
    /// </summary>
    public class Car
    {
        public string Name { get; set; }
        public string Color { get; set; }
        public EngineType EngineType { get; set; }
        public string Volume { get; set; }
        public string Bhp { get; set; }
        public int VolumePrice { get; set; }
        public int BhpPrice { get; set; }
        public int EnginePrice { get; set; }
        public int Wheels { get; set; }
        public int ColorPrice { get; set; }
        public string Price { get; set; }
    }
}
