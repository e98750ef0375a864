// Tests drive the app as a tester would, through the host's Screen (stubs/Host): Screen.Start() starts
// RenbeBex.App on a fresh backend (screen.Backend) and a phone with nothing stored. The app and
// Xamarin.Forms keep static state, so tests run one at a time.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
