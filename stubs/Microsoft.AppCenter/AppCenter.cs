// Stand-in for Microsoft.AppCenter's Analytics and Crashes: events and errors are kept in memory lists.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        /// <summary>Each tracked event: its name and properties.</summary>
        public static List<(string Name, IDictionary<string, string> Properties)> Events { get; } = new List<(string, IDictionary<string, string>)>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (Events) Events.Add((name, properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static List<Exception> Errors { get; } = new List<Exception>();

        public static void TrackError(Exception exception)
        {
            lock (Errors) Errors.Add(exception);
        }
    }
}
