/*
 * Reads and rewrites rows of OpenItemAllocations, each recording an amount allocated from one
 * transaction to a booking's rent or to one of its additional costs. Each public read method first
 * clears the three ID fields with ResetIDs and stores its own arguments in them.
 * GetAllocationsQuery and GetAllocationsParameters then build matching SQL and parameter lists for
 * the chosen query type from those fields, and GetAllocations runs the SQL and maps the rows.
 * Writes replace rather than merge: the save methods delete every existing row of a kind before
 * inserting the given list. Dates are stored as a whole-second value plus a separate millisecond
 * column, and the two are rejoined on read.
 */
using ZalneVo.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalneVo.Data_Layer
{
    public class AllocationDataProvider
    {
        /// <summary>
        /// These are filter values shared between the public read methods and
        /// GetAllocationsParameters; a field stays 0 when the current query type doesn't use it.
        /// </summary>
        private int _bookingNum;
        private int _addCostId;
        private int _transactionId;

        /// <summary>
        /// Runs the query and maps each row, and an empty result gives an empty list. Sorting by
        /// AllocationDate uses the rejoined milliseconds, so two allocations in the same second
        /// still come back in millisecond order.
        /// </summary>
        private List<Allocation>GetAllocations(string query, Parameters param)
        {
            DataTable dt = DatabaseContext.ExecuteQueryDT(query, param);

            List<Allocation> allocations = new List<Allocation>();
            Allocation a = null;
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    a = PopulateAllocationFromDR(dr);
                    allocations.Add(a);
                }
            }

            var result = from alloc in allocations
                         orderby alloc.AllocationDate
                         select alloc;

            return result.ToList();
        }

        /// <summary>
        /// Rent rows are matched only on booking, transaction and type, so this removes every rent
        /// allocation of that booking made from that transaction, not just the given one. Add-cost
        /// rows are also narrowed by AddCostId.
        /// </summary>
        private void DeleteSingleAllocation(Allocation allocation)
        {
            string query = "DELETE FROM OpenItemAllocations WHERE BookingNumber = ? AND TransactionId = ? AND AllocationType = ? ";

            Parameters param = new Parameters();

            Parameter paramBookingNumber = param.Add("@BookingNumber");
            paramBookingNumber.Direction = System.Data.ParameterDirection.Input;
            paramBookingNumber.Type = System.Data.DbType.Int32;
            paramBookingNumber.Value = allocation.BookingNumber;

            Parameter paramTransactionId = param.Add("@TransactionId");
            paramTransactionId.Direction = System.Data.ParameterDirection.Input;
            paramTransactionId.Type = System.Data.DbType.Int32;
            paramTransactionId.Value = allocation.TransactionID;

            Parameter paramAllo = param.Add("@AllocationType");
            paramAllo.Direction = System.Data.ParameterDirection.Input;
            paramAllo.Type = System.Data.DbType.Int32;
            // Any type other than RentAllocation is handled as an add-cost allocation.
            if (allocation.Type == AllocationType.RentAllocation)
            {
                paramAllo.Value = (int)AllocationType.RentAllocation;
            }
            else
            {
                paramAllo.Value = (int)AllocationType.AddCostAllocation;
                // The AddCostId placeholder comes after the type placeholder, and its parameter is
                // added after the type parameter to match.
                query += "AND AddCostId = ?";
                
                Parameter paramAddCostId = param.Add("@AddCostId");
                paramAddCostId.Direction = System.Data.ParameterDirection.Input;
                paramAddCostId.Type = System.Data.DbType.Int32;
                paramAddCostId.Value = allocation.AddCostId;
            }

            DatabaseContext.ExecuteNonQuery(query, param);
        }

        /// <summary>
        /// Removes all rent allocations of the booking, whatever transaction they came from.
        /// </summary>
        private void DeleteRentAllocations(int bookingNum)
        {
            string query = "DELETE FROM OpenItemAllocations WHERE BookingNumber = ? AND AllocationType = ?";

            Parameters param = new Parameters();

            Parameter paramBookingNumber = param.Add("@BookingNumber");
            paramBookingNumber.Direction = System.Data.ParameterDirection.Input;
            paramBookingNumber.Type = System.Data.DbType.Int32;
            paramBookingNumber.Value = bookingNum;

            Parameter paramAllo = param.Add("@AllocType");
            paramAllo.Direction = System.Data.ParameterDirection.Input;
            paramAllo.Type = System.Data.DbType.Int32;
            paramAllo.Value = (int)AllocationType.RentAllocation;

            DatabaseContext.ExecuteNonQuery(query, param);
        }

        private void DeleteAddCostAllocations(int addCostId)
        {
            // Matches on AddCostId alone, without the booking number.
            string query = "DELETE FROM OpenItemAllocations WHERE AddCostId = ? AND AllocationType = ?";

            Parameters param = new Parameters();

            Parameter paramAddCostId = param.Add("@AddCostId");
            paramAddCostId.Direction = System.Data.ParameterDirection.Input;
            paramAddCostId.Type = System.Data.DbType.Int32;
            paramAddCostId.Value = addCostId;

            Parameter paramAllo = param.Add("@AllocType");
            paramAllo.Direction = System.Data.ParameterDirection.Input;
            paramAllo.Type = System.Data.DbType.Int32;
            paramAllo.Value = (int)AllocationType.AddCostAllocation;

            DatabaseContext.ExecuteNonQuery(query, param);
        }

        /// <summary>
        /// Inserts one row as given. The eleven ? placeholders are filled in the order the
        /// parameters below are added, so the Add calls must follow the column list.
        /// </summary>
        private void SaveAllocation(Allocation allocation)
        {
            DateTime allocationDate = allocation.AllocationDate;

            string sqlInsert = "INSERT INTO OpenItemAllocations(BookingNumber, TransactionID, AddCostId, AllocationType, AllocatedAmount, AllocationDate, DateMilliSec, AutoAllocation, AutoOrder, ReportGroupId, SameGroupOrder) " +
                                                       "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

            Parameters param = new Parameters();

            Parameter paramBookingNumber = param.Add("BookingNumber");
            paramBookingNumber.Direction = System.Data.ParameterDirection.Input;
            paramBookingNumber.Type = System.Data.DbType.Int32;
            paramBookingNumber.Value = allocation.BookingNumber;


            Parameter paramTransactionId = param.Add("TransactionId");
            paramTransactionId.Direction = System.Data.ParameterDirection.Input;
            paramTransactionId.Type = System.Data.DbType.Int32;
            paramTransactionId.Value = allocation.TransactionID;

            Parameter paramAddCostId = param.Add("@AddCostId");
            paramAddCostId.Direction = System.Data.ParameterDirection.Input;
            paramAddCostId.Type = System.Data.DbType.Int32;
            // AddCostId is written for every allocation type, so a rent allocation stores whatever
            // AddCostId it carries.
            paramAddCostId.Value = allocation.AddCostId;

            Parameter paramType = param.Add("@AllocationType");
            paramType.Direction = System.Data.ParameterDirection.Input;
            paramType.Type = System.Data.DbType.Int32;
            paramType.Value = (int)allocation.Type;

            Parameter paramAmount = param.Add("@AllocatedAmount");
            paramAmount.Direction = System.Data.ParameterDirection.Input;
            paramAmount.Type = System.Data.DbType.Decimal;
            paramAmount.Value = allocation.AllocatedAmount;

            // Drops the milliseconds from the stored date, which go to DateMilliSec instead. A
            // time of 10:15:30.457 is written as 10:15:30 with DateMilliSec 457.
            allocationDate = new DateTime(allocationDate.Year, allocationDate.Month, allocationDate.Day, allocationDate.Hour, allocationDate.Minute, allocationDate.Second);

            Parameter paramDate = param.Add("@AllocationDate");
            paramDate.Direction = System.Data.ParameterDirection.Input;
            paramDate.Type = System.Data.DbType.DateTime;
            paramDate.Value = allocationDate;

            Parameter paramMilliSec = param.Add("@MilliSec");
            paramMilliSec.Direction = System.Data.ParameterDirection.Input;
            paramMilliSec.Type = System.Data.DbType.Int32;
            // Reads the millisecond from the original AllocationDate, since the local copy was
            // truncated above.
            paramMilliSec.Value = allocation.AllocationDate.Millisecond;

            Parameter paramAutoAllocation = param.Add("@AutoAllocation");
            paramAutoAllocation.Direction = System.Data.ParameterDirection.Input;
            paramAutoAllocation.Type = System.Data.DbType.Boolean;
            paramAutoAllocation.Value = allocation.AutoAllocation;

            Parameter paramOrder = param.Add("@AutoOrder");
            paramOrder.Direction = System.Data.ParameterDirection.Input;
            paramOrder.Type = System.Data.DbType.Int16;
            paramOrder.Value = allocation.AutoOrder;

            Parameter paramRepGrp = param.Add("@ReportGroupId");
            paramRepGrp.Direction = System.Data.ParameterDirection.Input;
            paramRepGrp.Type = System.Data.DbType.Int16;
            paramRepGrp.Value = allocation.ReportGroupId;

            Parameter paramWithInGrp = param.Add("@GroupOrder");
            paramWithInGrp.Direction = System.Data.ParameterDirection.Input;
            paramWithInGrp.Type = System.Data.DbType.Int16;
            paramWithInGrp.Value = allocation.SameGroupOrder;

            DatabaseContext.ExecuteNonQuery(sqlInsert, param);
        }

        /// <summary>
        /// Clears the filter fields so a value left by an earlier call can't reach a query type
        /// that doesn't set it.
        /// </summary>
        private void ResetIDs()
        {
            _bookingNum = 0;
            _addCostId = 0;
            _transactionId = 0;
        }

        /// <summary>
        /// Starts from the booking filter and appends conditions by type: All adds none, RentOnly
        /// adds AllocationType, and AddCostOnly adds AllocationType and AddCostId. ReceiptOnly adds
        /// only TransactionId, so a receipt query returns rent and add-cost rows alike. The join
        /// supplies the additional cost's RateCode, and rows with no matching cost get DBNull
        /// there.
        /// </summary>
        protected virtual string GetAllocationsQuery(AllocationQueryType queryType)
        {
            string query = "SELECT A.*, RAC.RateCode FROM OpenItemAllocations A LEFT JOIN ReservationAdditionalCosts RAC ON A.AddCostId = RAC.Id WHERE BookingNumber = ? ";
            if (queryType != AllocationQueryType.ReceiptOnly)
            {
                if (queryType != AllocationQueryType.All)
                    query += "AND AllocationType = ? ";
                if (queryType == AllocationQueryType.AddCostOnly)
                    query += "AND AddCostId = ?";
            }
            else
                query += "AND TransactionId = ?";

            return query;
        }

        /// <summary>
        /// Must add parameters in exactly the placeholder order that GetAllocationsQuery produces
        /// for the same type. It takes the values from the ID fields, which the caller has to set
        /// beforehand.
        /// </summary>
        protected virtual Parameters GetAllocationsParameters(AllocationQueryType queryType) 
        {

            Parameters param = new Parameters();
            Parameter parameter = param.Add("@BookingNum");
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Type = System.Data.DbType.Int32;
            parameter.Value = _bookingNum;

            if (queryType != AllocationQueryType.ReceiptOnly)
            {
                if (queryType != AllocationQueryType.All)
                {
                    parameter = param.Add("@AllocationType");
                    parameter.Direction = System.Data.ParameterDirection.Input;
                    parameter.Type = System.Data.DbType.Int32;
                    // Any type reaching this point other than RentOnly gets the add-cost type and
                    // the AddCostId filter, matching the query builder.
                    if (queryType == AllocationQueryType.RentOnly)
                    {
                        parameter.Value = (int)AllocationType.RentAllocation;
                    }
                    else
                    {
                        parameter.Value = (int)AllocationType.AddCostAllocation;

                        parameter = param.Add("@AddCostId");
                        parameter.Direction = System.Data.ParameterDirection.Input;
                        parameter.Type = System.Data.DbType.Int32;
                        parameter.Value = _addCostId;
                    }
                }
            }
            else
            {
                parameter = param.Add("@TransactionId");
                parameter.Direction = System.Data.ParameterDirection.Input;
                parameter.Type = System.Data.DbType.Int32;
                parameter.Value = _transactionId;
            }

            return param;
        }

        protected virtual Allocation PopulateAllocationFromDR(DataRow row)
        {

            // Rejoins the whole-second date with the stored milliseconds, so 10:15:30 with
            // DateMilliSec 457 becomes 10:15:30.457. A DateMilliSec outside 0 to 999 makes the
            // DateTime constructor throw ArgumentOutOfRangeException.
            DateTime allocationDate = TryParseHelper.TryParseDate(row["AllocationDate"].ToString());
            int milliSec = TryParseHelper.TryParseInt(row["DateMilliSec"].ToString());
            allocationDate = new DateTime(allocationDate.Year, allocationDate.Month, allocationDate.Day, allocationDate.Hour, allocationDate.Minute, allocationDate.Second, milliSec);

            // The stored AllocationType number is cast without a range check, so an unknown number
            // yields an enum value with no name.
            return new Allocation
            {
                ID = TryParseHelper.TryParseInt(row["ID"].ToString()),
                BookingNumber = TryParseHelper.TryParseInt(row["BookingNumber"].ToString()),
                TransactionID = TryParseHelper.TryParseInt(row["TransactionID"].ToString()),
                AddCostId = TryParseHelper.TryParseInt(row["AddCostId"].ToString()),
                AddCostCode = row["RateCode"].ToString(),
                Type = (AllocationType)TryParseHelper.TryParseInt(row["AllocationType"].ToString()),
                AllocatedAmount = TryParseHelper.TryParseDecimal(row["AllocatedAmount"].ToString()),
                AllocationDate = allocationDate,
                AutoAllocation = TryParseHelper.TryParseBool(row["AutoAllocation"].ToString()),
                AutoOrder = TryParseHelper.TryParseInt(row["AutoOrder"].ToString()),
                ReportGroupId = TryParseHelper.TryParseInt(row["ReportGroupId"].ToString()),
                SameGroupOrder = TryParseHelper.TryParseInt(row["SameGroupOrder"].ToString())
            };
        }

        /// <summary>
        /// Returns every allocation of the booking, rent and add-cost alike, sorted by allocation
        /// date.
        /// </summary>
        public List<Allocation> GetAllAllocationsForBooking(int bookingNum)
        {
            ResetIDs();

            _bookingNum = bookingNum;

            string query = GetAllocationsQuery(AllocationQueryType.All);

            Parameters param = GetAllocationsParameters(AllocationQueryType.All);
            
            return GetAllocations(query, param);
        }

        public List<Allocation> GetRentAllocationsForBooking(int bookingNum)
        {
            ResetIDs();

            _bookingNum = bookingNum;

            string query = GetAllocationsQuery(AllocationQueryType.RentOnly);

            Parameters param = GetAllocationsParameters(AllocationQueryType.RentOnly);

            return GetAllocations(query, param);
        }

        /// <summary>
        /// Filters on both the booking and the additional cost.
        /// </summary>
        public List<Allocation> GetACAllocationsForBooking(int bookingNum, int addCostId)
        {
            ResetIDs();

            _bookingNum = bookingNum;
            _addCostId = addCostId;

            string query = GetAllocationsQuery(AllocationQueryType.AddCostOnly);

            Parameters param = GetAllocationsParameters(AllocationQueryType.AddCostOnly);

            return GetAllocations(query, param);
        }

        /// <summary>
        /// Returns all allocations of the booking made from one transaction, whatever their type.
        /// </summary>
        public List<Allocation> GetAllAllocationsForReceipt(int booking, int transactionId)
        {
            ResetIDs();

            _transactionId = transactionId;
            _bookingNum = booking;

            string query = GetAllocationsQuery(AllocationQueryType.ReceiptOnly);

            Parameters param = GetAllocationsParameters(AllocationQueryType.ReceiptOnly);

            return GetAllocations(query, param);
        }

        /// <summary>
        /// Replaces the booking's rent allocations: all are deleted, then each given one is
        /// inserted, so an empty list just clears them. The insert uses each allocation's own
        /// BookingNumber rather than bookingNum, and nothing here undoes the delete if an insert
        /// throws.
        /// </summary>
        public void SaveRentAllocations(int bookingNum, List<Allocation> rentAllocations)
        {
            DeleteRentAllocations(bookingNum);

            foreach(Allocation a in rentAllocations)
            {
                SaveAllocation(a);
            }
        }

        /// <summary>
        /// Uses the same replace pattern for one additional cost; the delete goes by addCostId, and
        /// the inserts by each allocation's own fields.
        /// </summary>
        public void SaveAddCostAllocations(int addCostId, List<Allocation> acAllocations)
        {
            DeleteAddCostAllocations(addCostId);

            foreach (Allocation a in acAllocations)
            {
                SaveAllocation(a);
            }
        }

        /// <summary>
        /// Deletes through the matching rules of DeleteSingleAllocation, including its wider match
        /// for rent rows.
        /// </summary>
        public void DeleteAllocation(Allocation allocation)
        {
            DeleteSingleAllocation(allocation);
        }

        /// <summary>
        /// AddCosts is left null on a Booking read by BookingDataProvider, and in that case only
        /// the rent allocations are removed. The add costs must be loaded first for their
        /// allocations to go too.
        /// </summary>
        public void DeleteAllAllocations(Booking booking)
        {
            DeleteRentAllocations(booking.BookingNumber);

            if (booking.AddCosts != null) 
            {
                //Delete the allocations of each additional cost attached to the booking
                foreach (AdditionalCost ac in booking.AddCosts)
                {
                    DeleteAddCostAllocations(ac.ID);
                }
            }
        }    
           
    }
}
