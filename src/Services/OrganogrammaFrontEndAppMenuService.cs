/*
 * Supplies the app's single menu entry, the profile page at the site root, and its single help
 * entry, a static page.
 */
using FenraRo.AnthropinoDynamiko.FrontEnd.Services;
using FenraRo.AnthropinoDynamiko.Models;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Services
{
    /// <summary>
    /// This app's pages and help pages.
    /// </summary>
    public class OrganogrammaFrontEndAppMenuService : IFrontEndAppMenuDiscoveryService
    {
        public IEnumerable<MenuItem> GetMenuItems()
        {
            return new[] { new MenuItem { Title = "Το Προφίλ μου", Url = "/" } };
        }

        public IEnumerable<MenuItem> GetHelpItems()
        {
            // A relative static file, which the layout opens in a new tab.
            return new[] { new MenuItem { Title = "Βοήθεια", Url = "help/profile.html" } };
        }
    }
}
