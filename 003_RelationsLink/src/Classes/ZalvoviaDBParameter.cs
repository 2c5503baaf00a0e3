/*
 * Describes one command parameter (its name, value, type, direction and size) that
 * ZalvoviaDBContext copies into an OLE DB parameter. Each constructor sets more of these, and
 * anything not given keeps the defaults: input direction, DbType.String and size 0, which the
 * context treats as no size.
 */
using System;
using System.Data;

namespace RelationsLink.Classes
{
    public class ZalvoviaDBParameter
    {
        private string _name = string.Empty;
        private object _value;
        private System.Data.ParameterDirection _direction = System.Data.ParameterDirection.Input;
        private System.Data.DbType _type = System.Data.DbType.String;
        /// <summary>
        /// Zero means no explicit size is set on the provider parameter.
        /// </summary>
        private int _size;

        public ZalvoviaDBParameter(string name)
        {
            this._name = name;
        }

        /// <summary>
        /// Type stays DbType.String here, whatever the runtime type of the value.
        /// </summary>
        public ZalvoviaDBParameter(string name, object value)
        {
            this._name = name;
            this._value = value;
        }

        public ZalvoviaDBParameter(string name, DbType type, object value)
        {
            this._name = name;
            this._type = type;
            this._value = value;
        }

        public ZalvoviaDBParameter(string name, DbType type, ParameterDirection direction, object value)
        {
            this._name = name;
            this._type = type;
            this._direction = direction;
            this._value = value;
        }

        public ZalvoviaDBParameter(string name, DbType type, int size, ParameterDirection direction, object value)
        {
            this._name = name;
            this._type = type;
            this._size = size;
            this._direction = direction;
            this._value = value;
        }

        /// <summary>
        /// The name is copied to the provider parameter but does not decide binding, which follows
        /// the parameter's position in the collection.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        public int Size
        {
            get { return this._size; }
            set { this._size = value; }
        }

        public ParameterDirection Direction
        {
            get { return this._direction; }
            set { this._direction = value; }
        }

        public DbType Type
        {
            get { return this._type; }
            set { this._type = value; }
        }
    }
}
