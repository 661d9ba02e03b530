/*
 * The start of the game. It registers the scenes' builders, loads the boot scene (where
 * ApplicationController builds everything in its Awake), or with --auto-work the auto-work scene,
 * then runs frames and reads one command a line from standard input:
 *   click Type.Method [args]   calls that public method on the active object carrying that component
 *   press Name [n]             taps the active button or toggle of that name (the n-th of them)
 *   wait S                     runs S simulated seconds
 *   screen                     prints the active screens and the texts shown under them
 *   quit                       ends
 */
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            EngineHost.LoadScene(Array.IndexOf(args, "--auto-work") >= 0 ? Scenes.AutoWork : Scenes.Boot);
            EngineHost.Frame();

            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Run(line))
                {
                    break;
                }
            }
            return 0;
        }
    }
}
