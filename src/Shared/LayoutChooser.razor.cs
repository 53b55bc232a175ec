/*
 * Wraps every routed page. On each parameter set it checks authentication; for a signed-in user
 * who has no stored profile, it fetches api/profile, stores the result in the shared state and
 * starts the notifications hub. Rendering then either passes the page through bare, for a user who
 * is not signed in, or adds the title, a nav bar of menu links followed by help links, and a
 * container around the page.
 */
using System.Net.Http.Json;
using FenraRo.AnthropinoDynamiko.Configuration;
using FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Services;
using FenraRo.AnthropinoDynamiko.FrontEnd.Services;
using FenraRo.AnthropinoDynamiko.FrontEnd.Services.Transport;
using FenraRo.AnthropinoDynamiko.OrganogrammaApp.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Shared
{
    /// <summary>
    /// The layout of every page: header and menu once signed in; before that, on the
    /// authentication pages, the page alone.
    /// </summary>
    public class LayoutChooser : LayoutComponentBase
    {
        [Inject]
        private BlazorAppOptions _blazorAppOptions { get; set; }
        [Inject]
        private FrontEndAppMenuService _appMenuService { get; set; }
        [Inject]
        private IOrganogrammaAppStateService _appStateService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private NotificationsSignalrService _notificationsSignalrService { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> AuthenticationState { get; set; }
        /// <summary>
        /// False until the authentication task resolves, so the first render can show the page
        /// bare.
        /// </summary>
        private bool IsSignedIn { get; set; }

        /// <summary>
        /// Fetches the profile once: the layout stays while pages change.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            IsSignedIn = (await AuthenticationState).User.Identity?.IsAuthenticated == true;
            // A null profile from the server leaves UserProfile null, so the next parameter set
            // fetches again.
            if (!IsSignedIn || _appStateService.UserProfile != null)
            {
                return;
            }
            // The scoped client adds the access token; a failed request throws out of this method,
            // and then the hub is not started.
            await _appStateService.SetUserProfile(await _httpClient.GetFromJsonAsync<UIOrganogrammaUserProfileInfoDto>("api/profile"));
            // Not awaited: the page need not wait on the hub.
            _ = _notificationsSignalrService.StartAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!IsSignedIn)
            {
                builder.AddContent(0, Body);
                return;
            }

            builder.OpenComponent<PageTitle>(1);
            // The browser tab title and the brand text both come from AppTitle.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(3, _blazorAppOptions.AppTitle)));
            builder.CloseComponent();

            builder.OpenElement(4, "nav");
            builder.AddAttribute(5, "class", "navbar navbar-dark bg-primary mb-3");
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "navbar-brand mr-auto");
            builder.AddContent(8, _blazorAppOptions.AppTitle);
            builder.CloseElement();
            // Menu items come first, then help items, each in registration order.
            foreach (var item in _appMenuService.MenuItems.Concat(_appMenuService.HelpItems))
            {
                // An item counts as help when the very same object is in HelpItems, because
                // MenuItem compares by reference.
                builder.OpenElement(9, "a");
                builder.AddAttribute(10, "class", "nav-link text-light");
                builder.AddAttribute(11, "href", item.Url);
                // Help pages open in a new tab: the router would take them for pages of its own.
                builder.AddAttribute(12, "target", _appMenuService.HelpItems.Contains(item) ? "_blank" : null);
                builder.AddContent(13, item.Title);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "container-fluid");
            builder.AddContent(16, Body);
            builder.CloseElement();
        }
    }
}
