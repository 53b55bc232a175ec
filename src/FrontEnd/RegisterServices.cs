using FenraRo.AnthropinoDynamiko.Configuration;
using FenraRo.AnthropinoDynamiko.FrontEnd.Services;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace FenraRo.AnthropinoDynamiko.FrontEnd
{
    public static class RegisterServices
    {
        /// <summary>
        /// Registers what every front end needs, and OIDC sign-in when the settings have an "Oidc"
        /// section; returns whether they have.
        /// </summary>
        public static async Task<bool> RegisterBaseBlazorDI(IServiceCollection services, IWebAssemblyHostEnvironment hostEnvironment, BlazorAppOptions blazorAppOptions)
        {
            using var httpClient = new HttpClient { BaseAddress = new Uri(hostEnvironment.BaseAddress) };
            // Read whole first: the browser's HttpClient can't read a response stream synchronously.
            var configuration = new ConfigurationBuilder()
                .AddJsonStream(new MemoryStream(await httpClient.GetByteArrayAsync("appsettings.json")))
                .Build();

            services.AddSingleton<IConfiguration>(configuration);
            services.AddSingleton(blazorAppOptions);
            services.AddSingleton<FrontEndAppMenuService>();
            services.AddSingleton<Navigation>();

            var oidc = configuration.GetSection("Oidc");
            if (!oidc.Exists())
            {
                return false;
            }
            services.AddOidcAuthentication(options => oidc.Bind(options.ProviderOptions));
            return true;
        }
    }
}
