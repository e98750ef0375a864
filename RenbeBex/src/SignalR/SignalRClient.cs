using System;
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Http;
using Microsoft.AspNet.SignalR.Client.Transports;
using RenbeBex.Services;

namespace RenbeBex.SignalR
{
    /// <summary>
    /// The portal's notifications hub for the signed-in user: each message the portal sends
    /// raises OnMessageReceived with its text.
    /// </summary>
    public class SignalRClient
    {
        public const string Url = "https://api.portal.example/signalr";
        public const string HubName = "NotificationsHub";

        /// <summary>Makes the handler the connection's HTTP goes through (the host hands the backend); null: the default.</summary>
        public static Func<HttpMessageHandler> HandlerFactory { get; set; }

        private readonly HubConnection _connection;

        public event Action<string> OnMessageReceived;

        public SignalRClient()
        {
            var userId = SharedStatuses.Ibda.IbdaUser?.ID ?? 0;
            _connection = new HubConnection(Url, new Dictionary<string, string> { { "userId", userId.ToString() } });
            _connection.CreateHubProxy(HubName).On<string>("ReceiveMessage", message => OnMessageReceived?.Invoke(message));
        }

        public bool IsConnectedOrConnecting =>
            _connection.State == ConnectionState.Connected || _connection.State == ConnectionState.Connecting
            || _connection.State == ConnectionState.Reconnecting;

        /// <summary>Opens the connection; a failure leaves it closed (UpdateSignalRClient tries again).</summary>
        public async void Start()
        {
            try
            {
                if (HandlerFactory == null)
                    await _connection.Start();
                else
                    await _connection.Start(new LongPollingTransport(new HandlerHttpClient()));
            }
            catch (Exception)
            {
                // Stays disconnected.
            }
        }

        public void CloseConnection() => _connection.Stop();

        private class HandlerHttpClient : DefaultHttpClient
        {
            protected override HttpMessageHandler CreateHandler() => HandlerFactory();
        }
    }
}
