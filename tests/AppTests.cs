/*
 * Integration tests of the front end in bUnit. Each test starts a minimal ASP.NET Core host on a
 * free local port that serves the settings, a profile from users.json and a SignalR hub, then
 * registers the app's services through Program.RegisterBlazorDI. The tests render Home,
 * LayoutChooser or App against those services, driving the shared state service or the hub
 * directly, and one pushes a hub message and waits for the browser call.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using Bunit.TestDoubles;
using FenraRo.AnthropinoDynamiko.Configuration;
using FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Services;
using FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Shared;
using FenraRo.AnthropinoDynamiko.FrontEnd.OrganogrammaApp.Starter;
using FenraRo.AnthropinoDynamiko.FrontEnd.Services.Transport;
using FenraRo.AnthropinoDynamiko.OrganogrammaApp.Abstractions;
using FenraRo.AnthropinoDynamiko.Transport;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Organogramma.Tests
{
    /// <summary>
    /// Empty: the tests push messages through IHubContext, so clients call no hub methods.
    /// </summary>
    public class NotificationsHub : Hub
    {
    }

    /// <summary>
    /// Services registered by Program; a local host serves the settings and stands for the back-end.
    /// </summary>
    public class AppTests : BunitContext
    {
        private WebApplication _backEnd;

        private async Task StartApp(bool withOidc = true)
        {
            // Loose mode answers JS calls that no test set up, such as the notification permission
            // request, instead of failing.
            JSInterop.Mode = JSRuntimeMode.Loose;
            var builder = WebApplication.CreateSlimBuilder();
            // Port 0 lets the OS pick a free port, which is read back from Urls once the host has
            // started.
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            builder.Services.AddSignalR();
            _backEnd = builder.Build();
            _backEnd.MapGet("/appsettings.json", (HttpRequest request) => $"{{\"ApiUrl\":\"http://{request.Host}/\"" + (withOidc ? ",\"Oidc\":{\"ClientId\":\"x\"}}" : "}"));
            _backEnd.MapGet("/api/profile", () => Results.Text(ProfileJson("maria"), "application/json"));
            _backEnd.MapHub<NotificationsHub>("/hubs/notifications");
            await _backEnd.StartAsync();
            // Urls has no trailing slash; the one added makes relative paths and the hub address
            // join correctly.
            var apiUrl = _backEnd.Urls.First() + "/";
            // The same address serves as the base address the settings are fetched from and as the
            // API; a later registration wins a single resolve, so the plain HttpClient added next
            // replaces Program's.
            await Program.RegisterBlazorDI(Services, new HostEnvironment(apiUrl), new BlazorAppOptions { AppTitle = "Οργανόγραμμα" });
            // The app's own client asks the browser's sign-in script for a token.
            Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(apiUrl) });
        }

        /// <summary>
        /// Finds the entry whose sub matches and returns its profile object as JSON text; First
        /// throws when no entry matches.
        /// </summary>
        private static string ProfileJson(string sub) =>
            JsonNode.Parse(File.ReadAllText("users.json")).AsArray().First(user => (string)user["sub"] == sub)["profile"].ToJsonString();

        private static UIOrganogrammaUserProfileInfoDto Profile(string sub) =>
            JsonSerializer.Deserialize<UIOrganogrammaUserProfileInfoDto>(ProfileJson(sub), JsonSerializerOptions.Web);

        private static string[] Texts(IEnumerable<AngleSharp.Dom.IElement> elements) => elements.Select(element => element.TextContent).ToArray();

        /// <summary>
        /// Home shows the loader while the profile is null; setting a profile replaces the loader
        /// with the card, and a second profile re-renders it.
        /// </summary>
        [Fact]
        public async Task Home_ShowsLoaderUntilProfile_ThenCard()
        {
            await StartApp();
            var state = Services.GetRequiredService<IOrganogrammaAppStateService>();
            var home = Render<Home>();
            Assert.Single(home.FindAll(".spinner-border"));
            JSInterop.VerifyInvoke("taldevelBlazor.requestNotificationsPermission");

            // InvokeAsync runs the handlers on the renderer's dispatcher, where the page may
            // re-render.
            await home.InvokeAsync(() => state.SetUserProfile(Profile("maria")));
            Assert.Empty(home.FindAll(".spinner-border"));
            Assert.Equal(new[] { "Μαρία Παπαδοπούλου", "Προϊστάμενος", "maria@organogramma.test", "ErgazomenosId: ", "101" }, Texts(home.FindAll(".card .card:first-child span")));
            Assert.Equal("/Ergazomenos/101", home.Find("a[title]").GetAttribute("href"));

            await home.InvokeAsync(() => state.SetUserProfile(Profile("kostas")));
            Assert.Equal(" - ", Texts(home.FindAll(".card .card:first-child span"))[4]);
        }

        [Fact]
        public async Task Home_ShowsPosts_CoveredPosts_AndSubstitutesByUnit()
        {
            await StartApp();
            var profile = Profile("maria");
            await Services.GetRequiredService<IOrganogrammaAppStateService>().SetUserProfile(profile);
            var home = Render<Home>();
            Assert.Equal(new[]
            {
                "Διεύθυνση Οικονομικών / Τμήμα Μισθοδοσίας(Προϊστάμενος)",
                "Γραφείο Προσλήψεων(Επόπτης)",
                "Αναπλήρωση Τμήμα Προμηθειών : Γεωργίου Νίκος(Προϊστάμενος)"
            }, Texts(home.FindAll(".card:nth-child(2) .flex-column > div")));
            Assert.Equal(new[] { "Τμήμα Μισθοδοσίας", "Γραφείο Προσλήψεων" }, Texts(home.FindAll("h6.text-secondary")));
            Assert.Equal(new[] { 2, 1 }, home.FindAll("ol").Select(list => list.ChildElementCount));
            Assert.Equal("Κωνσταντίνου Πέτρος", home.FindAll("ol > li")[1].TextContent);

            // Home still holds this same object, so mutating it and re-rendering shows the change;
            // a null list drops its rows.
            profile.TheseisDtosPouAnaplironeiSimera = null;
            home.Render();
            Assert.Equal(2, home.FindAll(".card:nth-child(2) .flex-column > div").Count);

            profile.TheseisDtosTopothetimenosSimera = null;
            profile.TheseisDtosPouAnaplironeiSimera = Profile("maria").TheseisDtosPouAnaplironeiSimera;
            home.Render();
            Assert.Contains("Αναπλήρωση", home.Find(".card:nth-child(2)").TextContent);
        }

        /// <summary>
        /// LayoutChooser fetches the profile over HTTP from the local host and renders the nav from
        /// the items that InitApp registers.
        /// </summary>
        [Fact]
        public async Task Layout_ForSignedInUser_FetchesProfile_AndShowsMenuAndHelp()
        {
            await StartApp();
            AddAuthorization().SetAuthorized("maria");
            // InitApp is non-public and static, so it is called by reflection with the service
            // provider.
            typeof(Program).GetMethod("InitApp", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Services });

            var layout = Render<LayoutChooser>(parameters => parameters.Add(l => l.Body, (RenderFragment)(body =>
            {
                body.OpenComponent<Home>(0);
                body.CloseComponent();
            })));

            // The profile arrives asynchronously, so the assertion is retried until the profile's
            // name shows.
            layout.WaitForAssertion(() => Assert.Contains("Μαρία Παπαδοπούλου", layout.Markup));
            Assert.Equal(new[] { "Οργανόγραμμα", "Το Προφίλ μου", "Βοήθεια" }, Texts(layout.FindAll("nav > *")));
            Assert.Equal(new[] { "/", "help/profile.html" }, layout.FindAll("nav > a").Select(a => a.GetAttribute("href")));
        }

        [Fact]
        public async Task App_SendsUserWhoIsNotSignedIn_ToSignIn_AndBack()
        {
            await StartApp();
            // There is no SetAuthorized call, so the user counts as not signed in.
            AddAuthorization();
            // It runs the browser's sign-in script.
            ComponentFactories.AddStub<RemoteAuthenticatorView>();
            Render<App>();
            var navigationManager = Services.GetRequiredService<BunitNavigationManager>();
            Assert.Equal("http://localhost/authentication/login", navigationManager.Uri);
            // NavigateToLogin stores the request options, including the page to return to, as
            // navigation state.
            Assert.Equal("http://localhost/", navigationManager.History.First().StateFromJson<InteractiveRequestOptions>().ReturnUrl);
        }

        [Fact]
        public async Task WithoutSignInSettings_AppServicesAreNotRegistered()
        {
            // Without the Oidc section the app's services stay unregistered.
            await StartApp(false);
            Assert.Null(Services.GetService<IOrganogrammaAppStateService>());
        }

        [Fact]
        public async Task Notification_FromTheHub_IsShownInTheBrowser()
        {
            await StartApp();
            await Services.GetRequiredService<NotificationsSignalrService>().StartAsync();
            await _backEnd.Services.GetRequiredService<IHubContext<NotificationsHub>>().Clients.All
                .SendAsync("ReceiveNotification", new NotificationMessage { Title = "T", Text = "X" });

            // The message arrives on a background thread, so this polls up to 50 times at 100 ms,
            // five seconds in all, before asserting.
            for (var i = 0; i < 50 && JSInterop.Invocations["taldevelBlazor.showNotification"].Count == 0; i++)
            {
                await Task.Delay(100);
            }
            Assert.Equal(new object[] { "T", "X" }, JSInterop.VerifyInvoke("taldevelBlazor.showNotification").Arguments);
        }

        /// <summary>
        /// Supplies the base address that the registration reads the settings from.
        /// </summary>
        private sealed class HostEnvironment(string baseAddress) : IWebAssemblyHostEnvironment
        {
            public string Environment => "Development";
            public string BaseAddress => baseAddress;
        }
    }
}
