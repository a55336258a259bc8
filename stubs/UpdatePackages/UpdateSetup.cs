// Stands in for the setup programs the platform's update service hands out (a new client
// version, recommended software), which are not rebuilt: the live updater downloads one and runs
// it, and this one only says that it ran, with its place and arguments, and exits.
using System;

namespace UpdateSetup
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("Setup stand-in ran: {0} {1}", Environment.GetCommandLineArgs()[0], string.Join(" ", args));
            return 0;
        }
    }
}
