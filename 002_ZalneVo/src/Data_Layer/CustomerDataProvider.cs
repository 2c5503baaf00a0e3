namespace ZalneVo.Data_Layer
{
    #region "Using Directives"
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AlreRia;
    using ZalneVo.Classes;

    using System.Data;
    #endregion

    /// <summary>
    /// Reads customers either from the local CustomerMaster table or through the accounting SDK,
    /// chosen by ZalvoviaApp.InterfaceType at call time. The list in _customers is replaced on every
    /// load, never merged.
    /// </summary>
    public class CustomerDataProvider
    {
        #region "Class Members"
        /// <summary>
        /// List of customers that are loaded from the Zalvovia or
        /// Pastel database.
        /// </summary>
        List<OICustomer> _customers;

        #endregion

        #region "Class Methods"
        /// <summary>
        /// Loads all the Customers that are in Pastel accounting.
        /// </summary>
        private void LoadPastelCustomers()
        {
            // A fresh list is made before any SDK call, so a failure part-way leaves an empty or
            // partial list rather than the previous load.
            _customers = new List<OICustomer>();

            Customers customers = new Customers();
            customers.SetAuthCode(ZalvoviaApp.AlreRiaAuthKey);
            customers.SetDataPath(ZalvoviaApp.AppPastelPath);

            // Evolution installs need a branch context set before loading; other interface types
            // load the full customer set without one.
            if (ZalvoviaApp.InterfaceType == TPInterfaceType.Evolution)
            {
                // A branch ID of 0 means no branch, so only global customers are loaded; any other
                // ID also includes customers of that branch.
                if (ZalvoviaApp.EvoBranchID != 0)
                {
                    customers.SetEvoBranchContext(EnumEvoBranchFilter.GlobalAndBranchOnly, ZalvoviaApp.EvoBranchID);   
                }
                else
                {
                    customers.SetEvoBranchContext(EnumEvoBranchFilter.GlobalOnly, 0);
                }
                
                customers.LoadAllMinimalEVO();
            }
            else
            {
                customers.LoadAllCustomers();    
            }

            // Only number and description are copied across, so callers never depend on SDK object
            // lifetimes.
            foreach (Customer customer in customers)
            {
                OICustomer c = new OICustomer()
                {
                    Code = customer.Number,
                    Description = customer.Description
                };

                _customers.Add(c);
            }

            customers = null;
        }

        /// <summary>
        /// Loads all the Customers that are in the Zalvovia database.
        /// </summary>
        private void LoadZalvoviaCustomers()
        {
            _customers = new List<OICustomer>();

            // A null table is treated the same as no rows: the method leaves an empty list, never
            // null.
            DataTable custTable = ZalneVo.Classes.DatabaseContext.ExecuteQueryDT("SELECT Number, Description FROM CustomerMaster", null);

            if (custTable != null)
            {
                OICustomer c;

                foreach (DataRow dr in custTable.Rows)
                {
                    c = new OICustomer()
                    {
                        Code = dr["Number"].ToString(),
                        Description = dr["Description"].ToString()
                    };

                    _customers.Add(c);
                }
            }

            custTable = null;
        }

        /// <summary>
        /// Loads a customer from Pastel accounting with the specified
        /// customer code.
        /// </summary>
        /// <param name="code">a string which represents the 
        /// code of the customer.</param>
        private OICustomer LoadPastelCustomer(string code)
        {
            Customer customer = new Customer();
            customer.SetAuthCode(ZalvoviaApp.AlreRiaAuthKey);
            customer.SetDataPath(ZalvoviaApp.AppPastelPath);
            customer.LoadFromID(code);

            OICustomer oiCust = null;

            // LoadFromID is followed by a number check because a missing code is detected by the
            // loaded number not matching, in which case null is returned.
            if (customer != null && customer.Number == code)
            {
                oiCust = new OICustomer()
                {
                    Code = customer.Number,
                    Description = customer.Description
                };
            }

            customer = null;

            return oiCust;
        }

        /// <summary>
        /// Loads a customer from Zalvovia with the specified customer code.
        /// </summary>
        /// <param name="code">a string which represents the
        /// code of the customer.</param>
        private OICustomer LoadZalvoviaCustomer(string code)
        {
            // The single placeholder is positional; the parameter name is only a label, so the
            // order of Add calls is what binds the value.
            string query = "SELECT Number, Description FROM CustomerMaster WHERE Number = ?";
            ZalneVo.Classes.Parameters parameters = new ZalneVo.Classes.Parameters();
            ZalneVo.Classes.Parameter param = parameters.Add("@CustCode");
            param.Direction = ParameterDirection.Input;
            param.Type = DbType.String;
            param.Value = code;

            DataTable custTable = ZalneVo.Classes.DatabaseContext.ExecuteQueryDT(query, parameters);

            OICustomer c = null;

            // Exactly one row is required; zero rows or duplicate numbers both yield null.
            if (custTable != null && custTable.Rows.Count == 1)
            {
                DataRow r = custTable.Rows[0];

                c = new OICustomer()
                {
                    Code = r["Number"].ToString(),
                    Description = r["Description"].ToString()
                };
            }

            custTable = null;

            return c;
        }
        #endregion

        #region "Public Members"
        /// <summary>
        /// Loads all Customers either from Zalvovia or Pastel.
        /// </summary>
        /// <returns>a list of type OICustomer.</returns>
        public List<OICustomer> LoadAllCustomers()
        {
            // Only the Zalvovia interface type reads the local table; every other type, Evolution
            // included, goes through the SDK.
            if (ZalvoviaApp.InterfaceType == TPInterfaceType.Zalvovia)
            {
                LoadZalvoviaCustomers();
            }
            else
            {
                LoadPastelCustomers();
            }

            return _customers;
        }

        /// <summary>
        /// Loads a customer either from Zalvovia or Pastel with a specified
        /// code.
        /// </summary>
        /// <param name="code">is a string that represents the code of
        /// the customer.</param>
        /// <returns>a OICustomer object.</returns>
        public OICustomer LoadCustomerByCode(string code)
        {
            OICustomer c;

            if (ZalvoviaApp.InterfaceType == TPInterfaceType.Zalvovia)
            {
                c = LoadZalvoviaCustomer(code);
            }
            else
            {
                c = LoadPastelCustomer(code);
            }

            return c;
        }
        #endregion
    }
}
