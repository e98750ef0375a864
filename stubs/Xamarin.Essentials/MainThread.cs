// Stand-in for Xamarin.Essentials' MainThread: the host has one thread of interest, so the action runs at once.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => true;

        public static void BeginInvokeOnMainThread(Action action) => action();

        public static Task InvokeOnMainThreadAsync(Action action) { action(); return Task.CompletedTask; }

        public static Task InvokeOnMainThreadAsync(Func<Task> action) => action();
    }
}
