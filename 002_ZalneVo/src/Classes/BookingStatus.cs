/*
 * Booking statuses; Booking sets one from a single-letter indicator, and GetStatusDesc turns each
 * into display text, with None shown as Invalid.
 */
namespace ZalneVo.Classes
{
    #region Using
    #endregion

    /// <summary>
    /// Enumerates booking status indicators.
    /// </summary>
    public enum BookingStatus
    {
        None = -1,
        Cancelled = 0,
        Provisional,
        Confirmed,
        ResStart,
        ResEnd,
        NonRev,
        OnNotice,
        Suspended,
        PartPaid,
        Paid,
        SupplierPaid,
    }
}
