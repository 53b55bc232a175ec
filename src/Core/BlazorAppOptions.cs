using FenraRo.AnthropinoDynamiko.DataModel;

namespace FenraRo.AnthropinoDynamiko.Configuration
{
    /// <summary>
    /// The options that the start gives the front end.
    /// </summary>
    public class BlazorAppOptions
    {
        public string AppTitle { get; set; }
        public HrApp HrApp { get; set; }
    }
}
