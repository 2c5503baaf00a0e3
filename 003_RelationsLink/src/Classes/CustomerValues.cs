/*
 * Holds the CustCode and IdNumber pair that DB reads from CustomerDetails, exposed to COM clients.
 */
using System.Runtime.InteropServices;

namespace RelationsLink.Classes
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomerValues
    {
        public string CustCode { get; set; }
        public string IdNumber { get; set; }
    }
}
