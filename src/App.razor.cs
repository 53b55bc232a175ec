/*
 * Builds the root render tree by hand. Authentication state cascades over a router that scans this
 * assembly for routed pages, and each matched route renders through an authorizing view with
 * LayoutChooser as its layout. A user refused authorization gets RedirectToLogin, which sends them
 * to sign in.
 */
using FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Starter
{
    /// <summary>
    /// The root component: this assembly's pages behind their [Authorize].
    /// </summary>
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingAuthenticationState>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(childContent =>
            {
                childContent.OpenComponent<Router>(2);
                childContent.AddAttribute(3, "AppAssembly", typeof(App).Assembly);
                // Found is a fragment of a fragment: the router supplies the RouteData, and the
                // fragment returned renders the authorizing view for it.
                childContent.AddAttribute(4, "Found", (RenderFragment<RouteData>)(routeData => found =>
                {
                    found.OpenComponent<AuthorizeRouteView>(5);
                    found.AddAttribute(6, "RouteData", routeData);
                    found.AddAttribute(7, "DefaultLayout", typeof(LayoutChooser));
                    found.AddAttribute(8, "Authorizing", (RenderFragment)(authorizing => authorizing.AddContent(9, "Φόρτωση...")));
                    // The AuthenticationState argument is ignored, so any refusal redirects to
                    // sign-in, whether or not the user is signed in.
                    found.AddAttribute(11, "NotAuthorized", (RenderFragment<AuthenticationState>)(_ => notAuthorized =>
                    {
                        notAuthorized.OpenComponent<RedirectToLogin>(12);
                        notAuthorized.CloseComponent();
                    }));
                    found.CloseComponent();
                }));
                childContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
