/*
 * Serves game lists to script callers as single-quoted text shaped like a JSON array. GetGameTypes
 * lists game types from the platform facade. GetGameImages takes a type id, finds its kinds and
 * looks up each kind's index image through the web facade. Both replies start with a count object
 * ahead of the items.
 */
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
            IList<GameTypeItem> gameTypeItemList = platformFacade.GetGameTypes();
            StringBuilder strHtml = new StringBuilder();
            // A null list gives a count of 0 and a reply holding only the count object:
            // [{'count':'0'}].
            int count = gameTypeItemList == null ? 0 : gameTypeItemList.Count;
            strHtml.Append("[{'count':'" + count + "'}");
            if (gameTypeItemList != null)
                foreach (GameTypeItem item in gameTypeItemList)
                {
                    // Names are escaped, so a quote in a name keeps the text valid.
                    strHtml.Append(",{'n':'" + HttpUtility.JavaScriptStringEncode(item.TypeName) + "','id':'" + item.TypeID + "'}");
                }
            strHtml.Append("]");
            return strHtml.ToString();
        }
        [WebMethod]
        public string GetGameImages(int typeID)
        {
            StringBuilder strHtml = new StringBuilder();
            IList<GameKindItem> gameKindItemList = platformFacade.GetKindIDByTypeID(typeID);
            // Only kinds that have rules info are counted, so count can be smaller than the kind
            // list.
            int count = 0;
            if (gameKindItemList != null)
            {
                GameRulesInfo gameRulesInfo;
                foreach (GameKindItem item in gameKindItemList)
                {
                    gameRulesInfo = webFacade.GetGameHelpForIndex(item.KindID);
                    if (gameRulesInfo != null)
                    {
                        strHtml.Append(",{'n':'" + gameRulesInfo.ImgIndexUrl + "',id:'" + item.KindID + "'}");
                        count++;
                    }
                }
            }
            strHtml.Append("]");
            // The header goes in front after the loop because count is known only then. Each item
            // already starts with a comma, so two images give [{'count':'2'},{...},{...}].
            strHtml.Insert(0, "[{'count':'" + count + "'}");
            return strHtml.ToString();
        }

    }
}
