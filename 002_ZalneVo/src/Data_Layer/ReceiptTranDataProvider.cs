/*
 * Loads the receipts matched to a booking, turning each joined row into a ReceiptTransaction. The
 * query, its parameters and the row mapping are separate virtual methods, so a subclass can
 * replace any one of them. GetAllReceiptsForBooking still runs the load and the sort either way. A
 * replacement query must still return the columns that the mapping reads.
 */
namespace ZalneVo.Data_Layer
{
    using ZalneVo.Classes;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class ReceiptTranDataProvider
    {
        protected virtual string GetAllReceiptsForBookingQuery()
        {
            // Amount comes from the booking match rather than the transaction header. Receipts
            // listed in TransactionDeletedPayments are left out.
            return "SELECT TH.Id, BRM.ResNum, BRM.Amount, TH.PaymentType, TH.DocumentNum, TH.PaymentDate " +
                    "FROM TransactionHeader TH INNER JOIN BookingReceiptMatch BRM ON TH.Id = BRM.TransactionId " +
                    "WHERE TH.TransactionType = ? AND BRM.ResNum = ?" +
                    " AND TH.Id NOT IN (SELECT TransId FROM TransactionDeletedPayments)";
        }
        
        protected virtual Parameters GetAllReceiptsForBookingParameters(int bookingNumber)
        {
            Parameters parameters = new Parameters();
            // Parameters are added in placeholder order: transaction type first, then booking
            // number. Any change to the query must keep this order.
            Parameter param = parameters.Add("@TranType");
            param.Direction = ParameterDirection.Input;
            param.Type = DbType.Int16;
            param.Value = (short)TransactionType.Receipt;

            param = parameters.Add("@BookingNum");
            param.Direction = ParameterDirection.Input;
            param.Type = DbType.Int32;
            param.Value = bookingNumber;

            return parameters;
        }

        /// <summary>
        /// Converts DataRow to ReceiptTransaction object.
        /// </summary>
        protected virtual ReceiptTransaction PopulateReceiptFromDR(DataRow row)
        {
            ReceiptTransaction receipt = new ReceiptTransaction()
            {
                TransactionID = TryParseHelper.TryParseInt(row["Id"].ToString()),
                BookingNumber = TryParseHelper.TryParseInt(row["ResNum"].ToString()),
                TotalAvailable = TryParseHelper.TryParseDecimal(row["Amount"].ToString()),
                ReceiptTotal = TryParseHelper.TryParseDecimal(row["Amount"].ToString()),
                TranPaymentType = (PaymentType)TryParseHelper.TryParseInt(row["PaymentType"].ToString()),
                DocumentNumber = row["DocumentNum"].ToString(),
                PaymentDate = TryParseHelper.TryParseDate(row["PaymentDate"].ToString()),
            };
            
            return receipt;
        }

        /// <summary>
        /// Gets all the receipts for booking from database.
        /// </summary>
        /// <param name="bookingNum">A int representing a booking number.</param>
        /// <returns> A Generic List of type ReceiptTransaction </returns>
        public List<ReceiptTransaction> GetAllReceiptsForBooking(int bookingNum)
        {
            string query = GetAllReceiptsForBookingQuery();
            Parameters parameters = GetAllReceiptsForBookingParameters(bookingNum);

            DataTable receiptTable = DatabaseContext.ExecuteQueryDT(query, parameters);
            List<ReceiptTransaction> receiptList = new List<ReceiptTransaction>();

            ReceiptTransaction receipt = null;

            // A null table gives an empty list, never null.
            if (receiptTable != null)
            {

                foreach (DataRow dr in receiptTable.Rows)
                {
                    receipt = PopulateReceiptFromDR(dr);

                    receiptList.Add(receipt);
                }
            }

            // The list is returned sorted by TransactionID in ascending order.
            return receiptList.OrderBy(c => c.TransactionID).ToList();
        }
    }
}
