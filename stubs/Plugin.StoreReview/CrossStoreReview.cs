// Stand-in for Plugin.StoreReview: a review request is only recorded (Requests counts them).
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        Task RequestReview(bool testMode);
    }

    public static class CrossStoreReview
    {
        public static IStoreReview Current { get; } = new Recorder();
        private static int _requests;
        public static int Requests => _requests;

        private class Recorder : IStoreReview
        {
            public Task RequestReview(bool testMode) { Interlocked.Increment(ref _requests); return Task.CompletedTask; }
        }
    }
}
