using System;

/// <summary>
/// The start: builds the game scene (or the ProBuilder demo with "probuilder") and runs the typed
/// commands from standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "probuilder")
        {
            Scene.BuildProBuilder();
        }
        else
        {
            Scene.Build();
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
