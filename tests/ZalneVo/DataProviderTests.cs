using System;
using System.Collections.Generic;
using System.Linq;
using ZalneVo.Classes;
using ZalneVo.Data_Layer;
using Xunit;

namespace Tests.ZalneVo
{
    public class DataProviderTests : ZalneVoDatabase
    {
        [Fact]
        public void LoadsCustomersFromCustomerMasterUnderTheZalvoviaInterface()
        {
            CustomerDataProvider customers = new CustomerDataProvider();

            Assert.Equal(3, customers.LoadAllCustomers().Count);
            Assert.Equal("Ann Smith", customers.LoadCustomerByCode("C001").Description);
            Assert.Null(customers.LoadCustomerByCode("C002"));
            Assert.Null(customers.LoadCustomerByCode("C999"));
        }

        [Theory]
        [InlineData("Pastel")]
        [InlineData("PastelEVO")]
        public void TheSdkLicenceRefusalLoadsNoCustomer(string tpInterface)
        {
            UseInterface(tpInterface);
            CustomerDataProvider customers = new CustomerDataProvider();

            Assert.Empty(customers.LoadAllCustomers());
            Assert.Null(customers.LoadCustomerByCode("C001"));
        }

        [Fact]
        public void ReadsACustomersInvoicedBookingsAndABookingByNumber()
        {
            BookingDataProvider provider = new BookingDataProvider();

            Assert.Equal(new[] { 1000, 1001, 1002 }, provider.GetAllBookingsForCustomer("C001", false).Select(b => b.BookingNumber));

            provider.StartDate = new DateTime(2026, 11, 1);
            provider.EndDate = new DateTime(2026, 11, 30);
            Assert.Equal(new[] { 1001 }, provider.GetAllBookingsForCustomer("C001", true).Select(b => b.BookingNumber));

            Booking booking = provider.GetBookingByNumber(1001);
            Assert.Equal("UNIT-01|500|C001|2026-11-01|2026-11-30|True|INV001|1|ResEnd",
                string.Join("|", booking.ItemCode, booking.RentAmount, booking.CustCode, booking.ArrivalDate.ToString("yyyy-MM-dd"),
                    booking.DepartureDate.ToString("yyyy-MM-dd"), booking.Invoiced, booking.InvoiceNum, booking.DurationCharged, booking.Status));
            Assert.Null(provider.GetBookingByNumber(9999));
        }

        [Fact]
        public void MakesAndSavesTheDefaultPrecedenceWhenThereIsNone()
        {
            List<AllocationPrecedence> defaults = new PrecedenceDataProvider().GetPrecedenceSettings();

            Assert.Equal(new[] { "-1:1:Rent", "10:2:Cleaning" }, defaults.Select(p => p.ReportGroupId + ":" + p.Precedence + ":" + p.Description));
            Assert.Equal(2, Count("OpenItemPrecedence"));
        }

        [Fact]
        public void SavedPrecedenceIsReadBackInOrder()
        {
            PrecedenceDataProvider provider = new PrecedenceDataProvider();
            provider.SavePrecedenceSettings(new List<AllocationPrecedence>
            {
                new AllocationPrecedence { ReportGroupId = -1, Precedence = 2 },
                new AllocationPrecedence { ReportGroupId = 10, Precedence = 1 }
            });

            Assert.Equal(new[] { "10:Cleaning", "-1:Rent" }, provider.GetPrecedenceSettings().Select(p => p.ReportGroupId + ":" + p.Description));
        }

        [Fact]
        public void GetsAnAdditionalCostByIdOfItemsOnly()
        {
            AdditionalCost cost = new AddCostDataProvider().GetAddCostById(1);

            Assert.Equal("1001|CLEAN|Cleaning|10|100|115|Item", string.Join("|", cost.BookingNumber, cost.RateCode, cost.Description,
                cost.ReportGroup, cost.ExclAmount, cost.InclAmount, cost.Type));
            Assert.Null(new AddCostDataProvider().GetAddCostById(3));
        }
    }
}
