// Stand-in for the host programs: does their part and no more. Each mode starts one program;
// a mode lives in its own file (ActMode.cs, OutlookMode.cs, ActivateMode.cs, ApiMode.cs).
using System;

namespace Host
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : "";
            switch (mode)
            {
                case "outlook": return OutlookMode.Run();
                case "act": return ActMode.Run();
                case "activate": return ActivateMode.Run();
                case "api": return ApiMode.Run(args);
                default:
                    Console.Error.WriteLine("usage: Host act|outlook|activate|api");
                    return 2;
            }
        }
    }
}
