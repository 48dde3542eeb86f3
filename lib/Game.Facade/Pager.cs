using System.Data;
using Game.Kernel;
using Game.Stubs;

namespace Game.Facade
{
    /// <summary>
    /// 分页查询: 第 pageIndex 页 (从 1 起), 每页 pageSize 行
    /// </summary>
    internal static class Pager
    {
        internal static PagerSet GetPagerSet(string table, string where, string orderBy, int pageIndex, int pageSize, params object[] values)
        {
            object[] paged = new object[values.Length + 2];
            values.CopyTo(paged, 0);
            paged[values.Length] = pageSize;
            paged[values.Length + 1] = (pageIndex - 1) * pageSize;
            string limit = string.Format(" LIMIT @p{0} OFFSET @p{1}", values.Length, values.Length + 1);
            DataSet set = new DataSet();
            set.Tables.Add(SqlServer.Query("SELECT * FROM " + table + " " + where + " " + orderBy + limit, paged));
            int count = System.Convert.ToInt32(SqlServer.Scalar("SELECT COUNT(*) FROM " + table + " " + where, values));
            return new PagerSet { PageSet = set, RecordCount = count };
        }
    }
}
