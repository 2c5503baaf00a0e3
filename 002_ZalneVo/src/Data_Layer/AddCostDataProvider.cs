/*
 * Reads additional costs from ReservationAdditionalCosts and turns each row into an
 * AdditionalCost, joining Rates for each cost's description and report group.
 * GetAddCostsForBooking and GetAddCostById both pass one AddCostQueryType to the query builder and
 * to the parameter builder. They then run the SQL through DatabaseContext and map rows with
 * PopulateAddCostFromDR. The two builders must stay in step, because the ? placeholders are filled
 * in the order the parameters are added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneVo.Classes;

namespace ZalneVo.Data_Layer
{
    public class AddCostDataProvider
    {
        protected virtual string GetAddCostsQuery(AddCostQueryType queryType)
        {
            // The LEFT JOIN keeps a cost whose RateCode has no Rates row, and its Description and
            // ReportGroup then come back as DBNull.
            string query =
                    "SELECT AC.Type, AC.Id, AC.ReservationNum, AC.Qty, AC.RateCode, R.Description, R.ReportGroup, AC.ExclCharge, AC.InclCharge, AC.Remarks " +
                    "FROM ReservationAdditionalCosts AC " +
                             "LEFT JOIN Rates R ON R.Code = AC.RateCode ";
            // Any query type other than All filters on the cost's own Id instead of the
            // reservation number.
            if (queryType == AddCostQueryType.All)
                query += "WHERE AC.ReservationNum = ? ";
            else
                query += "WHERE AC.Id = ? ";

            // The type filter is appended last, so its parameter must also be added last.
            query += "AND AC.Type = ?";

            return query;
        }

        /// <summary>
        /// Only the argument that matches queryType is used: All reads bookingNum, anything else
        /// reads addCostId, and the other one stays at its default.
        /// </summary>
        protected virtual Parameters GetAddCostsParameters(AddCostQueryType queryType, int bookingNum = 0, int addCostId = 0)
        {
            Parameters data = new Parameters();

            if (queryType == AddCostQueryType.All)
            {
                Parameter parBookingNum = data.Add("@BookingNum");
                parBookingNum.Direction = ParameterDirection.Input;
                parBookingNum.Type = DbType.Int32;
                parBookingNum.Value = bookingNum;
            }
            else
            {
                Parameter parAddCostId = data.Add("@AddCostId");
                parAddCostId.Direction = ParameterDirection.Input;
                parAddCostId.Type = DbType.Int32;
                parAddCostId.Value = addCostId;
            }

            Parameter parAddCostType = data.Add("@AddCostType");
            parAddCostType.Direction = ParameterDirection.Input;
            parAddCostType.Type = DbType.Int32;
            // This is fixed at Item (0), so other additional-cost types are never read.
            parAddCostType.Value = (int)AddCostType.Item;

            return data;    
        }

        /// <summary>
        /// TotalAllocated and AddCostAllocations are not read from the database; they start at 0
        /// and null.
        /// </summary>
        protected virtual AdditionalCost PopulateAddCostFromDR(DataRow row)
        {
            return new AdditionalCost
            {
                TypeIdentifier = TryParseHelper.TryParseInt(row["Type"].ToString()),
                ID = TryParseHelper.TryParseInt(row["Id"].ToString()),
                BookingNumber = TryParseHelper.TryParseInt(row["ReservationNum"].ToString()),
                Qty = TryParseHelper.TryParseDecimal(row["Qty"].ToString()),
                RateCode = row["RateCode"].ToString(),
                Description = row["Description"].ToString(),
                ReportGroup = TryParseHelper.TryParseInt(row["ReportGroup"].ToString()),
                ExclAmount = TryParseHelper.TryParseDecimal(row["ExclCharge"].ToString()),
                InclAmount = TryParseHelper.TryParseDecimal(row["InclCharge"].ToString()),
                Remarks = row["Remarks"].ToString(),
                TotalAllocated = 0,
                AddCostAllocations = null
            };
        }

        //Returns a list of all Additional Cost for a Reservation
        public List<AdditionalCost> GetAddCostsForBooking(int bookingNum)
        {
            AdditionalCost ac = null;
            List<AdditionalCost> acs = new List<AdditionalCost>();
            string query = GetAddCostsQuery(AddCostQueryType.All);
            Parameters param = GetAddCostsParameters(AddCostQueryType.All, bookingNum);            
            DataTable dt = DatabaseContext.ExecuteQueryDT(query, param);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    ac = PopulateAddCostFromDR(dr);
                    acs.Add(ac);
                }
            }

            // The SQL has no ORDER BY, so results are sorted here by ID. Rows with IDs 7, 3 and 5
            // come back as 3, 5, 7, and no rows give an empty list.
            var result = from addCost in acs
                         orderby addCost.ID
                         select addCost;
            return result.ToList<AdditionalCost>();
        }

        public AdditionalCost GetAddCostById(int id)
        {
            string query = GetAddCostsQuery(AddCostQueryType.ById);
            // The booking number is passed as 0 because the by-id parameters ignore it.
            Parameters param = GetAddCostsParameters(AddCostQueryType.ById, 0, id);
            DataTable dt = DatabaseContext.ExecuteQueryDT(query, param);
            AdditionalCost ac = null;
            // Returns null when no row matches; if more than one row matched, only the first is
            // used.
            if (dt.Rows.Count > 0)
            {
                ac = PopulateAddCostFromDR(dt.Rows[0]);
            }
            return ac;
        }
    }
}
