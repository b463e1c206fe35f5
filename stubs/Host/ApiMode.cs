// Host api: the web API stand-in (stubs/WebApi) on 127.0.0.1, at the port given (default 8765)
// with the passcode given (default demo); the settings' API URL and passcode point at it.
using System;
using System.Threading;

namespace Host
{
    static class ApiMode
    {
        public static int Run(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 8765;
            string passcode = args.Length > 2 ? args[2] : "demo";
            var server = new WebApi.ApiServer(port, passcode);
            Console.WriteLine("Web API stand-in at " + server.Url + " (passcode " + passcode + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
