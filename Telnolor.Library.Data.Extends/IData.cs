namespace Telnolor.Library.Data.Extends {
    /// <summary>
    /// Holds table, field, condition and sort pieces; Field has no setter, so only implementers
    /// decide it.
    /// </summary>
    public interface IData {
        /// <summary>
        /// 表名
        /// </summary>
        string Table { get; set; }
        /// <summary>
        /// 字段
        /// </summary>
        string Field { get; }
        /// <summary>
        /// 条件
        /// </summary>
        string Where { get; set; }
        /// <summary>
        /// 排序方法
        /// </summary>
        string Order { get; set; }

        string Key { get; set; }
    }
}
