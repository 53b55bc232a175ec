using FenraRo.AnthropinoDynamiko.Models;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.Services
{
    /// <summary>
    /// The menu and help items that the start registers.
    /// </summary>
    public class FrontEndAppMenuService
    {
        public List<MenuItem> MenuItems { get; } = new();
        public List<MenuItem> HelpItems { get; } = new();

        public void RegisterMenuItems(IEnumerable<MenuItem> menuItems) => MenuItems.AddRange(menuItems);

        public void RegisterHelpItems(IEnumerable<MenuItem> helpItems) => HelpItems.AddRange(helpItems);
    }
}
