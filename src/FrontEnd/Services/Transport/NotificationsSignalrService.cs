/*
 * Opens a SignalR connection to the back-end's notifications hub and hands each
 * ReceiveNotification message's title and text to a browser script function; nothing arrives until
 * StartAsync is called.
 */
using FenraRo.AnthropinoDynamiko.Transport;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;

namespace FenraRo.AnthropinoDynamiko.FrontEnd.Services.Transport
{
    /// <summary>
    /// Shows each notification of the back-end's hub as a browser notification.
    /// </summary>
    public class NotificationsSignalrService
    {
        private readonly HubConnection _hubConnection;

        public NotificationsSignalrService(IConfiguration configuration, IJSRuntime jsRuntime)
        {
            _hubConnection = new HubConnectionBuilder()
                .WithUrl($"{configuration["ApiUrl"]}hubs/notifications")
                .WithAutomaticReconnect()
                .Build();
            _hubConnection.On<NotificationMessage>("ReceiveNotification",
                message => jsRuntime.InvokeVoidAsync("taldevelBlazor.showNotification", message.Title, message.Text).AsTask());
        }

        public async Task StartAsync()
        {
            // Only a disconnected connection is started, so repeated calls leave a live or
            // reconnecting one alone.
            if (_hubConnection.State == HubConnectionState.Disconnected)
            {
                await _hubConnection.StartAsync();
            }
        }
    }
}
