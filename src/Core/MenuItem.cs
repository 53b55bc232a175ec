namespace FenraRo.AnthropinoDynamiko.Models
{
    /// <summary>
    /// A link of the layout's menu or help items.
    /// </summary>
    public class MenuItem
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
