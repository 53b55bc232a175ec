/*
 * Shares the signed-in user's profile across components; SetUserProfile replaces it and raises
 * OnAppUserChange so that subscribers can reload.
 */
using FenraRo.AnthropinoDynamiko.Interfaces;
using FenraRo.AnthropinoDynamiko.OrganogrammaApp.Abstractions;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Services
{
    /// <summary>
    /// Holds the signed-in user's profile.
    /// </summary>
    public interface IOrganogrammaAppStateService : IAppStateService
    {
        /// <summary>
        /// Null until the first profile is set.
        /// </summary>
        UIOrganogrammaUserProfileInfoDto UserProfile { get; }

        Task SetUserProfile(UIOrganogrammaUserProfileInfoDto userProfile);
    }
}
