using System;
using System.IO;
using Microsoft.Win32;
using PelvaLor.Classes;
using Xunit;

namespace Tests.PelvaLor
{
    /// <summary>
    /// Activation of the Self Storage application (app id 6). The application-data folder and the
    /// "Reference Number" value are the host application's, so the tests create them.
    /// </summary>
    public class AuthProviderTests : IDisposable
    {
        private const int App = 6;
        private const string ProductId = "m0NTqpIhEnp7hly";
        private const string AppName = "Zalvovia Self Storage";
        private static readonly string AuthPass = Convert.ToBase64String(new byte[32] {
            1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16,
            17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32 });

        private readonly string _appFolder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName);

        public AuthProviderTests()
        {
            Dispose();
            Directory.CreateDirectory(_appFolder);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + AppName, false);
            if (Directory.Exists(_appFolder))
            {
                Directory.Delete(_appFolder, true);
            }
        }

        private string ZipPath => Path.Combine(_appFolder, "ndtsec.zip");
        private string Log => File.ReadAllText(Path.Combine(_appFolder, "ZalvoviaValidationLog.log"));
        private object RNCode => Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + AppName, "RNCode", null);

        private static void SetReferenceNumber(string value)
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\" + AppName, "Reference Number", value);
        }

        private static AuthProvider Provider(string productId = ProductId)
        {
            AuthProvider auth = new AuthProvider();
            auth.Initialize(App, productId, AuthPass);
            return auth;
        }

        [Fact]
        public void UpgradeWritesTheActivationAndProfessionalAcceptsIt()
        {
            SetReferenceNumber("1234-5678-9012");

            Assert.True(Provider().UpgradeApplication());

            Assert.True(File.Exists(ZipPath));
            Assert.NotNull(RNCode);
            Assert.Contains("Application Upgrade: Successful", Log);
            Assert.True(Provider().Professional());
            Assert.Contains("Authorization Validation Passed", Log);
        }

        [Fact]
        public void WrongProductIdRefusesAndWritesNothing()
        {
            SetReferenceNumber("1234-5678-9012");

            Assert.False(Provider("HuWIMm2bX3GMJZt").UpgradeApplication());

            Assert.False(File.Exists(ZipPath));
            Assert.Null(RNCode);
            Assert.Empty(Directory.GetFiles(_appFolder));
        }

        [Fact]
        public void ProfessionalWithoutActivationRefusesAndDowngrades()
        {
            Assert.False(Provider().Professional());

            Assert.Contains("Authorization File: Not Found", Log);
            Assert.Contains("Initiating Downgrade", Log);
        }

        [Fact]
        public void RemoveRegistrationInfoEndsTheActivation()
        {
            SetReferenceNumber("1234-5678-9012");
            Assert.True(Provider().UpgradeApplication());

            Provider().RemoveRegistrationInfo("moved to another machine");

            Assert.False(File.Exists(ZipPath));
            Assert.Null(RNCode);
            Assert.Contains("Reason: moved to another machine", Log);
            Assert.False(Provider().Professional());
        }

        [Fact]
        public void UpgradeWithoutReferenceNumberFails()
        {
            Assert.False(Provider().UpgradeApplication());

            Assert.False(File.Exists(ZipPath));
            Assert.Contains("Information ID #002 could not be obtained", Log);
        }

        [Fact]
        public void ChangedReferenceNumberRefuses()
        {
            SetReferenceNumber("1234-5678-9012");
            Assert.True(Provider().UpgradeApplication());
            SetReferenceNumber("1234-5678-9013");

            Assert.False(Provider().Professional());
            Assert.Contains("Valid RN Hash: False", Log);
        }
    }
}
