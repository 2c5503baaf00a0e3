using CaldeZo.Models;
using System;
using System.Runtime.InteropServices;

namespace CaldeZo.Interfaces
{
    /// <summary>
    /// This interface is dispatch-only for COM, so late-bound callers reach members by DispId. Keep
    /// each number fixed when adding or renaming properties.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXeroTenantModel
    {
        [DispId(1)]
        string XeroTenantID { get; set; }
        [DispId(2)]
        string ClientID { get; set; }
        [DispId(3)]
        string TenantType { get; set; }
        [DispId(4)]
        string TenantName { get; set; }
        [DispId(5)]
        DateTime CreatedDateUTC { get; set; }
        [DispId(6)]
        DateTime UpdatedDateUTC { get; set; }
        [DispId(7)]
        string NextSupplierBillNum { get; set; }
        [DispId(8)]
        string NextSupplierDebitNoteNum { get; set; }
        [DispId(9)]
        bool Active { get; set; }
        [DispId(10)]
        string LegalName { get; set; }
        /// <summary>
        /// Enums cross COM as their integer values, so renumbering the enum changes what callers
        /// receive.
        /// </summary>
        [DispId(11)]
        EnumXeroOrganizationType OrganizationType { get; set; }
        [DispId(12)]
        string BaseCurrency { get; set; }
        [DispId(13)]
        string CountryCode { get; set; }
        [DispId(14)]
        bool IsDemoCompany { get; set; }
        [DispId(15)]
        string LineOfBusiness { get; set; }
        [DispId(16)]
        EnumXeroOrganizationClass Subscription { get; set; }
    }
}
