/*
 * Writes the top five game issue entries as JSON text for a client script. Page_Load fetches the
 * list from GameWebFacade and passes it to ObjectToJson. ObjectToJson builds the object by hand,
 * using reflection to write every public property of T as a string value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data;
using Game.Facade;
using Game.Entity.GameWeb;
using System.Collections;
using System.Text;
using System.Reflection;
namespace Game.Web
{
    /// <summary>
    /// GameIssue3 的摘要说明
    /// </summary>
    public class GameIssue3 : System.Web.UI.Page
    {
        GameWebFacade webFacade = new GameWebFacade();
        protected void Page_Load(object sender, EventArgs e)
        {
            IList<GameIssueInfo> item = webFacade.GetTopIssueList(5, "1");
            String json = ObjectToJson<GameIssueInfo>("issue", item);
               HttpContext.Current.Response.Write(json);
        }




        public static string ObjectToJson<T>(string jsonName, IList<T> IL)
        {

            StringBuilder Json = new StringBuilder();

            // The output has the shape {"name":[{...},{...}]}, and an empty list yields an empty
            // array.
            Json.Append("{\"" + jsonName + "\":[");

            if (IL.Count > 0)
            {

                for (int i = 0; i < IL.Count; i++)
                {

                    // An instance is created only to get the runtime type, so T needs a public
                    // parameterless constructor. The values themselves are read from the list
                    // item, not from this instance.
                    T obj = Activator.CreateInstance<T>();

                    Type type = obj.GetType();

                    PropertyInfo[] pis = type.GetProperties();

                    Json.Append("{");

                    for (int j = 0; j < pis.Length; j++)
                    {

                        // Every value, including numbers and dates, goes through Convert.ToString
                        // and JavaScript escaping, so each property appears as a quoted string. A
                        // null property becomes an empty string.
                        Json.Append("\"" + pis[j].Name + "\":\"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(pis[j].GetValue(IL[i], null))) + "\"");

                        if (j < pis.Length - 1)
                        {

                            Json.Append(",");

                        }

                    }

                    Json.Append("}");

                    if (i < IL.Count - 1)
                    {

                        Json.Append(",");

                    }

                }

            }

            Json.Append("]}");

            return Json.ToString();

        }
    }
}
