// Stand-in for the third-party accounting SDK (namespace AlreRia) that reaches Pastel and
// Evolution: it is not served and can't be had here. Only the members that ZalneVo calls. Its
// serial and auth-code licence always refuses, so no connection is made and no customer is loaded.
using System.Collections;
using System.Collections.Generic;

namespace AlreRia
{
    public enum EnumEvoBranchFilter
    {
        GlobalOnly,
        GlobalAndBranchOnly
    }

    public class PastelEvolutionConnector
    {
        public string CompanyConnString { get; set; }
        public string CompanyDBName { get; set; }
        public string EvoCommonConnString { get; set; }
        public string EvoCommonDBName { get; set; }
        public bool SetEvoBranch { get; set; }
        public int BranchID { get; set; }

        /// <summary>
        /// Returns "" on success, else the reason; the licence always refuses here.
        /// </summary>
        public string ConnectPastelEvolution(string serialNumber, string authCode)
        {
            return "The accounting SDK licence was refused: the serial number and auth code are not valid.";
        }

        public void ConnectEvvaTixEVO()
        {
        }
    }

    public class Customer
    {
        public string Number { get; private set; }
        public string Description { get; private set; }

        public void SetAuthCode(string authCode)
        {
        }

        public void SetDataPath(string dataPath)
        {
        }

        /// <summary>
        /// Loads nothing: the licence refuses, so Number stays unset.
        /// </summary>
        public void LoadFromID(string number)
        {
        }
    }

    public class Customers : IEnumerable
    {
        private readonly List<Customer> _customers = new List<Customer>();

        public void SetAuthCode(string authCode)
        {
        }

        public void SetDataPath(string dataPath)
        {
        }

        public void SetEvoBranchContext(EnumEvoBranchFilter filter, int branchId)
        {
        }

        /// <summary>
        /// Loads nothing: the licence refuses.
        /// </summary>
        public void LoadAllCustomers()
        {
        }

        /// <summary>
        /// Loads nothing: the licence refuses.
        /// </summary>
        public void LoadAllMinimalEVO()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return _customers.GetEnumerator();
        }
    }
}
