using System;
using System.IO;
using Microsoft.Win32;
using ZalneVo.Classes;
using ZalneVo.Data_Layer;

namespace Tests.ZalneVo
{
    /// <summary>
    /// Sets the application values for Property Management (app id 1) on a new database made from
    /// 002_ZalneVo/schema.sql through DatabaseContext, with the example data and the tests' own.
    /// The monthly authorization is not passed: the tests begin behind it.
    /// </summary>
    public abstract class ZalneVoDatabase : IDisposable
    {
        protected const string AppKey = @"Software\Zalvovia Property Management";
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        protected readonly string DbPath;

        protected ZalneVoDatabase(bool withTestData = true)
        {
            Registry.CurrentUser.DeleteSubKeyTree(AppKey, false);
            Directory.CreateDirectory(Folder);
            DbPath = Path.Combine(Folder, "zalvovia.db");
            File.WriteAllBytes(DbPath, new byte[0]);
            Open(DbPath);
            Run("schema.sql");
            Run("example.sql");
            if (withTestData)
            {
                Run("data.sql");
            }
        }

        public virtual void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(AppKey, false);
            Directory.Delete(Folder, true);
        }

        protected static void Open(string path)
        {
            ZalvoviaApp.SetApplicationValues(1, path, "");
            DatabaseContext.Initialize();
        }

        /// <summary>
        /// Sets the third-party interface ("Zalvovia", "Pastel" or "PastelEVO") and applies it.
        /// </summary>
        protected void UseInterface(string name)
        {
            Registry.CurrentUser.CreateSubKey(AppKey).SetValue("Third Party Interface", name);
            Open(DbPath);
        }

        private static void Run(string file)
        {
            DatabaseContext.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalneVo", file)));
        }

        /// <summary>
        /// A booking by its number, with its costs, receipts and allocations loaded.
        /// </summary>
        protected static Booking Load(int number)
        {
            Booking booking = new BookingDataProvider().GetBookingByNumber(number);
            booking.LoadBookingInfo();
            return booking;
        }

        protected static int Count(string table)
        {
            return DatabaseContext.ExecuteQueryDT("SELECT * FROM " + table).Rows.Count;
        }
    }
}
