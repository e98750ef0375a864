// Stand-in for the phone: the console program that starts the app (filled by the start issue).
namespace Host
{
    public static class Program
    {
        public static void Main(string[] args) { }
    }
}
