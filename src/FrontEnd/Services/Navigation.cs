using Microsoft.AspNetCore.Components;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.Services
{
    /// <summary>
    /// Keeps the addresses visited, from the first page on.
    /// </summary>
    public class Navigation
    {
        public List<string> History { get; } = new();

        public Navigation(NavigationManager navigationManager)
        {
            History.Add(navigationManager.Uri);
            navigationManager.LocationChanged += (_, e) => History.Add(e.Location);
        }
    }
}
