// Stand-in, for runs on this machine only, for the two servers that the front end talks to and
// that can't be had here: a plain OIDC identity provider (a sign-in form for the users of
// users.json, no password) and the Organogramma back-end (the profile, the notifications hub).
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;

// Keeps all state in memory: the user picked on the form gets a one-use code, which the token
// endpoint trades for an RS256 id_token, signed with a key made at each start, and a random access
// token that the userinfo and profile endpoints look the user up by.
const string Issuer = "http://localhost:5080";
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSignalR();
builder.Services.AddCors(options => options.AddDefaultPolicy(policy => policy
    .WithOrigins("http://localhost:5000").AllowAnyHeader().AllowAnyMethod().AllowCredentials()));
var app = builder.Build();
app.UseCors();

var users = JsonNode.Parse(File.ReadAllText("users.json")).AsArray();
var codes = new ConcurrentDictionary<string, (JsonNode User, string ClientId, string Nonce)>();
var accessTokens = new ConcurrentDictionary<string, JsonNode>();
var signingKey = RSA.Create(2048);
string Base64(byte[] bytes) => Base64Url.EncodeToString(bytes);
string NewToken() => Base64(RandomNumberGenerator.GetBytes(32));
JsonNode UserOf(HttpRequest request) => accessTokens.GetValueOrDefault(request.Headers.Authorization.ToString().Replace("Bearer ", ""));

app.MapGet("/.well-known/openid-configuration", () => new
{
    issuer = Issuer,
    authorization_endpoint = Issuer + "/connect/authorize",
    token_endpoint = Issuer + "/connect/token",
    userinfo_endpoint = Issuer + "/connect/userinfo",
    jwks_uri = Issuer + "/.well-known/jwks"
});

// The app's script checks the id_token's signature.
app.MapGet("/.well-known/jwks", () =>
{
    var key = signingKey.ExportParameters(false);
    return new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = "stub", n = Base64(key.Modulus), e = Base64(key.Exponent) } } };
});

// The app's silent try (prompt=none) finds no session here. The form posts back, query and all.
app.MapGet("/connect/authorize", (HttpRequest request) =>
{
    if (request.Query["prompt"] == "none")
    {
        return Results.Redirect($"{request.Query["redirect_uri"]}?error=login_required&state={Uri.EscapeDataString(request.Query["state"])}");
    }
    var options = string.Concat(users.Select(u => $"<option value=\"{u["sub"]}\">{u["profile"]["fullName"]}</option>"));
    return Results.Content($"<!DOCTYPE html><html lang=\"el\"><meta charset=\"utf-8\"><title>Σύνδεση</title><form method=\"post\"><select name=\"user\">{options}</select> <button>Σύνδεση</button></form></html>", "text/html");
});

app.MapPost("/connect/authorize", (HttpRequest request) =>
{
    var code = NewToken();
    codes[code] = (users.First(u => (string)u["sub"] == request.Form["user"]), request.Query["client_id"], request.Query["nonce"]);
    return Results.Redirect($"{request.Query["redirect_uri"]}?code={code}&state={Uri.EscapeDataString(request.Query["state"])}");
});

app.MapPost("/connect/token", (HttpRequest request) =>
{
    // Only the code is checked here, unlike a standard OIDC token endpoint, which also matches the
    // redirect_uri and client_id to those of the authorization request.
    if (!codes.TryRemove(request.Form["code"].ToString(), out var grant))
    {
        return Results.BadRequest(new { error = "invalid_grant" });
    }
    var accessToken = NewToken();
    accessTokens[accessToken] = grant.User;
    var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    var content = Base64(JsonSerializer.SerializeToUtf8Bytes(new { alg = "RS256", typ = "JWT", kid = "stub" })) + "." + Base64(JsonSerializer.SerializeToUtf8Bytes(new
    {
        iss = Issuer, aud = grant.ClientId, sub = (string)grant.User["sub"], name = (string)grant.User["profile"]["fullName"],
        email = (string)grant.User["profile"]["email"], nonce = grant.Nonce, iat = now, exp = now + 3600
    }));
    var idToken = content + "." + Base64(signingKey.SignData(Encoding.UTF8.GetBytes(content), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
    return Results.Ok(new { id_token = idToken, access_token = accessToken, token_type = "Bearer", expires_in = 3600 });
});

app.MapGet("/connect/userinfo", (HttpRequest request) => UserOf(request) is { } user ? Results.Ok(new { sub = (string)user["sub"] }) : Results.Unauthorized());

app.MapGet("/api/profile", (HttpRequest request) => UserOf(request) is { } user ? Results.Ok(user["profile"]) : Results.Unauthorized());

app.MapPost("/api/notifications", (NotificationMessage message, IHubContext<NotificationsHub> hub) =>
    hub.Clients.All.SendAsync("ReceiveNotification", message));

app.MapHub<NotificationsHub>("/hubs/notifications");

app.Run(Issuer);

// The server sends; clients only listen.
class NotificationsHub : Hub
{
}

record NotificationMessage(string Title, string Text);
