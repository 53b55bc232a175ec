using FenraRo.AnthropinoDynamiko.Models;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.Services
{
    /// <summary>
    /// Gives an app's own menu and help items.
    /// </summary>
    public interface IFrontEndAppMenuDiscoveryService
    {
        IEnumerable<MenuItem> GetMenuItems();
        IEnumerable<MenuItem> GetHelpItems();
    }
}
