// The example host: does the host program's part and no more. It creates the library's classes as the
// host does (a LanvedorPDS, which creates Main at login; the services through Main's properties; the
// static Utility members), reads one command a line from standard input and prints what the call gives
// back, or the exception's message (and inner message). The verbs are listed in the README.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.Lanvedor.Services.Example
{
    static class Program
    {
        static readonly LanvedorPDS pds = new LanvedorPDS();

        static void Main()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (a.Length == 0) continue;
                try
                {
                    Console.WriteLine(Run(a[0].ToLowerInvariant(), a) ?? "(null)");
                }
                catch (Exception e)
                {
                    Console.WriteLine("ERRORE: " + e.Message + (e.InnerException != null ? " -> " + e.InnerException.Message : ""));
                }
            }
        }

        static object Run(string verb, string[] a)
        {
            switch (verb)
            {
                case "iud": return pds.GetIUD(a[1]);
                case "inserisciiud": Utility.InserisciIUD(a[1], a[2]); return File.ReadAllText(a[1]);
                case "pem": return Utility.ExportToPEM(new X509Certificate2(a[1]));
                case "signtags": return Utility.MedirSignatureTags();
                case "endpoint":
                    Services.Main.CodiceASL = a[1];
                    return Utility.GetServerName() + "\n" + Utility.GetAslForEndpoint(a[1]) + "\n" + Utility.GetSecurityX509URI(a[1]) + "\n" + Utility.GetUrlEndpoint(a[2]);
                default: return "verbo sconosciuto: " + verb;
            }
        }
    }
}
