/*
 * A named command parameter. Name and Direction are fixed at construction, and only Value can be
 * set, so Database can write an output result back into it.
 */
using System.Data;

namespace Telnolor.Library.Data
{
    public class ODBParameter
    {
        public ODBParameter(string name, object value, ParameterDirection direction)
        {
            Name = name;
            Value = value;
            Direction = direction;
        }

        public string Name { get; }

        public object Value { get; set; }

        public ParameterDirection Direction { get; }
    }
}
