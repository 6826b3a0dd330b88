using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene lives in the engine's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's scene through its typed commands and keeps what it printed.
/// </summary>
public class Game
{
    readonly StringWriter log = new StringWriter();

    public Game(bool probuilder = false)
    {
        if (probuilder)
        {
            Scene.BuildProBuilder();
        }
        else
        {
            Scene.Build();
        }
    }

    public string Log => log.ToString();

    public static PlayerCapabilities Player => PlayerCapabilities.Instance;

    /// <summary>
    /// A game past the start screen: the Start button pressed and the platform dropped.
    /// </summary>
    public static Game Started()
    {
        var game = new Game();
        game.Do("frames 2\npress Start\nframes 3");
        return game;
    }

    public string Do(string commands)
    {
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in commands.Split('\n'))
            {
                Commands.Run(line);
            }
        }
        finally
        {
            Console.SetOut(stdout);
        }
        log.Write(output);
        return output.ToString();
    }

    /// <summary>
    /// Runs frames one at a time until the condition holds, at most max of them.
    /// </summary>
    public bool Until(Func<bool> done, int max)
    {
        for (int i = 0; i < max && !done(); i++)
        {
            Do("frames 1");
        }
        return done();
    }

    public static Transform Find(string path) => Commands.Find(path)?.transform;

    public static Transform[] Children(string path) => Find(path).Cast<Transform>().ToArray();

    public static VREnemy[] Enemies() => Children("EnemySpawner").Select(t => t.GetComponent<VREnemy>()).ToArray();
}
