/*
 * Loads Booking records from the Bookings table in one of two ways. It returns either every
 * invoiced booking of one client code, optionally limited to a window set through StartDate and
 * EndDate, or a single booking by number. Each public method builds SQL and a matching parameter
 * list with the protected virtual builders, runs it through DatabaseContext and maps the rows with
 * PopulateBookingFromDR. The useDateRange flag must reach both builders with the same value, since
 * the ? placeholders are filled in the order the parameters are added.
 */
using ZalneVo.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalneVo.Data_Layer
{
    public class BookingDataProvider
    {

        /// <summary>
        /// This is the date window for GetAllBookingsForCustomer. It is read only when useDateRange
        /// is true, so set it before such a call.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /******************* Control Methods *********************/
        protected virtual string GetAllCustBookingsQuery(bool useDateRange = false)
        {
            string query =
                    "SELECT B.BookingNumber, B.ItemCode, B.ItemPrice, B.Status, B.ClientCode, B.ArrivalDate, B.DepartureDate, B.Invoiced, B.InvoiceNum, B.DurationCharged " +
                    "FROM Bookings B " +
                    "WHERE B.Invoiced = ? " +
                    "AND B.ClientCode = ? ";
            // Keeps only bookings lying wholly inside the window. With a window from day 1 to day
            // 10, a stay from day 3 to day 8 is kept, but one from day 8 to day 12 is not.
            if (useDateRange)
            {
                query += "AND B.ArrivalDate >= ? " +
                         "AND B.DepartureDate <= ? ";
            }
            // This order is overridden, because GetAllBookingsForCustomer re-sorts the rows by
            // booking number.
            query += "ORDER BY ArrivalDate ";

            return query;
        }

        /// <summary>
        /// Filters on booking number alone, so unlike the customer query it also returns bookings
        /// not yet invoiced.
        /// </summary>
        protected virtual string GetBookingByNumberQuery()
        {
            return
                    "SELECT B.BookingNumber, B.ItemCode, B.ItemPrice, B.Status, B.ClientCode, B.ArrivalDate, B.DepartureDate, B.Invoiced, B.InvoiceNum, B.DurationCharged " +
                    "FROM Bookings B " +
                    "WHERE B.BookingNumber = ? " +
                    "ORDER BY ArrivalDate ";
        }

        /// <summary>
        /// Adds ClientCode after Invoiced and the two dates last, following the placeholder order
        /// of GetAllCustBookingsQuery.
        /// </summary>
        protected virtual Parameters GetAllCustBookingsParameters(string custCode, bool useDateRange = false)
        {
            Parameters data = new Parameters();

            // Fixed to true, so bookings not yet invoiced are never returned by the customer
            // query.
            Parameter parInvoiced = data.Add("@Invoiced");
            parInvoiced.Direction = ParameterDirection.Input;
            parInvoiced.Type = DbType.Boolean;
            parInvoiced.Value = true;

            Parameter parClientCode = data.Add("@ClientCode");
            parClientCode.Direction = ParameterDirection.Input;
            parClientCode.Type = DbType.String;
            parClientCode.Value = custCode;

            if (useDateRange)
            {
                Parameter parArrivalDate = data.Add("@ArrivalDate");
                parArrivalDate.Direction = System.Data.ParameterDirection.Input;
                parArrivalDate.Type = System.Data.DbType.Date;
                parArrivalDate.Value = this.StartDate;

                Parameter parDepartureDate = data.Add("@DepartureDate");
                parDepartureDate.Direction = System.Data.ParameterDirection.Input;
                parDepartureDate.Type = System.Data.DbType.Date;
                parDepartureDate.Value = this.EndDate;
            }

            return data;    
        }

        protected virtual Parameters GetBookingByNumberParameters(int bookingNum)
        {
            Parameters data = new Parameters();

            Parameter parBookingNum = data.Add("@BookingNum");
            parBookingNum.Direction = ParameterDirection.Input;
            parBookingNum.Type = System.Data.DbType.Int32;
            parBookingNum.Value = bookingNum;

            return data;    
        }

        /// <summary>
        /// RentAllocations, AddCosts and Receipts are left null and TotalAllocatedRent is 0,
        /// because this provider loads none of them.
        /// </summary>
        protected virtual Booking PopulateBookingFromDR(DataRow row)
        {
            return new Booking
            {
                BookingNumber = TryParseHelper.TryParseInt(row["BookingNumber"].ToString()),
                ItemCode = row["ItemCode"].ToString(),
                RentAmount = TryParseHelper.TryParseDecimal(row["ItemPrice"].ToString()),
                StatusIndicator = TryParseHelper.TryParseChar(row["Status"].ToString()),
                CustCode = row["ClientCode"].ToString(),
                ArrivalDate = TryParseHelper.TryParseDate(row["ArrivalDate"].ToString()),
                DepartureDate = TryParseHelper.TryParseDate(row["DepartureDate"].ToString()),
                Invoiced = TryParseHelper.TryParseBool(row["Invoiced"].ToString()),
                InvoiceNum = row["InvoiceNum"].ToString(),
                DurationCharged = TryParseHelper.TryParseDecimal(row["DurationCharged"].ToString()),
                TotalAllocatedRent = 0,
                RentAllocations = null,
                AddCosts = null,
                Receipts = null
            };
        }

        /******************* End Control Methods *********************/


        public List<Booking> GetAllBookingsForCustomer(string custCode, bool useDateRange)
        {
            string query = GetAllCustBookingsQuery(useDateRange);

            Parameters param = GetAllCustBookingsParameters(custCode, useDateRange);

            DataTable dt = DatabaseContext.ExecuteQueryDT(query, param);
            Booking bk = null;
            List<Booking> bookings = new List<Booking>();

            // A null table gives an empty list rather than an exception.
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    bk = PopulateBookingFromDR(row);
                    bookings.Add(bk);
                }
            }

            // The final order is by BookingNumber, not by the arrival date the SQL sorted on.
            var result = from booking in bookings
                         orderby booking.BookingNumber
                         select booking;

            return result.ToList<Booking>();
        }

        public Booking GetBookingByNumber(int bookingNum)
        {
            string query = GetBookingByNumberQuery();
            
            Parameters param = GetBookingByNumberParameters(bookingNum);
            
            DataTable dt = DatabaseContext.ExecuteQueryDT(query, param);
            Booking booking = null;

            // Only exactly one row counts as found; zero rows or more than one give null.
            if (dt.Rows.Count == 1)
            {
                booking = PopulateBookingFromDR(dt.Rows[0]);
            }

            return booking;
        }
    }
}
