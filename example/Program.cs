// Lab Escape's example host: loads scene 0 and reads commands, one a line, from standard input until
// its end or Application.Quit. Commands: wait S, hold, release, key escape, call PATH Method [arg],
// click PATH, pause, resume, screen [PATH | world], and # comments.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Echo = Console.IsInputRedirected;
        Host.Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
