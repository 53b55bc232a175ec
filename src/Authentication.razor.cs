/*
 * Routes every address under authentication/ to the library's remote authenticator, passing the
 * last path segment, such as login or login-callback, as the step to run; RedirectToLogin's
 * authentication/login lands here.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Starter
{
    /// <summary>
    /// The sign-in, sign-in callback and sign-out steps of OIDC.
    /// </summary>
    [Route("authentication/{action}")]
    public class Authentication : ComponentBase
    {
        [Parameter]
        public string Action { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RemoteAuthenticatorView>(0);
            builder.AddAttribute(1, "Action", Action);
            builder.CloseComponent();
        }
    }
}
