/*
 * Keeps the profile in memory and notifies subscribers in subscription order.
 */
using FenraRo.AnthropinoDynamiko.OrganogrammaApp.Abstractions;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Services
{
    public class OrganogrammaAppStateService : IOrganogrammaAppStateService
    {
        public event Func<Task> OnAppUserChange;

        public UIOrganogrammaUserProfileInfoDto UserProfile { get; private set; }

        /// <summary>
        /// Awaits every handler, not just the last.
        /// </summary>
        public async Task SetUserProfile(UIOrganogrammaUserProfileInfoDto userProfile)
        {
            // Set first so that each handler reads the new profile; an exception from one handler
            // stops the ones after it.
            UserProfile = userProfile;
            // With no subscribers the loop runs over an empty array.
            foreach (Func<Task> handler in OnAppUserChange?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                await handler();
            }
        }
    }
}
