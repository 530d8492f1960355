/*
 * Starts the game host and echoes each line read from standard input with a "> " prefix. It runs
 * each line until input ends or Run returns false, then sends OnApplicationQuit.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        GameHost.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!HostCommands.Run(line))
                break;
        }
        UnityEngine.Engine.SendApplicationEvent("OnApplicationQuit");
    }
}
