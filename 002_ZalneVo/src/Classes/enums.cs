/*
 * Holds enumerations for registry root hives, an interface type choice and transaction kinds.
 */
namespace ZalneVo.Classes
{
    public enum RegMainKey
    {
        CLASSES_ROOT,
        CURRENT_USER,
        LOCAL_MACHINE,
        USERS,
        CURRENT_CONFIG
    }

    public enum TPInterfaceType
    {
        Zalvovia,
        Pastel,
        Evolution
    }

    public enum TransactionType
    {
        /// <summary>
        /// At -1, None leaves Sales at 0, with later members counting up: Departure is 1, Receipt
        /// is 16.
        /// </summary>
        None = -1,
        Sales,
        Departure,
        Account,
        DepositPaid,
        DepositRaised,
        DepositApplied,
        DepositRefunded,
        Payout,
        UnallocatedFunds,
        PaymentReversal,
        NegativeReceipts,
        CompositeReceipt,
        SupplierPayment,
        ChargeRefund,
        DepositForfeit,
        SupplierPayout,
        Receipt
    }
}
