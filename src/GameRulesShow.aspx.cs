/*
 * Shows the rule details of one game kind, chosen by the XID query value. On the first load,
 * GameRulesDetailsSet fetches the record through GameWebFacade. It copies the record's fields into
 * public fields that the page markup reads, and it also sets the page title and a heading element.
 */
using Game.Entity.GameWeb;
using Game.Entity.Platform;
using Game.Facade;
using Game.Utils;
using System;

namespace Game.Web
{
    public class GameRulesShow : UCPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.UserControl header;
        protected System.Web.UI.HtmlControls.HtmlGenericControl title;
        protected Game.Web.Themes.New.Common_Left user_left;
        protected System.Web.UI.UserControl Footer;

        GameWebFacade webFacade = new GameWebFacade();
        /// <summary>
        /// Read from the query string when the page object is constructed, with 0 as the default.
        /// </summary>
        int kindID = GameRequest.GetQueryInt("XID", 0);
        public string kindName = "";
        public string imgRuleUrl = "";
        public string helpIntro = "";
        public string helpRule = "";
        public string typeName = "";
        public int typeId=0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GameRulesDetailsSet();
            }
        }

        /// <summary>
        /// 设置游戏规则明细
        /// </summary>
        private void GameRulesDetailsSet()
        {
            GameRulesInfo GameRules = webFacade.GetGameRulesInfo(kindID);
            // When no record is found, the public fields keep their empty defaults and the title
            // and heading stay as the markup defines them.
            if (GameRules != null)
            {
                if (this.Title != null){
                    // The page title is the kind name followed by a fixed site suffix.
                    this.Title = GameRules.KindName + "_bravovel棋牌游戏官网_捕鱼游戏下载_牛牛游戏下载_电玩捕鱼";
                }
                this.title.InnerText = GameRules.KindName;
                kindName = GameRules.KindName;
                imgRuleUrl = GameRules.ImgRuleUrl;
                helpIntro = GameRules.HelpIntro;
                helpRule = GameRules.HelpRule;
                typeName = GameRules.TypeName;
                typeId = GameRules.TypeId;
            }
        }
    }
}
