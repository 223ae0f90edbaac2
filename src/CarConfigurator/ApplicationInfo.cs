namespace CarConfigurator
{
    /// <summary>
    /// An item of a DraggableListBox: a wheel, shown by its icon.
    /// </summary>
    public class ApplicationInfo
    {
        public string IconPath { get; set; }
    }
}
