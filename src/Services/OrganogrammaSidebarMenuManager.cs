using FenraRo.AnthropinoDynamiko.FrontEnd.Services;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Services
{
    /// <summary>
    /// The sidebar menu manager of the Organogramma app.
    /// </summary>
    public class OrganogrammaSidebarMenuManager : ISidebarMenuManager
    {
    }
}
