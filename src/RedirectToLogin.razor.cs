using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Starter
{
    /// <summary>
    /// Sends a user who is not signed in to the identity provider, to come back to the page asked
    /// for.
    /// </summary>
    public class RedirectToLogin : ComponentBase
    {
        [Inject]
        private NavigationManager _navigationManager { get; set; }

        protected override void OnInitialized()
        {
            _navigationManager.NavigateToLogin("authentication/login");
        }
    }
}
