/*
 * COM-visible entry point that looks up a named Zalvovia data set and queries its AdditionalEmail
 * and CustomerDetails tables. Initialize reloads the data set list from the settings folder and,
 * when the name is found, creates a ZalvoviaDBContext for it. Every query method goes through one
 * of two private readers that turn DataTable rows into AdditionalValues or CustomerValues objects
 * inside an ArrayList. Before a successful Initialize the context is null, and queries return an
 * empty list instead of throwing. Database errors come back as exceptions from the context.
 */
using System;
using System.Collections;
using RelationsLink.Classes;
using RelationsLink.Models;
using RelationsLink.Interfaces;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.OleDb;

namespace RelationsLink
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DB:iDB
    {
        private ZalvoviaDataSet _zalvoviaDataSet;
        private ZalvoviaDBContext _zalvoviaDBContext;

        /// <summary>
        /// A fresh ZalvoviaProductDataSets is loaded on every call, so changes to Database Sets.xml
        /// are picked up on the next Initialize. An unknown name leaves _zalvoviaDataSet null.
        /// </summary>
        private void GetZalvoviaDataSet(string dataSetName)
        {
            ZalvoviaProductDataSets dataSetHandler = new ZalvoviaProductDataSets();
            dataSetHandler.LoadDataSets();
            _zalvoviaDataSet = dataSetHandler.GetZalvoviaDataSetByName(dataSetName);
        }

        private ArrayList GetCustomerIdByQuery(string query, ZalvoviaDBParameters parameters = null)
        {
            ArrayList custIdNO = new ArrayList();
            if (_zalvoviaDBContext == null)
            {
                return custIdNO;
            }
            // Every result must include the CustCode and IdNumber columns; DBNull values in them
            // become empty strings.
            DataTable dataTable = _zalvoviaDBContext.ExecuteQueryDT(query, parameters);
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow row in dataTable.Rows) 
                {
                    CustomerValues cust = new CustomerValues();
                    cust.CustCode = (row["CustCode"] != DBNull.Value) ? row["CustCode"].ToString() : "";
                    cust.IdNumber = (row["IdNumber"] != DBNull.Value) ? row["IdNumber"].ToString() : "";
                    custIdNO.Add(cust);
                }
            }
            return custIdNO;
        }

        private ArrayList GetAdditionalValuesByQuery(string query, ZalvoviaDBParameters parameters = null)
        {
            ArrayList addValuesList = new ArrayList();

            if (_zalvoviaDBContext != null)
            {
                DataTable dataTable = _zalvoviaDBContext.ExecuteQueryDT(query, parameters);
                if (dataTable.Rows.Count > 0)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        AdditionalValues addValues = new AdditionalValues();

                        // Number has no DBNull check, so Convert.ToInt32 throws when Number is
                        // null. The other text columns map DBNull to "" and the two flags map it
                        // to false.
                        addValues.Number = Convert.ToInt32(row["Number"]);
                        addValues.Email = (row["Email"] != DBNull.Value) ? row["Email"].ToString() : "";
                        addValues.Person = (row["Person"] != DBNull.Value) ? row["Person"].ToString() : "";
                        addValues.Position = (row["Position"] != DBNull.Value) ? row["Position"].ToString() : "";
                        // Cust is a boolean column, so ToString gives "True" or "False" here.
                        addValues.Cust = (row["Cust"] != DBNull.Value) ? row["Cust"].ToString() : "";
                        addValues.LinkCode = (row["LinkCode"] != DBNull.Value) ? row["LinkCode"].ToString() : "";
                        addValues.Cell = (row["Cell"] != DBNull.Value) ? row["Cell"].ToString() : "";
                        addValues.Remarks = (row["Remarks"] != DBNull.Value) ? row["Remarks"].ToString() : "";
                        addValues.Default = (row["Default"] != DBNull.Value) ? Convert.ToBoolean(row["Default"]) : false;
                        addValues.IdNumber = (row["IdNumber"] != DBNull.Value) ? row["IdNumber"].ToString() : "";
                        addValues.Telephone = (row["Telephone"] != DBNull.Value) ? row["Telephone"].ToString() : "";
                        addValues.Fax = (row["Fax"] != DBNull.Value) ? row["Fax"].ToString() : "";
                        addValues.SendEmail = (row["SendEmail"] != DBNull.Value) ? Convert.ToBoolean(row["SendEmail"]) : false;
                        addValues.Address1 = (row["Address1"] != DBNull.Value) ? row["Address1"].ToString() : "";
                        addValues.Address2 = (row["Address2"] != DBNull.Value) ? row["Address2"].ToString() : "";
                        addValues.Address3 = (row["Address3"] != DBNull.Value) ? row["Address3"].ToString() : "";
                        addValues.Address4 = (row["Address4"] != DBNull.Value) ? row["Address4"].ToString() : "";
                        addValues.Address5 = (row["Address5"] != DBNull.Value) ? row["Address5"].ToString() : "";

                        addValuesList.Add(addValues);
                    }
                }
            }
            
            return addValuesList;
        }

        /// <summary>
        /// If the name is not found, no new context is made, so any context from an earlier
        /// successful call stays in use.
        /// </summary>
        public void Initialize(string dataSetName)
        {
            this.GetZalvoviaDataSet(dataSetName);
            if (_zalvoviaDataSet!=null)
            {
                _zalvoviaDBContext = new ZalvoviaDBContext();
                _zalvoviaDBContext.Initialize(_zalvoviaDataSet);
            }
        }

        public ArrayList GetAllCustAdditionalValues()
        {
            ZalvoviaDBParameters parameters = new ZalvoviaDBParameters();
            // OLE DB binds the ? marker by position, and the @Cust name is only a label. Cust =
            // true selects customer rows.
            string query = "SELECT * FROM AdditionalEmail WHERE Cust = ?";
            parameters.Add(new ZalvoviaDBParameter("@Cust", DbType.Boolean, true));

            return GetAdditionalValuesByQuery(query, parameters);
        }

        public ArrayList GetAllSuppAdditionalValues()
        {
            ZalvoviaDBParameters parameters = new ZalvoviaDBParameters();
            // Same query as the customer version but with Cust = false, which selects supplier
            // rows.
            string query = "SELECT * FROM AdditionalEmail WHERE Cust = ?";
            parameters.Add(new ZalvoviaDBParameter("@Cust", DbType.Boolean, false));

            return GetAdditionalValuesByQuery(query, parameters);
        }

        public ArrayList GetCustAdditionalValuesByCode(string Code)
        {
            ZalvoviaDBParameters parameters = new ZalvoviaDBParameters();
            // Parameters are added in the order of the ? markers, Cust first and LinkCode second.
            // Swapping the Add calls would bind the code to the boolean marker.
            string query = "SELECT * FROM AdditionalEmail WHERE Cust = ? AND LinkCode = ?";
            parameters.Add(new ZalvoviaDBParameter("@Cust", DbType.Boolean, true));
            parameters.Add(new ZalvoviaDBParameter("@LinkCode", DbType.String, Code));
            return GetAdditionalValuesByQuery(query, parameters);
        }

        public ArrayList GetSuppAdditionalValuesByCode(string Code)
        {
            ZalvoviaDBParameters parameters = new ZalvoviaDBParameters();
            // Supplier rows for one code: Cust = false, then LinkCode, in marker order.
            string query = "SELECT * FROM AdditionalEmail WHERE Cust = ? AND LinkCode = ?";
            parameters.Add(new ZalvoviaDBParameter("@Cust", DbType.Boolean, false));
            parameters.Add(new ZalvoviaDBParameter("@LinkCode", DbType.String, Code));
            return GetAdditionalValuesByQuery(query, parameters);
        }

        public ArrayList GetCustSuppAdditionalValuesCustom(string WhereClause)
        {
            // The argument is appended after the table name with one space, so it must start with
            // its own keyword, for example "WHERE LinkCode = 'A1'". An empty string returns every
            // row.
            string query = "SELECT * FROM AdditionalEmail " + WhereClause;

            return GetAdditionalValuesByQuery(query, null);
        }

        public ArrayList GetAllCustIDNumbers()
        {
            // With no parameters, every CustomerDetails row is returned.
            string query = "SELECT CustCode, IdNumber FROM CustomerDetails";
            return GetCustomerIdByQuery(query);
        }

        public ArrayList GetCustIdNumberByCode(string Code)
        {
            ZalvoviaDBParameters parameters = new ZalvoviaDBParameters();
            // Returns a list even for one code, which is empty when no row has that CustCode.
            string query = "SELECT CustCode, IdNumber FROM CustomerDetails WHERE CustCode = ?";
            parameters.Add(new ZalvoviaDBParameter("@CustCode", DbType.String, Code));
            return GetCustomerIdByQuery(query, parameters);
        }

    }
}
