/*
 * Holds one row of the AdditionalEmail table as DB reads it. The class is marked AutoDual, so COM
 * clients get a dual class interface over its properties.
 */
using System.Runtime.InteropServices;

namespace RelationsLink.Classes
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AdditionalValues
    {
        public int Number { get; set; }
        public string Email { get; set; }
        public string Person { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// Text form of the table's boolean Cust column, so "True" for customer rows and "False"
        /// for supplier rows.
        /// </summary>
        public string Cust { get; set; }
        public string LinkCode { get; set; }
        public string Cell { get; set; }
        public string Remarks { get; set; }
        public bool Default { get; set; }
        public string IdNumber { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public bool SendEmail { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Address5 { get; set; }



    }
}
