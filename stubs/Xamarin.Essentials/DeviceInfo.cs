// Stand-in for Xamarin.Essentials' DeviceInfo: plain values of the host device, settable by the host.
namespace Xamarin.Essentials
{
    /// <summary>
    /// Only Android and iOS exist here; Essentials has more platforms, Unknown among them.
    /// </summary>
    public struct DevicePlatform
    {
        private readonly string _name;
        private DevicePlatform(string name) => _name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a._name == b._name;
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => a._name != b._name;
        public override bool Equals(object obj) => obj is DevicePlatform p && p == this;
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? "";
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;
        public static string VersionString { get; set; } = "11";
        public static string Name { get; set; } = "Host";
        public static string Model { get; set; } = "Host";
        public static string Manufacturer { get; set; } = "Host";
    }
}
