using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ZalneVo.Classes;
using ZalneVo.Data_Layer;
using Xunit;

namespace Tests.ZalneVo
{
    public class BookingTests : ZalneVoDatabase
    {
        private static Allocation Rent(int transactionId, decimal amount)
        {
            return new Allocation { BookingNumber = 1002, TransactionID = transactionId, AddCostId = -1, AddCostCode = "",
                Type = AllocationType.RentAllocation, AllocatedAmount = amount, AllocationDate = new DateTime(2026, 12, 1, 8, 30, 15, 125) };
        }

        private static Allocation AddCost(int transactionId, int addCostId, decimal amount)
        {
            Allocation allocation = Rent(transactionId, amount);
            allocation.AddCostId = addCostId;
            allocation.Type = AllocationType.AddCostAllocation;
            return allocation;
        }

        [Fact]
        public void LoadsItemCostsLiveReceiptsAndTheirAllocations()
        {
            Booking booking = Load(1002);

            Assert.Equal(new[] { 2, 4 }, booking.AddCosts.Select(c => c.ID));
            ReceiptTransaction receipt = Assert.Single(booking.Receipts);
            Assert.Equal("REC003", receipt.DocumentNumber);
            Assert.Equal(20M, booking.TotalAllocatedRent);
            Assert.Equal(180M, receipt.TotalAvailable);
            Assert.Equal(new DateTime(2026, 11, 21, 10, 15, 30, 250), Assert.Single(booking.RentAllocations).AllocationDate);
            // The allocations of the deleted payment are gone from the database too.
            Assert.Equal(1, Count("OpenItemAllocations"));

            // Reloaded with no receipt left to match, the rent total goes back to zero.
            booking.Receipts.Clear();
            booking.LoadRentAllocations();
            Assert.Equal(0M, booking.TotalAllocatedRent);
        }

        [Fact]
        public void DescribesABookingAndAReceipt()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Booking booking = Load(1001);

            Assert.Equal(string.Join(Environment.NewLine, "Reservation: 1001", "Item Code: UNIT-01", "Invoice Number: INV001",
                "Arrival Date: 01 November 2026", "Status: Invoiced"), booking.GetDetailedDescription());
            Assert.Equal(string.Join(Environment.NewLine, "Receipt: REC002", "Payment Type: Direct Transfer",
                "Payment Date: 15 November 2026", "Total: 300.00", "Available: 300.00"), booking.Receipts[1].GetDetailedDescription());

            booking.StatusIndicator = 'N';
            booking.StatusIndicator = 'X';
            Assert.Equal("Suspended", booking.GetStatusDesc());
        }

        [Fact]
        public void EditsAllocationsWithTheirTotals()
        {
            Booking booking = Load(1002);
            ReceiptTransaction receipt = booking.Receipts[0];
            AdditionalCost wash = booking.AddCosts[0];

            booking.AddAllocation(Rent(3, 55.555M));
            receipt.AddAllocation(Rent(3, 55.555M));
            wash.AddAllocation(AddCost(3, 2, 40M));
            receipt.AddAllocation(AddCost(3, 2, 40M));
            Assert.Equal(55.56M, booking.TotalAllocatedRent);
            Assert.Equal(40M, wash.TotalAllocated);
            Assert.Equal(104.44M, receipt.TotalAvailable);

            Assert.Equal(55.555M, booking.DeleteAllocation("REC003").AllocatedAmount);
            Assert.Null(booking.DeleteAllocation("REC999"));
            Assert.Equal(40M, wash.DeleteAllocation(3).AllocatedAmount);
            receipt.DeleteAllocation(AddCost(3, 2, 0M));
            Assert.Equal(0M, booking.TotalAllocatedRent);
            Assert.Equal(0M, wash.TotalAllocated);
            Assert.Equal(144.44M, receipt.TotalAvailable);
        }

        [Fact]
        public void SavesReplacesAndDeletesStoredAllocations()
        {
            AllocationDataProvider provider = new AllocationDataProvider();

            provider.SaveRentAllocations(1002, new[] { Rent(3, 70M) }.ToList());
            provider.SaveAddCostAllocations(2, new[] { AddCost(3, 2, 25M), AddCost(4, 2, 5M) }.ToList());
            provider.SaveAddCostAllocations(4, new[] { AddCost(3, 4, 15M) }.ToList());
            Assert.Equal(new[] { "3:-1:70", "3:2:25", "3:4:15", "4:2:5" }, provider.GetAllAllocationsForBooking(1002)
                .Select(a => a.TransactionID + ":" + a.AddCostId + ":" + a.AllocatedAmount).OrderBy(s => s));
            Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 15, 125), provider.GetRentAllocationsForBooking(1002).Single().AllocationDate);

            provider.DeleteAllocation(AddCost(3, 2, 0M));
            Assert.Equal(new[] { 4 }, provider.GetACAllocationsForBooking(1002, 2).Select(a => a.TransactionID));
            Assert.Equal(new[] { -1, 4 }, provider.GetAllAllocationsForReceipt(1002, 3).Select(a => a.AddCostId).OrderBy(id => id));

            provider.DeleteAllAllocations(new Booking { BookingNumber = 1002, AddCosts = new AddCostDataProvider().GetAddCostsForBooking(1002) });
            Assert.Equal(0, Count("OpenItemAllocations"));
        }
    }
}
