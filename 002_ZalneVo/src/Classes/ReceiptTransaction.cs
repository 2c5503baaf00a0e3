namespace ZalneVo.Classes
{
    using ZalneVo.Data_Layer;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Contains information about receipt on a booking.
    /// </summary>
    [Serializable()]
    public class ReceiptTransaction
    {
        #region Methods
        /// <summary>
        /// Gets a description of the payment type.
        /// </summary>
        /// <returns>A description of the payment type.</returns>
        public virtual string GetPaymentTypeDesc()
        {
            // Any value not listed gives an empty string.
            string desc = "";
            switch (TranPaymentType)
            {
                case PaymentType.None: desc = "Invalid"; break;
                case PaymentType.Cash: desc = "Cash"; break;
                case PaymentType.OnAccount: desc = "On Account"; break;
                case PaymentType.InHouse: desc = "In House"; break;
                case PaymentType.Cheque: desc = "Cheque"; break;
                case PaymentType.CreditCard: desc = "Credit Card"; break;
                case PaymentType.DirectTransfer: desc = "Direct Transfer"; break;
                case PaymentType.DebitOrder: desc = "Debit Order"; break;
                case PaymentType.Voucher: desc = "Voucher"; break;
                case PaymentType.Other: desc = "Other"; break;
                case PaymentType.DepositAllocation: desc = "Deposit Allocation"; break;
                case PaymentType.DepositTransfer: desc = "Deposit Transfer"; break;
                case PaymentType.CashDepositFee: desc = "Cash Deposit Fee"; break;
            }

            return desc;
        }

        /// <summary>
        /// Loads the receipt allocations from the data access layer and loads it into memory by
        /// calling AddAllocation on each allocation.
        /// </summary>
        public void LoadAllocations()
        {
            AllocationDataProvider provider = new AllocationDataProvider();
            List<Allocation> loadedAllocations = provider.GetAllAllocationsForReceipt(BookingNumber, TransactionID);
            // Resets the list and the available amount so allocations from an earlier load do not
            // remain.
            RecAllocations = new List<Allocation>();
            CalculateAvailable();
            foreach (Allocation allocation in loadedAllocations)
                AddAllocation(allocation);
        }

        /// <summary>
        /// Gets a detailed description of the receipt.
        /// </summary>
        /// <returns>A detailed description of the receipt.</returns>
        public string GetDetailedDescription()
        {
            return "Receipt: " + DocumentNumber + Environment.NewLine +
                "Payment Type: " + GetPaymentTypeDesc() + Environment.NewLine +
                "Payment Date: " + PaymentDate.ToString("dd MMMM yyyy") + Environment.NewLine +
                "Total: " + ReceiptTotal.ToString("0.00") + Environment.NewLine +
                "Available: " + TotalAvailable.ToString("0.00");
        }

        /// <summary>
        /// Adds the allocation to the RecAllocations list.
        /// </summary>
        /// <param name="allocation">The allocation to add.</param>
        public void AddAllocation(Allocation allocation)
        {
            if (RecAllocations == null)
                RecAllocations = new List<Allocation>();

            // A receipt keeps at most one rent allocation per booking and one allocation per
            // additional cost; adding a new one replaces the matching one.
            if (allocation.Type == AllocationType.RentAllocation)
                RecAllocations.RemoveAll(c => c.BookingNumber == allocation.BookingNumber && c.Type == AllocationType.RentAllocation);
            else
                RecAllocations.RemoveAll(c => c.AddCostId == allocation.AddCostId && c.Type == AllocationType.AddCostAllocation);

            RecAllocations.Add(allocation);
            CalculateAvailable();
        }

        /// <summary>
        /// Deletes the allocations found on the BookingNumber (or AddCostId) and Type property of the allocation parameter.
        /// </summary>
        /// <param name="deleted">The allocation to search for.</param>
        public void DeleteAllocation(Allocation deleted)
        {
            // Matching works the same way as in AddAllocation. Throws if RecAllocations is null.
            if (deleted.Type == AllocationType.RentAllocation)
                RecAllocations.RemoveAll(c => c.BookingNumber == deleted.BookingNumber && c.Type == AllocationType.RentAllocation);
            else
                RecAllocations.RemoveAll(c => c.AddCostId == deleted.AddCostId && c.Type == AllocationType.AddCostAllocation);

            CalculateAvailable();
        }

        /// <summary>
        /// Loops through the list of allocations and calculate the TotalAvailable property.
        /// </summary>
        public void CalculateAvailable()
        {
            // Available = total minus each allocation rounded to 2 places. For example, 100 −
            // 30.004 − 20 = 50.00.
            decimal total = ReceiptTotal;

            if (RecAllocations != null)
            {
                foreach (var allocation in RecAllocations)
                    total -= Math.Round(allocation.AllocatedAmount, 2);
            }

            TotalAvailable = Math.Round(total, 2);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The transaction ID of the receipt.
        /// </summary>
        public int TransactionID { get; set; }
        /// <summary>
        /// The booking number of the booking.
        /// </summary>
        public int BookingNumber { get; set; }
        /// <summary>
        /// The total amount available.
        /// </summary>
        public decimal TotalAvailable { get; set; }
        /// <summary>
        /// The total amount of the receipt.
        /// </summary>
        public decimal ReceiptTotal { get; set; }
        /// <summary>
        /// The payment type of the receipt.
        /// </summary>
        public PaymentType TranPaymentType { get; set; }
        /// <summary>
        /// The documenut number for the receipt.
        /// </summary>
        public string DocumentNumber { get; set; }
        /// <summary>
        /// The date of the receipt.
        /// </summary>
        public DateTime PaymentDate { get; set; }
        /// <summary>
        /// List of allocations in the receipt.
        /// </summary>
        public List<Allocation> RecAllocations { get; set; }
        #endregion
    }
}
