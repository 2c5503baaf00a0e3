/*
 * Finds the Zalvovia settings folder and reads its Database Sets.xml into a list of named data
 * sets, each holding a description and a database path. The folder comes from the registry value
 * first, then the per-user application data folder, then the fixed legacy folder. When none is
 * found, the list stays empty. LoadDataSets must run before GetZalvoviaDataSetByName can return
 * anything, and each call replaces the list rather than adding to it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RelationsLink.Models;
using System.IO;

namespace RelationsLink.Classes
{
    public class ZalvoviaProductDataSets
    {
        private List<ZalvoviaDataSet> _zalvoviaDataSets;

        public ZalvoviaProductDataSets()
        {
            _zalvoviaDataSets = new List<ZalvoviaDataSet>();
        }

        private string GetZalvoviaProductSettingsPath()
        {
            string registrySettingsPath = ZalvoviaProductHelper.GetZalvoviaProductRegistrySettingsPath();
            string strSettingsPath = "";
            // A registry value of "0" is treated like a missing one and falls through to the
            // folder checks.
            if (registrySettingsPath.Length > 0 && registrySettingsPath != "0")
            {
                strSettingsPath = registrySettingsPath;
            }
            else
            {
                //check the default %appData% path
                string defaultSettingsPath = ZalvoviaProductHelper.GetZalvoviaProductDefaultSettingsPath();
                if (defaultSettingsPath.Length>0)
                {
                    strSettingsPath = defaultSettingsPath;
                }
                else
                {
                    //check the legacy path
                    string legacySettingsPath = ZalvoviaProductHelper.GetZalvoviaProductLegacySettingsPath();
                    if (legacySettingsPath.Length > 0)
                    {
                        strSettingsPath = legacySettingsPath;
                    }
                }
            }

            return strSettingsPath;
        }

        public void LoadDataSets()
        {
            _zalvoviaDataSets = new List<ZalvoviaDataSet>();
            string zalvoviaSettingsPath = GetZalvoviaProductSettingsPath();

            if (zalvoviaSettingsPath.Length > 0)
            {
                // A backslash is inserted before the file name, so the folder path is expected
                // without a trailing separator.
                string databaseSetsPath = zalvoviaSettingsPath + @"\Database Sets.xml";
                if (File.Exists(databaseSetsPath))
                {
                    XmlReader dataSetXmlReader = XmlReader.Create(databaseSetsPath);
                    try
                    {
                        while (dataSetXmlReader.Read())
                        {
                            // Each node whose qualified name is z:row becomes one data set:
                            // Description gives its name and RelationsPath its path. Setting the
                            // path also chooses Access or MSSQL.
                            if (dataSetXmlReader.Name == "z:row")
                            {
                                ZalvoviaDataSet dataSet = new ZalvoviaDataSet
                                {
                                    DataSetName = dataSetXmlReader.GetAttribute("Description"),
                                    ZalvoviaPath = dataSetXmlReader.GetAttribute("RelationsPath")
                                };
                                this._zalvoviaDataSets.Add(dataSet);
                            }
                        }
                    }
                    finally
                    {
                        dataSetXmlReader.Close();
                    }
                }
            }
        }

        public ZalvoviaDataSet GetZalvoviaDataSetByName(string dataSetName)
        {
            ZalvoviaDataSet zalvoviaDS = null;
            if (this._zalvoviaDataSets != null && this._zalvoviaDataSets.Count > 0)
            {
                foreach (ZalvoviaDataSet ds in this._zalvoviaDataSets)
                {
                    // The match is trimmed and case-insensitive, so " Main " finds "main". The
                    // first match wins, and null means no match. A null name on either side
                    // throws.
                    if (ds.DataSetName.Trim().ToLower() == dataSetName.Trim().ToLower())
                    {
                        zalvoviaDS = ds;
                        break;
                    }
                }
            }
            return zalvoviaDS;
        }

        public List<ZalvoviaDataSet> ZalvoviaDataSets
        {
            get { return _zalvoviaDataSets; }
        }
       
    }
}
