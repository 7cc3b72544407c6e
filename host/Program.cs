using System;

namespace GameHost
{
    // The console player: builds the scene given as the first argument (default 0) and reads one
    // command a line from standard input until its end or "quit".
    public static class Program
    {
        public static int Main(string[] args)
        {
            int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
            var runner = new Runner(Console.Out);
            runner.Start(scene);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!runner.Run(line))
                {
                    break;
                }
            }
            runner.Quit();
            return 0;
        }
    }
}
