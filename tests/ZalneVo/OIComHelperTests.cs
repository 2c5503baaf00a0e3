using System.Linq;
using ObviTro.Classes;
using ZalneVo.Classes;
using ZalneVo.Data_Layer;
using Xunit;

namespace Tests.ZalneVo
{
    public class OIComHelperTests : ZalneVoDatabase
    {
        /// <summary>
        /// Lists one receipt's allocations as "code=amount", rent first where AutoOrder puts it and
        /// group members by SameGroupOrder. An empty AddCostCode is rent. A receipt with no
        /// allocations gives "".
        /// </summary>
        private static string Amounts(Booking booking, int receipt)
        {
            return string.Join(" ", booking.RentAllocations.Concat(booking.AddCosts.SelectMany(c => c.AddCostAllocations))
                .Where(a => a.TransactionID == receipt)
                .OrderBy(a => a.AutoOrder).ThenBy(a => a.SameGroupOrder)
                .Select(a => (a.AddCostCode == "" ? "rent" : a.AddCostCode) + "=" + a.AllocatedAmount.ToString("0.00")));
        }

        [Fact]
        public void InitializeRefusesWithoutTheMonthlyAuthorization()
        {
            OIComHelper helper = new OIComHelper();

            // The empty third argument is refused, and the reason is kept for GetLastError.
            Assert.False(helper.InitializeOI(1, DbPath, ""));
            Assert.StartsWith("Your Zalvovia application has not been authorized", helper.GetLastError());
        }

        [Fact]
        public void TestConnectionFindsTheDatabaseOrReportsWhy()
        {
            Assert.True(DatabaseContext.TestConnection());

            // Pointing the context at a file that does not exist makes TestConnection fail and
            // leave a reason in LastError.
            Open(System.IO.Path.Combine(Folder, "missing.db"));
            Assert.False(DatabaseContext.TestConnection());
            Assert.False(string.IsNullOrEmpty(DatabaseContext.LastError));
        }

        [Fact]
        public void AutoAllocatesTheExampleBooking()
        {
            Assert.True(new OIComHelper().AutoAllocateBooking(1001));

            Booking booking = Load(1001);
            Assert.Equal("rent=400.00", Amounts(booking, 1));
            Assert.Equal("rent=100.00 CLEAN=115.00", Amounts(booking, 2));
            // Receipt 2 allocates 100 + 115 = 215 and keeps 85 available.
            Assert.Equal(85.00M, booking.Receipts.Single(r => r.TransactionID == 2).TotalAvailable);
            // Three rows: one for receipt 1 and two for receipt 2, matching the strings above.
            Assert.Equal(3, Count("OpenItemAllocations WHERE BookingNumber = 1001"));
        }

        [Fact]
        public void AutoAllocatesOneReceiptOnlyWhenItsIdIsGiven()
        {
            // With only receipt 2 allowed, receipt 1 stays unallocated and receipt 2 takes rent of
            // 300.
            Assert.True(new OIComHelper().AutoAllocateBooking(1001, 2));

            Booking booking = Load(1001);
            Assert.Equal("", Amounts(booking, 1));
            Assert.Equal("rent=300.00", Amounts(booking, 2));
        }

        [Fact]
        public void TopsUpAnExistingAllocationAndPaysAGroupInRateCodeOrder()
        {
            Assert.True(new OIComHelper().AutoAllocateBooking(1002));

            Booking booking = Load(1002);
            Assert.Equal("rent=100.00 BLINEN=30.00 ZWASH=50.00", Amounts(booking, 3));
            // BLINEN is paid before ZWASH, so their group orders are 1 and 2.
            Assert.Equal(new[] { 1, 2 }, booking.AddCosts.SelectMany(c => c.AddCostAllocations).OrderBy(a => a.AddCostCode).Select(a => a.SameGroupOrder));
            Assert.Equal(20.00M, booking.Receipts.Single().TotalAvailable);
        }

        [Fact]
        public void AnUnknownBookingIsNotFound()
        {
            OIComHelper helper = new OIComHelper();

            Assert.False(helper.AutoAllocateBooking(9999));
            Assert.Equal("Booking with number 9999 not found", helper.GetLastError());
        }
    }
}
