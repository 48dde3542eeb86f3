using System.Collections.Generic;
using System.Data;

namespace Game.Kernel
{
    /// <summary>
    /// 业务操作的结果
    /// </summary>
    public class Message
    {
        public bool Success { get; set; }
        public string Content { get; set; }
        public List<object> EntityList { get; } = new List<object>();
    }

    /// <summary>
    /// 分页结果: PageSet.Tables[0] 为当前页的数据
    /// </summary>
    public class PagerSet
    {
        public DataSet PageSet { get; set; }
        public int RecordCount { get; set; }
    }
}
