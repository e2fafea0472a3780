// Starts the game as Unity would, then runs the commands read from standard input, one a line.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new Host(args.Length > 0 ? int.Parse(args[0]) : -1);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Console.Write(host.run(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            host.quit();
        }
    }
}
