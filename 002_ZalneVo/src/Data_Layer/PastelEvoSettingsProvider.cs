/*
 * Reads the stored connection and branch settings for the Evolution interface from the
 * PastelEvoSettings table into a PastelEvoSettings object. It returns null when the query gives a
 * null table or no rows.
 */
namespace ZalneVo.Data_Layer
{
    using ZalneVo.Classes;
    using System.Data;

    public class PastelEvoSettingsProvider
    {
        /// <summary>
        /// Loads the pastel Evolution settings from the database.
        /// </summary>
        /// <returns>PastelEvoSettings class containing the loaded 
        /// settings, if there are any.</returns>
        public PastelEvoSettings GetCurrentDBEvoSettings()
        {
            PastelEvoSettings settings = null;

            DataTable settingsTable = DatabaseContext.ExecuteQueryDT("SELECT * FROM PastelEvoSettings", null);

            // Only the first row is used and any further rows are ignored. Every column named
            // below must exist in the table, or indexing the row throws.
            if (settingsTable != null && settingsTable.Rows.Count > 0)
            {
                settings = new PastelEvoSettings();

                settings.Server = settingsTable.Rows[0]["ServerName"].ToString();
                settings.UserID = settingsTable.Rows[0]["ServerUser"].ToString();
                settings.Password = settingsTable.Rows[0]["ServerPass"].ToString();
                settings.EvolutionDB = settingsTable.Rows[0]["EvolutionDBName"].ToString();
                settings.Serial = settingsTable.Rows[0]["Serial"].ToString();
                settings.AuthKey = settingsTable.Rows[0]["AuthKey"].ToString();
                settings.UseDefaultEvoCommon = TryParseHelper.TryParseBool(settingsTable.Rows[0]["UseDefaultEvoCommon"].ToString());
                settings.CommonServer = settingsTable.Rows[0]["CommonServerName"].ToString();
                settings.CommonUserID = settingsTable.Rows[0]["CommonServerUser"].ToString();
                settings.CommonPassword = settingsTable.Rows[0]["CommonServerPass"].ToString();
                settings.CommonDBName = settingsTable.Rows[0]["CommonDBName"].ToString();
                settings.BranchID = TryParseHelper.TryParseInt(settingsTable.Rows[0]["EvoBranchID"].ToString());
                // Exists is set only here, so any settings object this method returns has it set
                // to true.
                settings.Exists = true;
            }

            settingsTable = null;

            return settings;
        }
    }
}
