// Stand-in for the game server, which can't run here: it receives each command line the client
// sends, keeps them in order and prints them. It answers nothing.
using System;
using System.Collections.Generic;

public static class GameServer
{
    public static List<string> Received = new List<string>();

    public static void Receive(string line)
    {
        Received.Add(line);
        Console.WriteLine("server <- " + line);
    }
}
