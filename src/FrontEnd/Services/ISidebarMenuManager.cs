namespace FenraRo.AnthropinoDynamiko.FrontEnd.Services
{
    /// <summary>
    /// Manages an app's sidebar menu; each app registers its own.
    /// </summary>
    public interface ISidebarMenuManager
    {
    }
}
