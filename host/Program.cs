using System;
using System.IO;

/// <summary>
/// The start: builds the game's scene, then reads one command a line from standard input and
/// prints what the game logged and what a player would see. --data DIR chooses where PlayerPrefs
/// are kept (./save by default).
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        int data = Array.IndexOf(args, "--data");
        string folder = data >= 0 && data + 1 < args.Length ? args[data + 1] : "save";
        TextWriter output = Console.Out;
        GameHost host = new GameHost(Path.GetFullPath(folder));
        output.Write(host.Log.ToString());
        output.WriteLine(host.View());
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            string view = host.Run(line);
            output.Write(host.Log.ToString());
            output.WriteLine(view);
            if (line.Trim() == "quit") return;
        }
        host.Run("quit");
    }
}
