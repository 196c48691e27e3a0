// STAND-IN: the installer program that StaticGlobals.StartInstallation launches. It installs
// nothing: it prints the package, the update folder and the process to restart, and exits 0.
using System;

namespace Updater
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string[] names = { "package", "update folder", "restart" };
            for (int i = 0; i < names.Length; i++)
                Console.WriteLine(names[i] + ": " + (i < args.Length ? args[i] : ""));
            return 0;
        }
    }
}
