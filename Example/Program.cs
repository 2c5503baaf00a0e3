using System;
using System.Collections;
using System.Linq;
using MailExport;
using ObviTro.Classes;
using PelvaLor.Classes;
using RelationsLink;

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
            "  key override <reference number> <serial>\n" +
            "  relations <data set name> all-cust|all-supp|cust <code>|supp <code>|custom \"<where clause>\"|ids|id <code>\n" +
            "  allocate <app id> <database path> <booking number> [receipt transaction id]\n" +
            "  app <exe name> [launch]\n" +
            "  mail <manifest path>";

        private static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            try
            {
                if (command == "licence" && args.Length >= 5)
                {
                    return Licence(args);
                }
                if (command == "key" && args.Length >= 3)
                {
                    return Key(args);
                }
                if (command == "relations" && args.Length >= 3)
                {
                    return Relations(args);
                }
                if (command == "allocate" && args.Length >= 4)
                {
                    return Allocate(args);
                }
                if (command == "app" && args.Length >= 2)
                {
                    return App(args);
                }
                if (command == "mail" && args.Length >= 2)
                {
                    new OutlookClient().SendAllMessages(args[1], false, true, "");
                    return 0;
                }
            }
            catch (Exception e)
            {
                // What a part throws is shown to the user, as a host application would.
                Console.Error.WriteLine(e.Message);
                return 1;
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
    
        private static int Relations(string[] args)
        {
            DB db = new DB();
            db.Initialize(args[1]);
            string code = args.Length > 3 ? args[3] : null;
            ArrayList rows;
            switch (args[2])
            {
                case "all-cust": rows = db.GetAllCustAdditionalValues(); break;
                case "all-supp": rows = db.GetAllSuppAdditionalValues(); break;
                case "cust" when code != null: rows = db.GetCustAdditionalValuesByCode(code); break;
                case "supp" when code != null: rows = db.GetSuppAdditionalValuesByCode(code); break;
                case "custom" when code != null: rows = db.GetCustSuppAdditionalValuesCustom(code); break;
                case "ids": rows = db.GetAllCustIDNumbers(); break;
                case "id" when code != null: rows = db.GetCustIdNumberByCode(code); break;
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
            foreach (object row in rows)
            {
                PrintProperties(row);
            }
            return 0;
        }

        private static int Allocate(string[] args)
        {
            OIComHelper helper = new OIComHelper();
            bool initialized = helper.InitializeOI(int.Parse(args[1]), args[2], "");
            Console.WriteLine("InitializeOI: " + initialized);
            if (initialized)
            {
                int transactionId = args.Length > 4 ? int.Parse(args[4]) : 0;
                Console.WriteLine("AutoAllocateBooking: " + helper.AutoAllocateBooking(int.Parse(args[3]), transactionId));
            }
            Console.WriteLine("GetLastError: " + helper.GetLastError());
            return 0;
        }

        private static int App(string[] args)
        {
            WindowsApplication app = new WindowsApplication();
            app.InitializeClass(args[1]);
            Console.WriteLine("InstallPath: " + app.InstallPath);
            Console.WriteLine("AppRunning: " + app.AppRunning());
            if (args.Length > 2 && args[2] == "launch")
            {
                Console.WriteLine("LaunchApp: " + app.LaunchApp(false));
            }
            return 0;
        }

        /// <summary>
        /// Prints an object's public properties on one line, as "Name=value" pairs.
        /// </summary>
        private static void PrintProperties(object row)
        {
            Console.WriteLine(string.Join("; ", row.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(row))));
        }
    }
}
