/*
 * Ordered list of ZalvoviaDBParameter objects. Order matters because ZalvoviaDBContext binds each
 * entry to the next ? marker in the command text. Enumeration is non-generic, so items come back
 * as object.
 */
using System.Collections.Generic;

namespace RelationsLink.Classes
{
    public class ZalvoviaDBParameters : System.Collections.IEnumerable
    {
        List<ZalvoviaDBParameter> _parameters = new List<ZalvoviaDBParameter>();

        public void Add(ZalvoviaDBParameter parameter)
        {
            this._parameters.Add(parameter);
        }
        
        /// <summary>
        /// Creates a parameter with only a name, so it has no value, DbType.String and input
        /// direction, and returns it for the caller to fill in.
        /// </summary>
        public ZalvoviaDBParameter Add(string parameterName)
        {
            ZalvoviaDBParameter parameter = new ZalvoviaDBParameter(parameterName);
            this.Add(parameter);
            return parameter;
        }
        
        public void Clear()
        {
            this._parameters.Clear();
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._parameters.GetEnumerator();
        }
        
        public int Count
        {
            get { return this._parameters.Count; }
        }

        public ZalvoviaDBParameter this[int index]
        {
            get { return this._parameters[index]; }
        }

    }
}
