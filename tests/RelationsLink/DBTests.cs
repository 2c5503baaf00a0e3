using System;
using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using RelationsLink;
using RelationsLink.Classes;
using RelationsLink.Models;
using Xunit;

namespace Tests.RelationsLink
{
    /// <summary>
    /// Data sets listed in "Database Sets.xml" of the settings folder, each a database made from
    /// 003_RelationsLink/schema.sql through the part's own ZalvoviaDBContext.
    /// </summary>
    public class DBTests : IDisposable
    {
        private const string RegKey = @"Software\Zalvovia Relations";
        private readonly string _defaultSettings = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zalvovia Relations", "Settings");
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _accessDb;

        public DBTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegKey, false);
            Directory.CreateDirectory(_folder);
            _accessDb = CreateDatabase("access.db");
            WriteDataSets(_defaultSettings, "Main Set", _accessDb);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegKey, false);
            Directory.Delete(_defaultSettings, true);
            Directory.Delete(_folder, true);
        }

        private string CreateDatabase(string name)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllBytes(path, new byte[0]);
            ZalvoviaDBContext context = new ZalvoviaDBContext();
            context.Initialize(new ZalvoviaDataSet { ZalvoviaPath = path });
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            context.ExecuteNonQuery(File.ReadAllText(Path.Combine(dir, "RelationsLink", "schema.sql")));
            context.ExecuteNonQuery(File.ReadAllText(Path.Combine(dir, "RelationsLink", "data.sql")));
            return path;
        }

        private static void WriteDataSets(string folder, string description, string relationsPath)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Database Sets.xml"),
                "<xml xmlns:rs='urn:schemas-microsoft-com:rowset' xmlns:z='#RowsetSchema'><rs:data>" +
                "<z:row Description='Other Set' RelationsPath='" + Path.Combine(folder, "missing.db") + "'/>" +
                "<z:row Description='" + description + "' RelationsPath='" + relationsPath + "'/>" +
                "</rs:data></xml>");
        }

        private static DB Open(string name)
        {
            DB db = new DB();
            db.Initialize(name);
            return db;
        }

        private static int[] Numbers(ArrayList rows)
        {
            return rows.Cast<AdditionalValues>().Select(v => v.Number).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void OpensADataSetByNameWithoutRegardToCaseOrSpaces()
        {
            DB db = Open("  MAIN set ");

            Assert.Equal(new[] { 1, 2 }, Numbers(db.GetAllCustAdditionalValues()));
        }

        [Fact]
        public void AnUnknownDataSetLeavesEveryCallEmpty()
        {
            DB db = Open("No Such Set");

            Assert.Empty(db.GetAllCustAdditionalValues());
            Assert.Empty(db.GetCustSuppAdditionalValuesCustom(""));
            Assert.Empty(db.GetAllCustIDNumbers());
            Assert.Empty(db.GetCustIdNumberByCode("C001"));
        }

        [Fact]
        public void TheRegistrySettingsPathComesBeforeTheApplicationDataFolder()
        {
            string registryFolder = Path.Combine(_folder, "Settings");
            string other = CreateDatabase("other.db");
            WriteDataSets(registryFolder, "Main Set", other);
            Registry.CurrentUser.CreateSubKey(RegKey).SetValue("SettingsPath", registryFolder);
            File.Delete(_accessDb);

            Assert.Equal(2, Open("Main Set").GetAllCustIDNumbers().Count);
        }

        [Fact]
        public void ARelationsPathNamingSqlIsAWholeConnectionString()
        {
            string server = CreateDatabase("server.db");
            WriteDataSets(_defaultSettings, "Server Set", "Provider=SQLOLEDB;Data Source=" + server + ";Integrated Security=SSPI");
            File.Delete(_accessDb);

            Assert.Equal(2, Open("Server Set").GetAllCustIDNumbers().Count);
        }

        [Fact]
        public void AMissingDatabaseFailsEachQuery()
        {
            File.Delete(_accessDb);

            Exception e = Assert.Throws<Exception>(() => Open("Main Set").GetAllCustIDNumbers());
            Assert.StartsWith("Error occurred while communicating with Zalvovia database: ", e.Message);
        }

        [Fact]
        public void ReadsAdditionalValuesOfCustomersAndSuppliers()
        {
            DB db = Open("Main Set");

            Assert.Equal(new[] { 3, 4 }, Numbers(db.GetAllSuppAdditionalValues()));
            Assert.Equal(new[] { 1 }, Numbers(db.GetCustAdditionalValuesByCode("C001")));
            Assert.Equal(new[] { 4 }, Numbers(db.GetSuppAdditionalValuesByCode("C001")));
            Assert.Equal(new[] { 3 }, Numbers(db.GetCustSuppAdditionalValuesCustom("WHERE Person = 'Sam'")));

            AdditionalValues ann = (AdditionalValues)db.GetCustAdditionalValuesByCode("C001")[0];
            Assert.Equal("ann@example.com|Ann|Owner|True|C001|082|Main contact|800101|011|012|1 Long St|Gardens|Cape Town|WC|8001",
                string.Join("|", ann.Email, ann.Person, ann.Position, ann.Cust, ann.LinkCode, ann.Cell, ann.Remarks, ann.IdNumber,
                    ann.Telephone, ann.Fax, ann.Address1, ann.Address2, ann.Address3, ann.Address4, ann.Address5));
            Assert.True(ann.Default);
            Assert.True(ann.SendEmail);
        }

        [Fact]
        public void NullColumnsReadAsEmptyOrFalse()
        {
            AdditionalValues empty = (AdditionalValues)Open("Main Set").GetCustAdditionalValuesByCode("C002")[0];

            Assert.Equal("", string.Concat(empty.Email, empty.Person, empty.Position, empty.Cell, empty.Remarks, empty.IdNumber,
                empty.Telephone, empty.Fax, empty.Address1, empty.Address2, empty.Address3, empty.Address4, empty.Address5));
            Assert.False(empty.Default);
            Assert.False(empty.SendEmail);
        }

        [Fact]
        public void ReadsCustomerIdNumbers()
        {
            DB db = Open("Main Set");

            Assert.Equal(new[] { "C001=800101", "C002=" },
                db.GetAllCustIDNumbers().Cast<CustomerValues>().Select(c => c.CustCode + "=" + c.IdNumber).OrderBy(s => s).ToArray());
            CustomerValues one = (CustomerValues)Assert.Single(db.GetCustIdNumberByCode("C001"));
            Assert.Equal("800101", one.IdNumber);
        }
    }
}
