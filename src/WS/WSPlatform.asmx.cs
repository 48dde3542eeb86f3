using Game.Facade;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;

using System.ComponentModel;
using Game.Entity.Platform;
using Game.Entity.GameWeb;
using System.Text;

namespace Game.Web.WS
{
    /// <summary>
    /// WSPlatform 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [ToolboxItem(false)]
    public class WSPlatform : WebService
    {
        private PlatformFacade platformFacade = new PlatformFacade();
        private GameWebFacade webFacade = new GameWebFacade();
        [WebMethod]
        public string GetGameTypes()
        {
            IList<GameTypeItem> GameTypeItem = platformFacade.GetGameTypes();
            StringBuilder strHtml = new StringBuilder();
            int num = GameTypeItem == null ? 0 : GameTypeItem.Count;
            // The count object is always the first array element, so an empty or null list still
            // returns [{'count':'0'}].
            strHtml.Append("[{'count':'" + num + "'}");
            if (GameTypeItem != null)
                foreach (GameTypeItem js in GameTypeItem)
                {
                    // Names are escaped, so a quote in a name keeps the text valid.
                    strHtml.Append(",{'n':'" + HttpUtility.JavaScriptStringEncode(js.TypeName) + "','id':'" + js.TypeID + "'}");
                }
            strHtml.Append("]");
            return strHtml.ToString();
        }
        [WebMethod]
        public string GetGameImages(int typeID)
        {
            StringBuilder strHtml = new StringBuilder();
            IList<GameKindItem> gameKindItemList = platformFacade.GetKindIDByTypeID(typeID);
            int count = 0;
            if (gameKindItemList != null)
            {
                GameRulesInfo gameRulesInfo;
                foreach (GameKindItem js in gameKindItemList)
                {
                    gameRulesInfo = webFacade.GetGameHelpForIndex(js.KindID);
                    if (gameRulesInfo != null)
                    {
                        // Every entry starts with a comma so it can follow the header object;
                        // skipped kinds add nothing.
                        strHtml.Append(",{'n':'" + gameRulesInfo.ImgIndexUrl + "',id:'" + js.KindID + "'}");
                        count++;
                    }
                }
            }
            strHtml.Append("]");
            // The count header is prepended only after the loop, because it must equal the number
            // of kinds that had help info, not the number of kinds; e.g. 5 kinds with 3 found
            // gives count 3 and three entries.
            strHtml.Insert(0, "[{'count':'" + count + "'}");
            return strHtml.ToString();
        }

    }
}
