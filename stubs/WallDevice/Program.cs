// Stand-in for the video wall controller: starts WallController on 127.0.0.1.
using System;
using System.Threading;

namespace WallDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: WallDevice PORT DATAFILE");
                return 2;
            }
            var controller = new WallController(args[1]);
            controller.Start(int.Parse(args[0]));
            Console.WriteLine("Wall controller stand-in on 127.0.0.1:{0}", controller.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
