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
        Host.Start(Scenes.Menu);
        Host.Frame();
    }

    public static int Main()
    {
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
