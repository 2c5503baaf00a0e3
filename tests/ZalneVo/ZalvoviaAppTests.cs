using System.Data;
using Microsoft.Win32;
using ZalneVo.Classes;
using Xunit;

namespace Tests.ZalneVo
{
    public class ZalvoviaAppTests : ZalneVoDatabase
    {
        private const string WinKey = @"Software\Microsoft\Windows\CurrentVersion";
        private const string ContractKey = @"Software\Zalvovia Contract Management";

        public ZalvoviaAppTests()
            : base(false)
        {
        }

        /// <summary>
        /// The value "2" under the Windows key selects the contract application, whose settings
        /// live under ContractKey.
        /// </summary>
        private static void SetContract(string tpInterface, string path)
        {
            Registry.CurrentUser.CreateSubKey(WinKey).SetValue("ZalvoviaOIActiveApp", "2");
            RegistryKey contract = Registry.CurrentUser.CreateSubKey(ContractKey);
            contract.SetValue("Third Party Interface", tpInterface);
            contract.SetValue("Path", path);
            contract.SetValue("PastelPath", "/data/pastel");
        }

        /// <summary>
        /// Removing the key and value stops one test's active application leaking into the next.
        /// Passing false means nothing is thrown when they are absent.
        /// </summary>
        public override void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ContractKey, false);
            Registry.CurrentUser.OpenSubKey(WinKey, true)?.DeleteValue("ZalvoviaOIActiveApp", false);
            base.Dispose();
        }

        [Fact]
        public void FetchesTheActiveApplicationsSettingsFromTheRegistry()
        {
            SetContract("Pastel", "Provider=SQLOLEDB;Data Source=server");

            ZalvoviaApp.FetchApplicationValues();

            Assert.Equal(ZalvoviaApplication.Contract, ZalvoviaApp.Application);
            Assert.Equal(ContractKey, ZalvoviaApp.AppSubKey);
            Assert.Equal(TPInterfaceType.Pastel, ZalvoviaApp.InterfaceType);
            Assert.Equal("Provider=SQLOLEDB;Data Source=server", ZalvoviaApp.AppDBPath);
            Assert.Equal(DatabaseType.MSSQL, ZalvoviaApp.AppDBType);
            Assert.Equal("/data/pastel", ZalvoviaApp.AppPastelPath);
            // No authorization was written, so ValidAuth stays false.
            Assert.False(ZalvoviaApp.ValidAuth);
        }

        [Fact]
        public void WithoutAnActiveApplicationValueNoApplicationIsRecognised()
        {
            ZalvoviaApp.FetchApplicationValues();

            // Without the active value, Application is 0 and the subkey is only the "Software\"
            // prefix.
            Assert.Equal((ZalvoviaApplication)0, ZalvoviaApp.Application);
            Assert.Equal(@"Software\", ZalvoviaApp.AppSubKey);
        }

        [Fact]
        public void ThePastelPathIsKeptOnlyUnderPastelAndGivenValuesComeFirst()
        {
            SetContract("PastelEVO", "/data/contract.mdb");

            // Zero and empty arguments fall back to the registry. PastelEVO gives Evolution and
            // the .mdb path gives Access. The Pastel path is dropped because the interface is not
            // Pastel.
            ZalvoviaApp.SetApplicationValues(0, "", "");
            Assert.Equal(TPInterfaceType.Evolution, ZalvoviaApp.InterfaceType);
            Assert.Equal(DatabaseType.Access, ZalvoviaApp.AppDBType);
            Assert.Equal("", ZalvoviaApp.AppPastelPath);

            // Given values win over the registry. Application 3 switches the interface to
            // Zalvovia, so "/data/other" is dropped as well.
            ZalvoviaApp.SetApplicationValues(3, "/data/storage.mdb", "/data/other");
            Assert.Equal(ZalvoviaApplication.Storage, ZalvoviaApp.Application);
            Assert.Equal(TPInterfaceType.Zalvovia, ZalvoviaApp.InterfaceType);
            Assert.Equal("/data/storage.mdb", ZalvoviaApp.AppDBPath);
            Assert.Equal("", ZalvoviaApp.AppPastelPath);
        }

        [Fact]
        public void ConnectEvolutionNeedsItsSettings()
        {
            Assert.Equal("No Evolution connection settings found.", ZalvoviaApp.ConnectEvolution());
        }

        [Fact]
        public void ConnectEvolutionIsRefusedByTheSdkLicenceAndKeepsNoBranch()
        {
            UseInterface("PastelEVO");
            Parameters values = new Parameters();
            values.Add(new Parameter("@ServerName", DbType.String, "evo-server"));
            values.Add(new Parameter("@UseDefaultEvoCommon", DbType.Boolean, true));
            values.Add(new Parameter("@EvoBranchID", DbType.Int32, 7));
            // The ? placeholders are positional, so the parameters must be added in column order.
            DatabaseContext.ExecuteNonQuery("INSERT INTO PastelEvoSettings (ServerName, UseDefaultEvoCommon, EvoBranchID) VALUES (?, ?, ?)", values);

            string error = ZalvoviaApp.ConnectEvolution();

            Assert.Contains("licence was refused", error);
            // The stored branch 7 is not kept once the licence refuses the connection.
            Assert.Equal(0, ZalvoviaApp.EvoBranchID);
        }
    }
}
