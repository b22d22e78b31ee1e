/*
 * A parameter list whose two-argument Add builds an input-direction parameter from a name and
 * value.
 */
using System.Collections.Generic;
using System.Data;

namespace Telnolor.Library.Data
{
    public class ODBParameterCollection : List<ODBParameter>
    {
        public void Add(string name, object value)
        {
            Add(new ODBParameter(name, value, ParameterDirection.Input));
        }
    }
}
