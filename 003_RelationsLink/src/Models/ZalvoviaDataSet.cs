/*
 * Pairs a data set name with a database path and derives the database type from that path. Until a
 * path is set, the name and path are empty strings and the type defaults to MSSQL.
 */
using System;
using System.Linq;

namespace RelationsLink.Models
{
    public class ZalvoviaDataSet
    {
        private string _dataSetName;
        private string _zalvoviaPath;
        private EnumZalvoviaDatabaseType _databaseType;

        public ZalvoviaDataSet()
        {
            _dataSetName = "";
            _zalvoviaPath = "";
            _databaseType = EnumZalvoviaDatabaseType.MSSQL;
        }
        public string DataSetName
        {
            get { return _dataSetName; }
            set { _dataSetName = value; }
        }
        public string ZalvoviaPath
        {
            get { return _zalvoviaPath; }
            set {
                _zalvoviaPath = value;
                // The test is case-sensitive: a path containing "SQL" is read as an MSSQL
                // connection string, and anything else, such as C:\Data\rel.mdb, as an Access
                // file. Setting null throws.
                if (_zalvoviaPath.Contains("SQL"))
                {
                    _databaseType = EnumZalvoviaDatabaseType.MSSQL;
                }
                else
                {
                    _databaseType = EnumZalvoviaDatabaseType.Access;
                }
            }
        }
        public EnumZalvoviaDatabaseType ZalvoviaDatabaseType
        {
            get { return _databaseType; }
        }
    }

    public enum EnumZalvoviaDatabaseType
    {
        Access = 0,
        MSSQL = 1
    }
}
