/*
 * Plain data holder that pairs an ID and a ZalvoviaID with a description.
 */
namespace ZalneVo.Classes
{
    public class ReportGroup
    {
        #region Properties
        public int ID { get; set; }
        public int ZalvoviaID { get; set; }
        public string Description { get; set; }
        #endregion
    }
}
