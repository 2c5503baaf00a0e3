namespace ZalneVo.Classes
{
    #region Using
    using System.Data;
    #endregion

    /// <summary>
    /// Used to create query parameters to be used in Parameters.
    /// </summary>
    public class Parameter
    {
        #region Fields
        /// <summary>
        /// The defaults are an input String parameter with size 0; size 0 is later treated as "not
        /// set".
        /// </summary>
        private string _name = string.Empty;
        private object _value;
        private int _size;
        private ParameterDirection _direction = ParameterDirection.Input;
        private DbType _type = DbType.String;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an parameter with the specified name.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        public Parameter(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Creates a parameter with the specified name and value.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public Parameter(string name, object value)
        {
            _name = name;
            _value = value;
        }

        /// <summary>
        /// Creates a parameter with the specified name, type and value.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="type">The data type of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public Parameter(string name, DbType type, object value)
        {
            _name = name;
            _type = type;
            _value = value;
        }

        /// <summary>
        /// Creates a parameter with the specified name, type, direction and value.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="type">The data type of the parameter.</param>
        /// <param name="direction">The pameter direction.</param>
        /// <param name="value">The value of the parameter.</param>
        public Parameter(string name, DbType type, ParameterDirection direction, object value)
        {
            _name = name;
            _type = type;
            _direction = direction;
            _value = value;
        }

        /// <summary>
        /// Creates a parameter with the specified name, type, size, direction and value.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="type">The data type of the parameter.</param>
        /// <param name="size">The length of the data.</param>
        /// <param name="direction">The pameter direction.</param>
        /// <param name="value">The value of the parameter.</param>
        public Parameter(string name, DbType type, int size, ParameterDirection direction, object value)
        {
            // Size applies only when it is non-zero; PrepareCommand skips a size of 0.
            _name = name;
            _type = type;
            _size = size;
            _direction = direction;
            _value = value;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        public string Name 
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets tha value of the parameter.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets or sets the size of the parameter value.
        /// </summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Gets or sets the direction of the parameter.
        /// </summary>
        public ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Gets or sets the data type of the parameter.
        /// </summary>
        public DbType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        #endregion
    }
}
