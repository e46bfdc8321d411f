// Stands in for the vendor's store service: starts StoreApiMockServer on 127.0.0.1.
// Usage: dotnet run --project stubs/StoreApiMock -- --port N --key K [--catalog catalog.json]
using System;
using System.Threading;

namespace StoreApiMock
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string key = null;
            string catalogPath = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--key": key = args[i + 1]; break;
                    case "--catalog": catalogPath = args[i + 1]; break;
                }
            }

            if (port <= 0 || string.IsNullOrEmpty(key))
            {
                Console.Error.WriteLine("Usage: StoreApiMock --port N --key K [--catalog catalog.json]");
                return 1;
            }

            using (var server = new StoreApiMockServer(port, key, catalogPath))
            {
                server.Start();
                Console.WriteLine($"Store stand-in listening on {server.Address}, service locator {server.Address}/locator");
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }
    }
}
