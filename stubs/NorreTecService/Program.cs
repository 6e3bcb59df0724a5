// Stand-in for the recruitment service's REST API and its sign-in, for local runs and tests:
// runs it on 127.0.0.1 until the process is killed.
using System;
using System.IO;
using System.Threading;

namespace NorreTecService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var service = new RecruitmentService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));
            service.Log = Console.Out;
            service.Start(port);
            Console.WriteLine("Usługa rekrutacyjna (zastępcza) nasłuchuje na http://127.0.0.1:{0}/ (API: /v1.1/, logowanie: /oAuth/Token)", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
