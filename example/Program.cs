using System;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: registers the scene builders, starts at 1.Menu, then runs one typed
/// command a line until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Start()
    {
        Host.Reset();
        Scenes.Register();
        SocialGraph.AddFriend("2001", "Rafi Ahmed");
        SocialGraph.AddFriend("2002", "Mita Khan");
        SocialGraph.Scores["2001"] = 120;
        SocialGraph.Scores["2002"] = 80;
        Host.Start(Scenes.Menu);
        Host.Frame();
    }

    /// <summary>With --server, the game server stand-in runs in this process and is the game's http_proxy.</summary>
    public static int Main(string[] args)
    {
        if (Array.IndexOf(args, "--server") >= 0)
        {
            GameServer server = new GameServer(0);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
            Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port);
        }
        Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try { Commands.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        if (Host.QuitRequested) Console.WriteLine("quit");
        return 0;
    }
}
