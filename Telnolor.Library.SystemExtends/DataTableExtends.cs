/*
 * Converts a DataTable into a JSON array string by building one name-to-value dictionary per row
 * and serializing the list with Json.NET.
 */
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace Telnolor.Library.SystemExtends
{
    public static class DataTableExtends
    {
        /// <summary>
        /// 将DataTable转成Json
        /// </summary>
        public static string ToJson(this DataTable data)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (DataRow row in data.Rows)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (DataColumn col in data.Columns)
                {
                    // Keys come from column names, which a DataTable keeps unique, so Add does not
                    // meet a duplicate key.
                    result.Add(col.ColumnName, row[col.ColumnName]); 
                }
                list.Add(result);
            }
            // A table with no rows yields the empty array "[]".
            return JsonConvert.SerializeObject(list);
        }
    }
}
