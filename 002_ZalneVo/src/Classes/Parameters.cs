namespace ZalneVo.Classes
{
    #region Using
    using System.Collections;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// A collection of Parameter objects to be used in queries.
    /// </summary>
    public class Parameters : IEnumerable
    {
        #region Fields
        /// <summary>
        /// List of parameter objects.
        /// </summary>
        List<Parameter> _parameters = new List<Parameter>();
        #endregion

        #region Methods
        /// <summary>
        /// Add an parameter object to _parameters.
        /// </summary>
        /// <param name="parameter">The object to add.</param>
        public void Add(Parameter parameter)
        {
            // Parameter names are not checked for duplicates. OLE DB binds by position, so the
            // order of Add calls must match the query's placeholders.
            _parameters.Add(parameter);
        }

        /// <summary>
        /// Create a new parameter, add to _parameters and return object.
        /// </summary>
        /// <param name="parameterName">The name of the param object to create.</param>
        /// <returns>The newly created object.</returns>
        public Parameter Add(string parameterName)
        {
            // Returns the new object so the caller can set its value and type afterward.
            Parameter newParameter = new Parameter(parameterName);
            Add(newParameter);
            return newParameter;
        }

        /// <summary>
        /// Clears _parameters.
        /// </summary>
        public void Clear()
        {
            _parameters.Clear();
        }

        /// <summary>
        /// Enumerates in insertion order, which is the order the parameters are bound in.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the amount of items in the collection.
        /// </summary>
        public int Count
        {
            get { return _parameters.Count; }
        }

        /// <summary>
        /// Gets the item as the specified index.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        /// <returns>The item at the specified index.</returns>
        public Parameter this[int index]
        {
            // An index out of range throws ArgumentOutOfRangeException from the list.
            get { return _parameters[index]; }
        }
        #endregion
    }
}
