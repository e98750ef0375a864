// Stand-in for the phone: starts the app on the platform stand-in against the backend stand-in, shows the
// page as text and takes commands from standard input (`--offline`: the phone reports no connection).
namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var screen = Screen.Start(offline: args.Contains("--offline"));
            Console.Write(screen.Render());
            Console.WriteLine("commands: " + Screen.Usage);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(screen.Do(line));
        }
    }
}
