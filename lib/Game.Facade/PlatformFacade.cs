using System;
using System.Collections.Generic;
using System.Data;
using Game.Entity.Platform;
using Game.Stubs;

namespace Game.Facade
{
    /// <summary>
    /// 平台库的业务: 游戏类型与游戏
    /// </summary>
    public class PlatformFacade
    {
        public object GetObjectBySql(string sql)
        {
            return SqlServer.Scalar(sql);
        }

        public IList<GameTypeItem> GetGameTypes()
        {
            List<GameTypeItem> list = new List<GameTypeItem>();
            foreach (DataRow row in SqlServer.Query("SELECT TypeID, TypeName FROM GameTypeItem ORDER BY TypeID").Rows)
            {
                list.Add(new GameTypeItem { TypeID = Convert.ToInt32(row["TypeID"]), TypeName = Convert.ToString(row["TypeName"]) });
            }
            return list;
        }

        public IList<GameKindItem> GetKindIDByTypeID(int typeID)
        {
            List<GameKindItem> list = new List<GameKindItem>();
            foreach (DataRow row in SqlServer.Query("SELECT KindID FROM GameKindItem WHERE TypeID=@p0 ORDER BY KindID", typeID).Rows)
            {
                list.Add(new GameKindItem { KindID = Convert.ToInt32(row["KindID"]) });
            }
            return list;
        }
    }
}
