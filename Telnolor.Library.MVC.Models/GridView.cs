using System.Data;
using Telnolor.Library.Data;
using Telnolor.Library.Data.Extends;

namespace Telnolor.Library.MVC.Models
{
    /// <summary>
    /// One page of a table's rows, read through Proc_Sys_Paging; Mod.config sets its members.
    /// </summary>
    public class GridView : IData, IPager, IExecute
    {
        public string Table { get; set; }

        /// <summary>
        /// The columns after Key, each behind a comma: ",Name,Role".
        /// </summary>
        public string Field { get; set; }

        public string Where { get; set; }

        public string Order { get; set; }

        public string Key { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public int PageCount { get; set; }

        public DataTable Data { get; set; }

        public void Execute(Database db)
        {
            Data = DataExtends.Pager(db, this, this);
        }
    }
}
