/*
 * Stores and loads the order in which receipt money is allocated, kept in the OpenItemPrecedence
 * table. There is one precedence level for rent, with ReportGroupId -1, and one for each rate
 * report group. The constructor loads the report groups, which PopulateSettingFromDR uses for
 * descriptions and CreateInitialPrecSettings uses to build defaults. When the table holds no rows,
 * GetPrecedenceSettings builds, saves and returns the defaults, so the table is filled on first
 * use.
 */
namespace ZalneVo.Data_Layer
{
    #region "using directives"
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using ZalneVo.Classes;

    using DatabaseContext = ZalneVo.Classes.DatabaseContext;
    #endregion

    public class PrecedenceDataProvider
    {
        #region "Class Members"
        /// <summary>
        /// Report groups. Loaded in constructor.
        /// </summary>
        List<ReportGroup> _rptGroups;
        #endregion

        #region "Constructors"
        public PrecedenceDataProvider()
        {     
            ReportGroupDataProvider prov = new ReportGroupDataProvider();
            // GetReportGroups returns an empty list rather than null when there are no groups, and
            // sorts the groups by ZalvoviaID.
            _rptGroups = prov.GetReportGroups();
        }
        #endregion

        #region "Class Methods"
        /// <summary>
        /// Populates an AllocationPrecedence object from the
        /// provided DataRow class.
        /// </summary>
        /// <param name="row">DataRow containing the data.</param>
        /// <returns>An AllocationPrecedence object.</returns>
        private AllocationPrecedence PopulateSettingFromDR(DataRow row)
        {
            AllocationPrecedence setting = new AllocationPrecedence()
            {
                ReportGroupId = TryParseHelper.TryParseInt(row["ReportGrpId"].ToString()),
                Precedence = TryParseHelper.TryParseInt(row["PrecedenceLvl"].ToString()),
            };

            // -1 is the rent level and is always described as Rent. Other IDs are matched to
            // report groups by ZalvoviaID, and an ID with no match leaves Description null.
            if (setting.ReportGroupId == -1)
            {
                setting.Description = "Rent";
            }
            else if (_rptGroups != null && _rptGroups.Count > 0)
            {
                ReportGroup rg = _rptGroups.Find(c => c.ZalvoviaID == setting.ReportGroupId);

                if (rg != null)
                {
                    setting.Description = rg.Description;
                }
            }

            return setting;
        }

        /// <summary>
        /// Persists a AllocationPrecedence object to the Zalvovia Database.
        /// </summary>
        /// <param name="precSetting">An AllocationPrecedence object.</param>
        private void AddPrecedenceSetting(AllocationPrecedence precSetting)
        {
            // The two parameters are added in the same order as the ? placeholders: report group
            // first, then precedence level.
            string query = "INSERT INTO OpenItemPrecedence(ReportGrpId, PrecedenceLvl) VALUES (?, ?)";

            Parameters parameters = new Parameters();
            Parameter param = parameters.Add("@ReportId");
            param.Direction = ParameterDirection.Input;
            param.Type = DbType.Int32;
            param.Value = precSetting.ReportGroupId;

            param = parameters.Add("@PrecLvl");
            param.Direction = ParameterDirection.Input;
            param.Type = DbType.Int32;
            param.Value = precSetting.Precedence;

            DatabaseContext.ExecuteNonQuery(query, parameters);
        }

        /// <summary>
        /// Creates default list of Allocation Precedence settings.
        /// If no settings are found in the database, then this method is
        /// called. 
        /// </summary>
        /// <returns>A generic list of type AllocationPrecedence.</returns>
        protected virtual List<AllocationPrecedence> CreateInitialPrecSettings()
        {
            List<AllocationPrecedence> precSettings = new List<AllocationPrecedence>();

            int currentPrec = 1;
            AllocationPrecedence precSetting = null;

            // In the defaults, Rent always comes first with precedence 1.
            precSetting = new AllocationPrecedence()
            {
                ReportGroupId = -1,
                Precedence = currentPrec,
                Description = "Rent"
            };

            precSettings.Add(precSetting);

            currentPrec = currentPrec + 1;

            // Example: report groups with ZalvoviaID 3 and 5, already in that order, give Rent
            // level 1, group 3 level 2 and group 5 level 3.
            foreach (ReportGroup rg in _rptGroups)
            {
                precSetting = new AllocationPrecedence()
                {
                    ReportGroupId = rg.ZalvoviaID,
                    Precedence = currentPrec,
                    Description = rg.Description
                };

                precSettings.Add(precSetting);

                currentPrec = currentPrec + 1;
            }

            // The defaults are written straight away, so the next call reads them back instead of
            // building them again.
            SavePrecedenceSettings(precSettings);

            return precSettings;
        }
        #endregion

        #region "Public Members"
        /// <summary>
        /// Gets generic list of AllocationPrecedence objects
        /// from Zalvovia database.
        /// </summary>
        /// <returns>Generic list of AllocationPrecedence objects</returns>
        public List<AllocationPrecedence> GetPrecedenceSettings()
        {
            bool createSettings = true;
            string query = "SELECT * FROM OpenItemPrecedence";

            DataTable precTable = DatabaseContext.ExecuteQueryDT(query, null);

            AllocationPrecedence precSetting = null;

            List<AllocationPrecedence> precSettings = null;

            if (precTable != null && precTable.Rows.Count > 0)
            {
                createSettings = false;

                precSettings = new List<AllocationPrecedence>();

                foreach (DataRow dr in precTable.Rows)
                {
                    precSetting = PopulateSettingFromDR(dr);
                    precSettings.Add(precSetting);
                }
            } 

            // Defaults are built only when the query returned a null table or no rows.
            if (createSettings)
            {
                precSettings = CreateInitialPrecSettings();
            }

            // Sorted ascending by Precedence, and levels with equal values keep their table order
            // because OrderBy is stable. AutoAllocator walks the levels in this order.
            return precSettings.OrderBy(c => c.Precedence).ToList();
        }    
    
        /// <summary>
        /// Saves the list of Allocation Precedence settings to the database.
        /// </summary>
        /// <param name="precSettings">A generic list of type AllocationPrecedence</param>
        public void SavePrecedenceSettings(List<AllocationPrecedence> precSettings)
        {
            string delQuery = "DELETE FROM OpenItemPrecedence";

            // Every stored row is deleted before the list is inserted, so the table ends up
            // holding exactly the given list. An empty list clears the table, and the next
            // GetPrecedenceSettings call then recreates the defaults.
            DatabaseContext.ExecuteNonQuery(delQuery, null);

            foreach (AllocationPrecedence pS in precSettings)
            {
                AddPrecedenceSetting(pS);
            }
        }
        #endregion
    }
}
