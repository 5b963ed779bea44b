using System;
using UnityEngine;

/// <summary>
/// Starts the game: dotnet run --project example -- SEED DATADIR. The seed makes spins repeatable;
/// the folder holds the saved user.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        if (args.Length > 1)
            Application.persistentDataPath = args[1];
        Scene scene = new Scene();
        scene.PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null && scene.Command(line))
        {
        }
    }
}
