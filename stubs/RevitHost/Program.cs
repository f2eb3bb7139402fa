// Stand-in for the Revit program: Revit does not run on this machine.
// Usage: mono RevitHost.exe <manifest.addin> [--level NAME] [--command]
namespace RevitHost
{
    using System;
    using Autodesk.Revit.DB;

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: RevitHost.exe <manifest.addin> [--level NAME] [--command]");
                return 2;
            }
            string levelName = "Tg-Template";
            int level = Array.IndexOf(args, "--level");
            if (level > 0 && level + 1 < args.Length)
            {
                levelName = args[level + 1];
            }
            Host host = new Host(args[0], Console.Out);
            Document document = host.Open(levelName);
            if (Array.IndexOf(args, "--command") > 0)
            {
                host.RunCommands();
            }
            Host.Print(document, Console.Out);
            host.Shutdown();
            return 0;
        }
    }
}
