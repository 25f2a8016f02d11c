// Stand-in for the game's servers: one program that starts the game server and the web server on 127.0.0.1, with the ports and the client version the account server expects from servers.settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        Dictionary<string, string> settings = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "servers.settings")))
        {
            int i = line.IndexOf('=');
            if (i > 0) settings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
        }
        WebServer.VERSION = settings["version"];
        GameServer.Start(int.Parse(settings["game.port"]));
        WebServer.Start(int.Parse(settings["web.port"]));
        Console.WriteLine("game server on 127.0.0.1:" + settings["game.port"] + ", web server on 127.0.0.1:" + settings["web.port"]);
        Thread.Sleep(Timeout.Infinite);
    }
}
