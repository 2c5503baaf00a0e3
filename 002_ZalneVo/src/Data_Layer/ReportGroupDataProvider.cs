namespace ZalneVo.Data_Layer
{
    using ZalneVo.Classes;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Reads the rate report groups used to group additional costs for allocation precedence.
    /// </summary>
    public class ReportGroupDataProvider
    {
        /// <summary>
        /// Converts a DataRow object to a ReportGroup object.
        /// </summary>
        /// <param name="row">a DataRow object.</param>
        /// <returns>ReportGroup object.</returns>
        private ReportGroup PopulateFromDR(DataRow row)
        {
            ReportGroup reportgroup = new ReportGroup()
            {
                ID = TryParseHelper.TryParseInt(row["ID"].ToString()),
                ZalvoviaID = TryParseHelper.TryParseInt(row["ZalvoviaID"].ToString()),
                Description = row["Description"].ToString()
            };

            return reportgroup;
        }

        /// <summary>
        /// Gets the Rate Report Groups that link Rates into report groups.
        /// </summary>
        /// <returns>List of ReportGroup(s)</returns>
        public List<ReportGroup> GetReportGroups()
        {
            DataTable rptTable = DatabaseContext.ExecuteQueryDT("SELECT * FROM RateReportGroups", null);

            ReportGroup rptGroup = null;

            List<ReportGroup> rptGroups = null;

            // Always returns a list, empty when there are no rows or the query fails, so callers
            // can enumerate without a null check.
            if (rptTable != null && rptTable.Rows.Count > 0)
            {
                rptGroups = new List<ReportGroup>();

                foreach (DataRow dr in rptTable.Rows)
                {
                    rptGroup = PopulateFromDR(dr);

                    rptGroups.Add(rptGroup);
                }
            }

            if (rptGroups == null)
            {
                return new List<ReportGroup>();
            }

            // Sorted by ZalvoviaID, which fixes the order default precedence levels are handed out
            // in.
            return rptGroups.OrderBy(c => c.ZalvoviaID).ToList();
        }
    }
}
