// The start: builds the scene, then runs the commands of standard input, one a line, printing what
// the scripts log. It ends at the end of the input, on quit, or when the game calls Application.Quit.
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { Commands.Run(line); }
            catch (Exception e)
            {
                Exception shown = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(shown.GetType().Name + ": " + shown.Message);
            }
        }
    }
}
