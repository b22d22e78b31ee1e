namespace Telnolor.Library.Data.Extends {
    /// <summary>
    /// Nothing here ties PageCount to PageSize; each is set independently.
    /// </summary>
    public interface IPager {
        /// <summary>
        /// 当前页面大小
        /// </summary>
        int PageSize { get; set; }
        /// <summary>
        /// 当前所在页码
        /// </summary>
        int PageIndex { get; set; }
        /// <summary>
        /// 总共有多少页
        /// </summary>
        int PageCount { get; set; }
    }
}
