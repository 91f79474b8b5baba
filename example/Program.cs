using System;

/// <summary>Starts the game and reads the player's commands from standard input until it ends.</summary>
static class Program
{
    static void Main()
    {
        Host host = new Host(Console.Out);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null) host.Execute(line);
    }
}
