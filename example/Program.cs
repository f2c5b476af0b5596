// dotnet run --project example [-- SCENE]: plays the Unity player's part, scene 0 (menu, the default), 1 (battle)
// or 2 (trailer), with commands from standard input, one a line: tap NAME, key KEYCODE, wait SECONDS.
// The scripts' own print lines go to standard error.
using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int scene = 0;
            if (args.Length > 0 && (!int.TryParse(args[0], out scene) || scene < 0 || scene > 2))
            {
                Console.Error.WriteLine("usage: dotnet run --project example [-- SCENE]   (0 menu, 1 battle, 2 trailer)");
                return 2;
            }
            string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS");
            prefs = Path.GetFullPath(string.IsNullOrEmpty(prefs) ? "playerprefs.txt" : prefs);
            TextWriter output = Console.Out;
            Console.SetOut(Console.Error);
            bool echo = Console.IsInputRedirected;
            Write(output, Game.Start(scene, prefs));
            string line;
            while (!Game.Quitted && (line = Console.ReadLine()) != null)
            {
                if (echo && line.Trim().Length > 0) output.WriteLine("> " + line.Trim());
                Write(output, Game.Do(line));
            }
            return 0;
        }

        static void Write(TextWriter output, string text)
        {
            if (text.Length > 0) output.WriteLine(text);
            output.Flush();
        }
    }
}
