namespace ZalneVo.Classes
{
    #region "Using Directive"
    using System;
    #endregion

    /// <summary>
    /// Links one receipt to either rent or one additional cost with the amount spread there. Rent
    /// allocations use AddCostId -1 and an empty AddCostCode.
    /// </summary>
    [Serializable]
    public class Allocation
    {
        /// <summary>
        /// Id of allocation
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Booking Number allocation is associated to.
        /// </summary>
        public int BookingNumber { get; set; }
       
        /// <summary>
        /// Receipt Transaction Id allocation is associated to.
        /// </summary>
        public int TransactionID { get; set; }
       
        /// <summary>
        /// Add Cost Id allocation is associated to. If it's a Rent Allocation
        /// then the value should be -1.
        /// </summary>
        public int AddCostId { get; set; }
      
        /// <summary>
        /// An string representing the Add Cost Code of the allocation,
        /// If it's a Rent Allocation then the value should be an empty string
        /// </summary>
        public string AddCostCode { get; set; }
      
        /// <summary>
        /// Allocation Type (Rent or Add Cost)
        /// </summary>
        public AllocationType Type { get; set; }
       
        /// <summary>
        /// Total amount of allocation.
        /// </summary>
        public decimal AllocatedAmount { get; set; }
       
        /// <summary>
        /// Allocation date of allocation.
        /// </summary>
        public DateTime AllocationDate { get; set; }
       
        /// <summary>
        /// Indicates whether this allocation was done by an auto-allocation or not.
        /// </summary>
        public bool AutoAllocation { get; set; }
       
        /// <summary>
        /// Order in which the allocation was auto allocated to the specific booking / receipt.
        /// </summary>
        public int AutoOrder { get; set; }
       
        /// <summary>
        /// Report Group Id of the allocation
        /// </summary>
        public int ReportGroupId { get; set; }
       
        /// <summary>
        /// For all Add's in the same Report Group, what was the allocation order
        /// in which they were paid off. Denoted by an incremental ordinal.
        /// </summary>
        public int SameGroupOrder { get; set; }
    }
}
