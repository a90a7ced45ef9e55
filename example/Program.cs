// Starts the game in a console and plays it from typed lines (see GameHost.Run); after each line it prints
// the text of the active labels.
using System;
using System.Text;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        GameHost host = GameHost.Start();
        Print(host);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            bool goOn;
            try
            {
                goOn = host.Run(line);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                continue;
            }
            Print(host);
            if (!goOn) break;
        }
    }

    static void Print(GameHost host)
    {
        Console.WriteLine("----");
        foreach (string label in host.Labels()) Console.WriteLine(label);
    }
}
