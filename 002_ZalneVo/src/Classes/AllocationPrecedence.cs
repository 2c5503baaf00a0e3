namespace ZalneVo.Classes
{
    public class AllocationPrecedence
    {
        /// <summary>
        /// Id of precedence setting.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Report Group Id of precedence setting
        /// </summary>
        public int ReportGroupId { get; set; }
        
        /// <summary>
        /// Report Group description 
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Precedence of setting.
        /// </summary>
        public int Precedence { get; set; }
    }
}
