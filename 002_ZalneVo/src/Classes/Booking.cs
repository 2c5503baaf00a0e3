namespace ZalneVo.Classes
{
    #region Using
    using ZalneVo.Data_Layer;
    using System;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Contains information about a booking on the system.
    /// </summary>
    public class Booking : ICloneable
    {
        #region Fields
        /// <summary>
        /// Holds the raw status character; only the StatusIndicator setter writes it, and that
        /// setter always recomputes Status right after.
        /// </summary>
        private char _statusIndicator;
        #endregion

        #region Methods
        /// <summary>
        /// Maps the stored status character onto BookingStatus. A character not listed leaves
        /// Status at whatever it held before, so an unknown code does not reset it to None.
        /// </summary>
        private void SetStatusEnum()
        {
            switch (_statusIndicator)
            {
                case 'C':
                    Status = BookingStatus.Cancelled;
                    break;
                case 'D':
                    Status = BookingStatus.Confirmed;
                    break;
                case 'N':
                    Status = BookingStatus.NonRev;
                    break;
                case 'O':
                    Status = BookingStatus.OnNotice;
                    break;
                case 'L':
                    Status = BookingStatus.ResStart;
                    break;
                case 'P':
                    Status = BookingStatus.Provisional;
                    break;
                case 'A':
                    Status = BookingStatus.ResEnd;
                    break;
                case 'S':
                    Status = BookingStatus.Suspended;
                    break;
                case 'B':
                    Status = BookingStatus.Paid;
                    break;
                case 'Q':
                    Status = BookingStatus.PartPaid;
                    break;
                case 'F':
                    Status = BookingStatus.SupplierPaid;
                    break;
            }
        }

        /// <summary>
        /// Return detailed booking information as a string.
        /// </summary>
        /// <returns>Returns detailed booking information as a string.</returns>
        public string GetDetailedDescription()
        {
            // The arrival date uses the long month name ("dd MMMM yyyy"), so its text follows the
            // current culture.
            return "Reservation: " + BookingNumber + Environment.NewLine +
                "Item Code: " + ItemCode + Environment.NewLine +
                "Invoice Number: " + InvoiceNum + Environment.NewLine +
                "Arrival Date: " + ArrivalDate.ToString("dd MMMM yyyy") + Environment.NewLine +
                "Status: " + GetStatusDesc();
        }

        /// <summary>
        /// Loads into memory all the additional cost allocations on the booking using the LoadAddCosts method, 
        /// all the receipt information using the LoadReceipts method and all the allocations using the
        /// LoadAllocations method.
        /// </summary>
        public void LoadBookingInfo()
        {
            // Order matters: LoadAllocations matches rent allocations against Receipts, so
            // receipts must be loaded first.
            LoadAddCosts();
            LoadReceipts();
            LoadAllocations();
        }

        /// <summary>
        /// Gets all the additional costs on the booking from the data access layer and loads them 
        /// into memory.
        /// </summary>
        public void LoadAddCosts()
        {
            // A booking number of zero skips the load and leaves AddCosts unchanged, possibly
            // null.
            if (BookingNumber != 0)
            {
                var addCosts = new AddCostDataProvider();
                AddCosts = addCosts.GetAddCostsForBooking(BookingNumber);
            }
        }

        /// <summary>
        /// Gets all the receipts on the booking from the data access layer and loads them 
        /// into memory.
        /// </summary>
        public void LoadReceipts()
        {
            // With a booking number of zero, Receipts is left unchanged and may stay null, which
            // later allocation loading relies on.
            if (BookingNumber != 0)
            {
                var receipts = new ReceiptTranDataProvider();
                Receipts = receipts.GetAllReceiptsForBooking(BookingNumber);
            }
        }

        /// <summary>
        /// Gets all the rent allocations on the booking from the data access layer and then loads them 
        /// into memory by calling the AddAllocation method for each allocation.
        /// </summary>
        public void LoadRentAllocations()
        {
            // Receipts must already be loaded; if it is null, the Find call below throws.
            if (BookingNumber != 0)
            {
                var allocation = new AllocationDataProvider();
                List<Allocation> allocations = allocation.GetRentAllocationsForBooking(BookingNumber);
                // Starts from an empty list and total so allocations from an earlier load do not
                // remain.
                RentAllocations = new List<Allocation>();
                CalculateAllocatedTotal();
                foreach (Allocation alloc in allocations)
                {
                    // A rent allocation is kept only if its transaction matches a loaded receipt;
                    // any other allocation is deleted from the data layer, not only skipped.
                    ReceiptTransaction receipt = Receipts.Find(c => c.TransactionID == alloc.TransactionID);
                    if (receipt != null)
                        AddAllocation(alloc);
                    else
                        allocation.DeleteAllocation(alloc);
                }
            }
        }

        /// <summary>
        /// Loops through all the additional cost information, calling LoadAllocations on each one.
        /// </summary>
        public void LoadAddCostAllocations()
        {
            // Each additional cost is given the booking's receipts, so receipts should be loaded
            // before this runs.
            if (BookingNumber != 0 && AddCosts != null)
            {
                foreach (AdditionalCost c in AddCosts)
                    c.LoadAllocations(Receipts);
            }
        }

        /// <summary>
        /// Loops through all the receipt information, calling LoadAllocations on each one.
        /// </summary>
        public void LoadReceiptAllocations()
        {
            if (BookingNumber != 0 && Receipts != null)
            {
                foreach (ReceiptTransaction t in Receipts)
                    t.LoadAllocations();
            }
        }

        /// <summary>
        /// Calls LoadRentAllocations, LoadAddCostAllocations and LoadReceiptAllocations.
        /// </summary>
        public void LoadAllocations()
        {
            // Rent allocations run first because they use Receipts and may delete orphaned rows
            // before the per-receipt allocations are read.
            LoadRentAllocations();
            LoadAddCostAllocations();
            LoadReceiptAllocations();
        }

        /// <summary>
        /// Adds the allocation to the RentAllocations list.
        /// </summary>
        /// <param name="allocation">The allocation to add.</param>
        public void AddAllocation(Allocation allocation)
        {
            if (RentAllocations == null)
                RentAllocations = new List<Allocation>();

            // At most one rent allocation is kept per transaction; a new allocation for the same
            // TransactionID replaces the old one.
            RentAllocations.RemoveAll(c => c.TransactionID == allocation.TransactionID);
            RentAllocations.Add(allocation);
            // Recalculated on every add, so TotalAllocatedRent always matches the list.
            CalculateAllocatedTotal();
        }

        /// <summary>
        /// Deletes the first allocation found on TransactionID of the receipt found on the receipt's document number.
        /// </summary>
        /// <param name="documentNum">The receipt's document number.</param>
        /// <returns>Returns a copy of the deleted allocation.</returns>
        public Allocation DeleteAllocation(string documentNum)
        {
            // Returns null when Receipts or RentAllocations is null or no receipt has that
            // document number; the total is recalculated in every case.
            Allocation deleted = null;
            if (Receipts != null)
            {
                ReceiptTransaction receipt = Receipts.Find(c => c.DocumentNumber == documentNum);
                if (receipt != null && RentAllocations != null)
                {
                    // Captures the first match before removal so the caller gets back the removed
                    // allocation.
                    deleted = RentAllocations.Find(c => c.TransactionID == receipt.TransactionID);

                    // Removes every allocation with that transaction ID, not only the one
                    // returned.
                    RentAllocations.RemoveAll(c => c.TransactionID == receipt.TransactionID);
                }
            }

            CalculateAllocatedTotal();
            return deleted;
        }

        /// <summary>
        /// Returns a string describing the booking's status.
        /// </summary>
        /// <returns>A string describing the booking's status.</returns>
        public string GetStatusDesc()
        {
            // Any status not listed gives an empty string. NonRev and Suspended both read
            // "Suspended".
            string desc = "";
            switch (Status)
            {
                case BookingStatus.Cancelled: desc = "Cancelled"; break;
                case BookingStatus.Confirmed: desc = "Confirmed"; break;
                case BookingStatus.None: desc = "Invalid"; break;
                case BookingStatus.NonRev: desc = "Suspended"; break;
                case BookingStatus.OnNotice: desc = "On Notice"; break;
                case BookingStatus.Paid: desc = "Paid"; break;
                case BookingStatus.PartPaid: desc = "Partially Paid"; break;
                case BookingStatus.Provisional: desc = "Reserved"; break;
                case BookingStatus.ResEnd: desc = "Invoiced"; break;
                case BookingStatus.ResStart: desc = "Current"; break;
                case BookingStatus.SupplierPaid: desc = "Supplier Paid"; break;
                case BookingStatus.Suspended: desc = "Suspended"; break;
            }

            return desc;
        }

        /// <summary>
        /// Loops through the list of rent allocations and calculate the TotalAllocatedRent property.
        /// </summary>
        public void CalculateAllocatedTotal()
        {
            // Each amount is rounded to 2 places before it is summed. For example, 10.005 and
            // 10.005 add up to 20.00 with banker's rounding (10.00 + 10.00), not 20.01.
            decimal total = 0;

            if (RentAllocations != null)
            {
                foreach (var rentAlloc in RentAllocations)
                    total += Math.Round(rentAlloc.AllocatedAmount, 2);
            }

            TotalAllocatedRent = Math.Round(total, 2);
        }

        /// <summary>
        /// We use a shallow copy when cloning Booking objects as
        /// there is no need for a deep copy.
        /// </summary>
        public object Clone()
        {
            // The copy shares AddCosts, Receipts and RentAllocations with the original, so
            // changing those lists through either object affects both.
            return this.MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Booking number.
        /// </summary>
        public int BookingNumber { get; set; }
        /// <summary>
        /// Item code.
        /// </summary>
        public string ItemCode { get; set; }
        /// <summary>
        /// Total rent on the booking.
        /// </summary>
        public decimal RentAmount { get; set; }
        /// <summary>
        /// Total allocated rent on the booking.
        /// </summary>
        public decimal TotalAllocatedRent { get; set; }
        /// <summary>
        /// Indicats the booking's status.
        /// </summary>
        public char StatusIndicator { set { _statusIndicator = value; SetStatusEnum(); } }
        /// <summary>
        /// Booking status.
        /// </summary>
        public BookingStatus Status { get; set; }
        /// <summary>
        /// Customer code.
        /// </summary>
        public string CustCode { get; set; }
        /// <summary>
        /// Arrival date.
        /// </summary>
        public DateTime ArrivalDate { get; set; }
        /// <summary>
        /// Departure date.
        /// </summary>
        public DateTime DepartureDate { get; set; }
        /// <summary>
        /// Indicats whether invoiced or not invoiced.
        /// </summary>
        public bool Invoiced { get; set; }
        /// <summary>
        /// Invoice number.
        /// </summary>
        public string InvoiceNum { get; set; }
        /// <summary>
        /// Duration charged on booking.
        /// </summary>
        public decimal DurationCharged { get; set; }
        /// <summary>
        /// List of additional costs on the booking.
        /// </summary>
        public List<AdditionalCost> AddCosts { get; set; }
        /// <summary>
        /// List of receipts on the booking.
        /// </summary>
        public List<ReceiptTransaction> Receipts { get; set; }
        /// <summary>
        /// List of rent allocations on the booking.
        /// </summary>
        public List<Allocation> RentAllocations { get; set; }
        #endregion
    }
}
