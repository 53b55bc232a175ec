namespace FenraRo.AnthropinoDynamiko.FrontEnd.Shared.Components
{
    /// <summary>
    /// Cascaded to the pages that adapt to the screen size.
    /// </summary>
    public class AppMediaQueriesManager
    {
    }
}
