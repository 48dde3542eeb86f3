using System;
using System.Collections.Generic;
using System.Data;
using Game.Entity.GameWeb;
using Game.Kernel;
using Game.Stubs;

namespace Game.Facade
{
    /// <summary>
    /// 网站库的业务: 游戏规则与新闻
    /// </summary>
    public class GameWebFacade
    {
        private const string RulesSql = "SELECT r.KindName, r.ImgRuleUrl, r.ImgIndexUrl, r.HelpIntro, r.HelpRule, t.TypeName, t.TypeID " +
            "FROM GameRulesInfo r LEFT JOIN GameKindItem k ON k.KindID = r.KindID LEFT JOIN GameTypeItem t ON t.TypeID = k.TypeID WHERE r.KindID=@p0";

        public PagerSet GetGameRulesList(int pageIndex, int pageSize, string where, string orderBy)
        {
            return Pager.GetPagerSet("GameRulesInfo", where, orderBy, pageIndex, pageSize);
        }

        /// <summary>
        /// 某类新闻中最新的 top 条
        /// </summary>
        public IList<GameIssueInfo> GetTopIssueList(int top, string type)
        {
            List<GameIssueInfo> list = new List<GameIssueInfo>();
            foreach (DataRow row in SqlServer.Query("SELECT * FROM GameIssueInfo WHERE IssueType=@p0 ORDER BY CollectDate DESC, IssueID DESC LIMIT @p1", type, top).Rows)
            {
                list.Add(new GameIssueInfo
                {
                    IssueID = Convert.ToInt32(row["IssueID"]),
                    IssueTitle = Convert.ToString(row["IssueTitle"]),
                    IssueContent = Convert.ToString(row["IssueContent"]),
                    IssueType = Convert.ToString(row["IssueType"]),
                    CollectDate = Convert.ToDateTime(row["CollectDate"])
                });
            }
            return list;
        }

        /// <summary>
        /// 游戏规则, 连同游戏所属的类型
        /// </summary>
        public GameRulesInfo GetGameRulesInfo(int kindID)
        {
            return Rules(RulesSql, kindID);
        }

        /// <summary>
        /// 首页用的游戏帮助: 未禁用的规则
        /// </summary>
        public GameRulesInfo GetGameHelpForIndex(int kindID)
        {
            return Rules(RulesSql + " AND r.Nullity = 0", kindID);
        }

        private static GameRulesInfo Rules(string sql, int kindID)
        {
            DataTable table = SqlServer.Query(sql, kindID);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new GameRulesInfo
            {
                KindName = Convert.ToString(row["KindName"]),
                ImgRuleUrl = Convert.ToString(row["ImgRuleUrl"]),
                ImgIndexUrl = Convert.ToString(row["ImgIndexUrl"]),
                HelpIntro = Convert.ToString(row["HelpIntro"]),
                HelpRule = Convert.ToString(row["HelpRule"]),
                TypeName = Convert.ToString(row["TypeName"]),
                TypeId = row["TypeID"] == DBNull.Value ? 0 : Convert.ToInt32(row["TypeID"])
            };
        }
    }
}
