// Starts the game and plays it from commands typed one a line: see README.md.
using System;

public static class Program
{
    public static void Main()
    {
        Lab lab = Lab.Start();
        string line;
        while (!lab.Ended && (line = Console.ReadLine()) != null)
            Console.Write(lab.Command(line));
    }
}
