/*
 * Registers the HttpClient that carries the signed-in user's access token to the back-end at the
 * configured ApiUrl.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp
{
    public static class RegisterServices
    {
        /// <summary>
        /// The back-end's HttpClient; scoped, like the token provider that it asks.
        /// </summary>
        public static void RegisterOrganogrammaServicesBlazorDI(IServiceCollection services)
        {
            services.AddScoped(serviceProvider =>
            {
                var apiUrl = serviceProvider.GetRequiredService<IConfiguration>()["ApiUrl"];
                // Tokens are attached only to requests whose address starts with ApiUrl; a missing
                // ApiUrl makes the resolve fail.
                var handler = serviceProvider.GetRequiredService<AuthorizationMessageHandler>().ConfigureHandler(new[] { apiUrl });
                // The handler delegates, so it needs an inner handler to do the sending.
                handler.InnerHandler = new HttpClientHandler();
                return new HttpClient(handler) { BaseAddress = new Uri(apiUrl) };
            });
        }
    }
}
