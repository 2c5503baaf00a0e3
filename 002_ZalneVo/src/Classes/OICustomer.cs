namespace ZalneVo.Classes
{
    /// <summary>
    /// Contains information about the custmomer.
    /// </summary>
    public class OICustomer 
    {
        #region Properties
        /// <summary>
        /// The customer code.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// The description of the customer.
        /// </summary>
        public string Description { get; set; }
        #endregion
    }
}
