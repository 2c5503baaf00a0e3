/*
 * COM-facing contract that DB implements. Initialize must be called with a data set name before
 * the query methods return rows.
 */
using System.Collections;

namespace RelationsLink.Interfaces
{
    public interface iDB
    {
        ArrayList GetAllCustAdditionalValues();
        ArrayList GetAllSuppAdditionalValues();
        ArrayList GetCustAdditionalValuesByCode(string Code);
        ArrayList GetSuppAdditionalValuesByCode(string Code);
        ArrayList GetCustSuppAdditionalValuesCustom(string WhereClause);
        ArrayList GetAllCustIDNumbers();
        ArrayList GetCustIdNumberByCode(string Code);
        void Initialize(string dataSetName);
    }
}
