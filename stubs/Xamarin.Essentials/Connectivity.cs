// Stand-in for Xamarin.Essentials' Connectivity: answers Internet; the host may set NetworkAccess, which raises ConnectivityChanged.
using System;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The Essentials enum also has Unknown and Local, so the numeric values here differ from it.
    /// </summary>
    public enum NetworkAccess { None, ConstrainedInternet, Internet }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        private static NetworkAccess _access = NetworkAccess.Internet;

        public static NetworkAccess NetworkAccess
        {
            get => _access;
            set
            {
                if (_access == value) return;
                _access = value;
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value));
            }
        }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
