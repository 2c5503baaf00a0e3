using System;
using MailExport;
using MailExport.General;
using Xunit;

namespace Tests.MailExport
{
    public class OutlookClientTests
    {
        [Fact]
        public void WithoutOutlookTheClientRefusesToStart()
        {
            NullReferenceException e = Assert.Throws<NullReferenceException>(() => new OutlookClient());
            Assert.Equal("Cannot find the specified application", e.Message);
        }

        [Fact]
        public void AcceptsOneWellFormedAddressOnly()
        {
            EmailAddressValidator validator = new EmailAddressValidator();

            Assert.True(validator.ValidEmailAddress("ann@example.com"));
            Assert.True(validator.ValidEmailAddress("ann.smith+statements@mail.example.co.za"));

            Assert.False(validator.ValidEmailAddress(null));
            Assert.False(validator.ValidEmailAddress(""));
            Assert.False(validator.ValidEmailAddress("ann"));
            Assert.False(validator.ValidEmailAddress("@example.com"));
            Assert.False(validator.ValidEmailAddress("ann@"));
            Assert.False(validator.ValidEmailAddress("ann@example"));
            Assert.False(validator.ValidEmailAddress("ann..smith@example.com"));
            Assert.False(validator.ValidEmailAddress("ann@-example.com"));
            Assert.False(validator.ValidEmailAddress("ann smith@example.com"));
            Assert.False(validator.ValidEmailAddress("Ann <ann@example.com>"));
            Assert.False(validator.ValidEmailAddress("ann@example.com;bob@example.com"));
            Assert.False(validator.ValidEmailAddress("ann@example.com\n"));
        }
    }
}
