// Stand-in for the vendor's feed server: runs FeedServer.Server on 127.0.0.1 (port from the first argument).
using System;
using System.Threading;

namespace FeedServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = (args.Length > 0) ? int.Parse(args[0]) : 8088;
            Server server = new Server(port);
            server.Start();
            Console.WriteLine("FeedServer listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
