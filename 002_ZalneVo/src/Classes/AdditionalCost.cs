namespace ZalneVo.Classes
{
    #region "Using directives"
    using ZalneVo.Data_Layer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion

    /// <summary>
    /// An additional charge on a booking and the receipt allocations made against it.
    /// TotalAllocated is kept in step with AddCostAllocations by every add or delete.
    /// </summary>
    public class AdditionalCost
    {
        #region "Class Members"
        int _typeIdentifier;       
        #endregion

        #region "Class Methods"       

        /// <summary>
        /// Calculates Total of Allocated amounts for TotalAllocated
        /// property.
        /// </summary>
        private void CalculateAllocatedTotal()
        {
            // Each amount is rounded to 2 places before summing and the sum rounded again, so
            // 0.005 + 0.005 gives 0.02 rather than 0.01.
            Decimal total = 0.00M;

            if (AddCostAllocations != null)
            {
                foreach (Allocation a in AddCostAllocations)
                {
                    total += Math.Round(a.AllocatedAmount, 2);
                }
            }

            TotalAllocated = Math.Round(total, 2);
        }
        #endregion

        #region "Class Members"
        /// <summary>
        /// Loads allocations from database into AddCostAllocations property.
        /// </summary>
        /// <param name="receipts">list of ReceiptTransaction objects.</param>
        public void LoadAllocations(List<ReceiptTransaction> receipts)
        {
            AllocationDataProvider aDp = new AllocationDataProvider();

            // Stored allocations whose receipt is not in the supplied list are deleted from the
            // database, so the receipts passed in must be the booking's complete current set.
            List<Allocation> tempAllocations = aDp.GetACAllocationsForBooking(BookingNumber, ID);

            AddCostAllocations = new List<Allocation>();
            CalculateAllocatedTotal();

            foreach (Allocation a in tempAllocations)
            {
                if (receipts.Find(c => c.TransactionID == a.TransactionID) != null)
                {
                    AddAllocation(a);
                }
                else
                {
                    aDp.DeleteAllocation(a);
                }    
            }
        }

        /// <summary>
        /// Adds an allocation to AddCostAllocations property.
        /// </summary>
        /// <param name="allocation">Allocation object to add/or update to AddCostAllocations</param>
        public void AddAllocation(Allocation allocation)
        {
            if (AddCostAllocations == null)
            {
                AddCostAllocations = new List<Allocation>();
            }

            // At most one allocation per receipt is kept: a new one for the same transaction
            // replaces the old.
            AddCostAllocations.RemoveAll(c => c.TransactionID == allocation.TransactionID);

            AddCostAllocations.Add(allocation);

            CalculateAllocatedTotal();
        }

        /// <summary>
        /// Deletes an allocation from AddCostAllocations property by specified
        /// receipt transaction id.
        /// </summary>
        /// <param name="receiptTranID">An int representing the receipt transaction id.</param>
        /// <returns>Allocation that is deleted, or null</returns>
        public Allocation DeleteAllocation(int receiptTranID)
        {
            Allocation removedAllocation = null;

            if (AddCostAllocations != null)
            {
                removedAllocation = AddCostAllocations.Find(c => c.TransactionID == receiptTranID);

                AddCostAllocations.RemoveAll(c => c.TransactionID == receiptTranID);
            }

            // The total is recalculated even when nothing was removed or the list is null.
            CalculateAllocatedTotal();

            return removedAllocation;
        }


        #endregion

        #region "Class Properties"
        /// <summary>
        /// A int representing the Booking Number that the additional
        /// cost is related to.
        /// </summary> 
        public int BookingNumber { get; set; }

        /// <summary>
        /// Identifier that indicates whether this is an actual Add Cost Item
        /// or just a remark. Type property is set in this property.
        /// </summary>
        public int TypeIdentifier
        {
            set
            {
                _typeIdentifier = value;

                // Any identifier other than Item (0) makes the entry a remark.
                if (_typeIdentifier == (int)AddCostType.Item)
                {
                    Type = AddCostType.Item;
                }
                else
                {
                    Type = AddCostType.Remark;
                }
            }
        }

        /// <summary>
        /// Type of additonal cost.
        /// </summary>
        public AddCostType Type { get; set; }

        /// <summary>
        /// A int representing the ID of the addition cost.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// A string representing the Rate Code that the additional cost is based on
        /// </summary>
        public string RateCode { get; set; }

        /// <summary>
        /// A int representing a report group ID
        /// </summary>
        public int ReportGroup { get; set; }

        /// <summary>
        /// A string representing the description of the additional cost.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// A decimal representing the quantity of the additional cost.
        /// </summary>
        public decimal Qty { get; set; }

        /// <summary>
        /// A decimal representing the amount of the additional cost.
        /// </summary>
        public decimal ExclAmount { get; set; }

        /// <summary>
        /// A decimal representing the total includind VAT of the amount of the additional cost.
        /// </summary>
        public decimal InclAmount { get; set; }

        /// <summary>
        /// Remarks for the additonal cost.
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// A decimal representing the total that has been allocated towards this additional
        /// cost.
        /// </summary>
        public decimal TotalAllocated { get; set; }

        /// <summary>
        /// A List containing the different allocations made
        /// to an additional cost.
        /// </summary>
        public List<Allocation> AddCostAllocations { get; set; }
        #endregion
    }
}
