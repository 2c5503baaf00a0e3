/*
 * Spreads the unallocated money on a booking's receipts over its rent and additional costs,
 * following the precedence settings loaded once when the object is built. AutoAllocateBooking
 * stores the booking in a field, picks the receipts to work on and sends each one through
 * AllocateReceipt. AllocateReceipt walks the precedence list and routes each level either to rent
 * or to the add costs of one report group. The create and update helpers read the current
 * precedence setting and the add cost counter from fields that those callers set, so they only
 * make sense inside that loop. Every run ends by writing all the booking's rent and add cost
 * allocations back through AllocationDataProvider.
 */
namespace ZalneVo.Classes
{
    #region "Using directives"
    using ZalneVo.Data_Layer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion

    #region "AutoAllocator Class"
    public class AutoAllocator
    {
        #region "Class Members"
        /// <summary>
        /// Precedence levels as returned by PrecedenceDataProvider, already sorted by Precedence.
        /// They are fetched only in the constructor, so this instance never sees later changes in
        /// the database.
        /// </summary>
        List<AllocationPrecedence> _precSettings;
        /// <summary>
        /// The level that AllocateReceipt is working on. Its Precedence and ReportGroupId are
        /// copied onto every allocation that is created or updated.
        /// </summary>
        AllocationPrecedence _currentPrecSetting;
        /// <summary>
        /// The booking set by AutoAllocateBooking, shared by every helper for the rest of the run.
        /// </summary>
        Booking _booking;
        /// <summary>
        /// Position of the current add cost within its report group, starting at 1. It is stored on
        /// the allocation as SameGroupOrder.
        /// </summary>
        int _addCostCounter;
        #endregion

        #region "Constructors"
        public AutoAllocator()
        {
            // Building the provider also reads the report groups, and it may create and save
            // default settings when none are stored.
            LoadPrecedenceSettings();
        }
        #endregion

        #region "Class Methods"
        /// <summary>
        /// Loads allocation precedence settings from database.
        /// </summary>
        private void LoadPrecedenceSettings()
        {
            PrecedenceDataProvider prDP = new PrecedenceDataProvider();

            _precSettings = prDP.GetPrecedenceSettings();
        }

        /// <summary>
        /// Allocates a receipt based on allocation precedence.
        /// </summary>
        /// <param name="receipt">Receipt Transaction to allocate.</param>
        private void AllocateReceipt(ReceiptTransaction receipt)
        {
            // Levels are taken in ascending Precedence. A ReportGroupId of -1 marks the rent
            // level, and any other value marks a report group of add costs.
            foreach (AllocationPrecedence p in _precSettings)
            {
                _currentPrecSetting = p;

                if (p.ReportGroupId == -1)
                {
                    AllocateToRent(receipt);
                }
                else
                {
                    AllocateToAddCosts(receipt);
                }

                // Stops as soon as the receipt has nothing left, so later levels get nothing from
                // it. A receipt that is not used up by all the levels keeps its remainder.
                if (receipt.TotalAvailable == 0.00M)
                    break;
            }
        }

        /// <summary>
        /// Allocates a receipt towards Rent.
        /// </summary>
        /// <param name="receipt">Receipt Transaction to allocate.</param>
        private void AllocateToRent(ReceiptTransaction receipt)
        {
            // Rent that is already fully covered is skipped, leaving the receipt for the next
            // level.
            if (_booking.TotalAllocatedRent < _booking.RentAmount)
            {
                Allocation existingRentAllocation = null;

                if (_booking.RentAllocations != null)
                {
                    // Matching is by receipt TransactionID. If this receipt already has a rent
                    // allocation, that allocation is topped up rather than a second one being
                    // created.
                    existingRentAllocation = _booking.RentAllocations.Find(c => c.TransactionID == receipt.TransactionID);
                }
                System.Threading.Thread.Sleep(10);

                if (existingRentAllocation == null)
                {
                    CreateNewRentAllocation(receipt);
                }
                else
                {
                    UpdateExistingRentAllocation(existingRentAllocation, receipt);
                }
            }
        }

        /// <summary>
        /// Creates a new Rent Allocation.
        /// </summary>
        /// <param name="receipt">Receipt Transaction to allocate.</param>
        private void CreateNewRentAllocation(ReceiptTransaction receipt)
        {
            // Example: rent of 1000 with 600 allocated leaves 400. A receipt with 500 available
            // then allocates min(400, 500) = 400, and one with 250 available allocates all 250.
            decimal amountRemaining = _booking.RentAmount - _booking.TotalAllocatedRent;
            decimal allocationAmount = 0.00M;

            // ID -1 marks an allocation not yet saved. AddCostId -1, an empty AddCostCode and
            // SameGroupOrder -1 mark it as rent rather than an add cost.
            Allocation rentAllocation = new Allocation()
            {
                ID = -1,
                BookingNumber = _booking.BookingNumber,
                AllocationDate = DateTime.Now,
                TransactionID = receipt.TransactionID,
                Type = AllocationType.RentAllocation,
                AddCostCode = "",
                AddCostId = -1,
                AutoAllocation = true,
                AutoOrder = _currentPrecSetting.Precedence,
                ReportGroupId = _currentPrecSetting.ReportGroupId,
                SameGroupOrder = -1
            };

            allocationAmount = receipt.TotalAvailable;

            if (allocationAmount > amountRemaining || allocationAmount > receipt.TotalAvailable)
            {
                allocationAmount = Math.Min(amountRemaining, receipt.TotalAvailable);
            }

            // Math.Round on a decimal rounds half to even by default, so 10.125 becomes 10.12.
            rentAllocation.AllocatedAmount = Math.Round(allocationAmount, 2);
            // The same object is handed to both the booking and the receipt, so later changes to
            // it are seen through both.
            _booking.AddAllocation(rentAllocation);
            receipt.AddAllocation(rentAllocation);
        }

        /// <summary>
        /// Updated the existing rent allocation.
        /// </summary>
        /// <param name="allocation">Allocation to update.</param>
        /// <param name="receipt">Receipt Transaction to allocate.</param>
        private void UpdateExistingRentAllocation(Allocation allocation, ReceiptTransaction receipt)
        {
            decimal amountRemaining = _booking.RentAmount - _booking.TotalAllocatedRent;
            decimal allocationAmount = 0.00M;

            // The date, the auto flags and the precedence data are overwritten with this run's
            // values.
            allocation.AllocationDate = DateTime.Now;
            allocation.AutoAllocation = true;
            allocation.AutoOrder = _currentPrecSetting.Precedence;
            allocation.ReportGroupId = _currentPrecSetting.ReportGroupId;
            allocation.SameGroupOrder = -1;

            allocationAmount = receipt.TotalAvailable;

            if (allocationAmount > amountRemaining || allocationAmount > receipt.TotalAvailable)
            {
                allocationAmount = Math.Min(amountRemaining, receipt.TotalAvailable);
            }

            // The new share is added to the amount already on the allocation rather than replacing
            // it: 150 allocated earlier plus 100 now gives 250.
            allocation.AllocatedAmount = allocation.AllocatedAmount + Math.Round(allocationAmount, 2);
            _booking.AddAllocation(allocation);
            receipt.AddAllocation(allocation);
        }

        /// <summary>
        /// Allocates a receipt towards an Add Cost depending on Report Group.
        /// </summary>
        /// <param name="receipt">Receipt Transaction to allocate.</param>
        private void AllocateToAddCosts(ReceiptTransaction receipt)
        {
            Allocation addCostAllocation = null;
            List<AdditionalCost> addCosts;

            // Keeps only add costs in the current level's report group that are not yet fully
            // paid, comparing the rounded TotalAllocated with the VAT-inclusive amount.
            addCosts = _booking.AddCosts.Where(c => c.ReportGroup == _currentPrecSetting.ReportGroupId).ToList();

            addCosts = addCosts.Where(c => c.TotalAllocated < c.InclAmount).ToList();

            if (addCosts.Count > 0)
            {
                // Within one report group, add costs are paid in RateCode order. For codes B and
                // A, A is handled first and gets SameGroupOrder 1.
                addCosts = addCosts.OrderBy(c => c.RateCode).ToList();

                // The counter restarts at 1 for every report group level.
                _addCostCounter = 1;

                foreach (AdditionalCost addCost in addCosts)
                {
                    System.Threading.Thread.Sleep(10);

                    addCostAllocation = null;

                    if (addCost.AddCostAllocations != null)
                    {
                        // Matching is by receipt TransactionID. Because AddAllocation replaces
                        // entries with the same TransactionID, each add cost holds at most one
                        // allocation per receipt.
                        addCostAllocation = addCost.AddCostAllocations.Find(c => c.TransactionID == receipt.TransactionID);
                    }

                    if (addCostAllocation == null)
                    {
                        CreateNewAddCostAllocation(addCost, receipt);
                    }
                    else
                    {
                        UpdateExistingAddCostAllocation(addCost, addCostAllocation, receipt);
                    }

                    // Checked after the allocation, so the counter is not advanced past the add
                    // cost that used up the receipt.
                    if (receipt.TotalAvailable == 0.00M)
                        break;

                    _addCostCounter = _addCostCounter + 1;
                }
            }
        }

        /// <summary>
        /// Creates a new Allocation of type AddCostAllocation.
        /// </summary>
        /// <param name="addCost">Additional Cost to allocate to.</param>
        /// <param name="receipt">Receipt to allocate from.</param>
        private void CreateNewAddCostAllocation(AdditionalCost addCost, ReceiptTransaction receipt)
        {
            // Example: an InclAmount of 230 with 80 allocated leaves 150. A receipt with 200
            // available allocates 150 and keeps 50 for the next add cost in the group.
            decimal amountRemaining = addCost.InclAmount - addCost.TotalAllocated;
            decimal allocationAmount = 0.00M;
            
            Allocation addCostAllocation = new Allocation()
            {
                ID = -1, //Because new
                BookingNumber = _booking.BookingNumber,
                AllocationDate = DateTime.Now,
                TransactionID = receipt.TransactionID,
                Type = AllocationType.AddCostAllocation,
                AddCostCode = addCost.RateCode,
                AddCostId = addCost.ID,
                AutoAllocation = true,
                AutoOrder = _currentPrecSetting.Precedence,
                ReportGroupId = _currentPrecSetting.ReportGroupId,
                SameGroupOrder = _addCostCounter
            };

            allocationAmount = receipt.TotalAvailable;

            if (allocationAmount > amountRemaining || allocationAmount > receipt.TotalAvailable)
            {
                allocationAmount = Math.Min(amountRemaining, receipt.TotalAvailable);
            }

            addCostAllocation.AllocatedAmount = Math.Round(allocationAmount, 2);
            // AdditionalCost.AddAllocation replaces any allocation with the same TransactionID and
            // recalculates TotalAllocated, so the next amountRemaining includes this amount.
            addCost.AddAllocation(addCostAllocation);
            receipt.AddAllocation(addCostAllocation);
        }

        /// <summary>
        ///  Update an existing Allocation of tpe AddCostAllocation
        /// </summary>
        /// <param name="addCost">Additional Cost to allocate to.</param>
        /// <param name="allocation">Allocation to update.</param>
        /// <param name="receipt">Receipt to allocate from.</param>
        private void UpdateExistingAddCostAllocation(AdditionalCost addCost, Allocation allocation, ReceiptTransaction receipt)
        {
            decimal amountRemaining = addCost.InclAmount - addCost.TotalAllocated;
            decimal allocationAmount = 0.00M;

            allocation.AllocationDate = DateTime.Now;
            allocation.AutoAllocation = true;
            allocation.AutoOrder = _currentPrecSetting.Precedence;
            allocation.ReportGroupId = _currentPrecSetting.ReportGroupId;
            // The position can differ from an earlier run's, because the counter is based on the
            // current list of unpaid add costs.
            allocation.SameGroupOrder = _addCostCounter;

            allocationAmount = receipt.TotalAvailable;

            if (allocationAmount > amountRemaining || allocationAmount > receipt.TotalAvailable)
            {
                allocationAmount = Math.Min(amountRemaining, receipt.TotalAvailable);
            }

            // AddAllocation first removes every allocation with this TransactionID, this same
            // object included, and then adds it back. The list therefore ends with one entry for
            // the receipt and a recalculated TotalAllocated.
            allocation.AllocatedAmount = allocation.AllocatedAmount + Math.Round(allocationAmount, 2);
            addCost.AddAllocation(allocation);
            receipt.AddAllocation(allocation);
        }

        /// <summary>
        /// Saves all allocations from booking to database.
        /// </summary>
        private void SaveAllAllocations()
        {
            AllocationDataProvider allocDp = new AllocationDataProvider();

            // Rent allocations are saved under the booking number, and add cost allocations under
            // each add cost's ID. Every add cost of the booking is saved, whether or not this run
            // changed it.
            allocDp.SaveRentAllocations(_booking.BookingNumber, _booking.RentAllocations);

            foreach (AdditionalCost addCost in _booking.AddCosts)
            {
                allocDp.SaveAddCostAllocations(addCost.ID, addCost.AddCostAllocations);
            }
        }

        /// <summary>
        /// Allocates the entire booking by going through all the receipts in the
        /// booking.
        /// </summary>
        /// <param name="booking">Booking to allocate.</param>
        /// <param name="receiptTranId">Receipt Transtion that may need extra auto-allocation.</param>
        public virtual void AutoAllocateBooking(Booking booking, int receiptTranId = 0)
        {
            _booking = booking;

            // A receiptTranId of 0 allocates every receipt that has money left. Any other value
            // allocates only the receipt with that TransactionID, and does nothing if that receipt
            // is missing or empty.
            if (receiptTranId == 0)
            {
                // ToList takes a snapshot of the qualifying receipts before the allocations change
                // their available amounts.
                foreach (ReceiptTransaction receipt in booking.Receipts.Where(c => c.TotalAvailable > 0.00M).ToList())
                {
                    AllocateReceipt(receipt);
                    System.Threading.Thread.Sleep(20);
                }    
            }
            else
            {
                ReceiptTransaction receipt = _booking.Receipts.Find(c => c.TransactionID == receiptTranId);

                if (receipt != null && receipt.TotalAvailable > 0.00M)
                {
                    AllocateReceipt(receipt);
                }    
            }

            //Save all the allocations.
            SaveAllAllocations();
        }
        #endregion
    }
    #endregion
}
