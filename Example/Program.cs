using System;
using PelvaLor.Classes;

namespace Example
{
    /// <summary>
    /// Does the host application's part and no more: creates a part's COM class, calls it with the
    /// arguments given and prints what comes back.
    /// </summary>
    internal static class Program
    {
        private const string Usage =
            "usage:\n" +
            "  licence <app id> <product id> <auth password> upgrade|check|remove [reason]\n" +
            "  key prof|std|ent <code>\n" +
            "  key override <reference number> <serial>";

        private static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            if (command == "licence" && args.Length >= 5)
            {
                return Licence(args);
            }
            if (command == "key" && args.Length >= 3)
            {
                return Key(args);
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }

        private static int Licence(string[] args)
        {
            AuthProvider auth = new AuthProvider();
            auth.Initialize(int.Parse(args[1]), args[2], args[3]);
            switch (args[4])
            {
                case "upgrade":
                    Console.WriteLine(auth.UpgradeApplication());
                    return 0;
                case "check":
                    Console.WriteLine(auth.Professional());
                    return 0;
                case "remove":
                    auth.RemoveRegistrationInfo(args.Length > 5 ? args[5] : "");
                    return 0;
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }

        private static int Key(string[] args)
        {
            EditionGenerator generator = new EditionGenerator();
            switch (args[1])
            {
                case "prof":
                    Console.WriteLine(generator.GenerateProfKey(args[2]));
                    return 0;
                case "std":
                    Console.WriteLine(generator.GenerateUltimateStdKey(args[2]));
                    return 0;
                case "ent":
                    Console.WriteLine(generator.GenerateUltimateEntKey(args[2]));
                    return 0;
                case "override":
                    if (args.Length >= 4)
                    {
                        Console.WriteLine(generator.GenerateOverrideKey(args[2], args[3]));
                        return 0;
                    }
                    break;
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }
    }
}
