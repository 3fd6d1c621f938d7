using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// `dotnet run --project host -- [SCENE]`: loads SCENE (MainMenu without one), runs one frame,
    /// then executes the commands read from standard input, one a line, and prints each answer on
    /// standard output until `quit` or the end of input. Debug.Log lines go to standard error.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "MainMenu";
            Scenes.RegisterAll();
            if (!Engine.HasScene(scene))
            {
                Console.WriteLine("error: no scene '" + scene + "'");
                return 1;
            }
            HostSession session = new HostSession(scene);
            Console.WriteLine("loaded " + Application.loadedLevelName + " (help lists the commands)");
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
            {
                string answer = session.Run(line);
                if (answer.Length > 0)
                {
                    Console.WriteLine(answer);
                }
            }
            return 0;
        }
    }
}
