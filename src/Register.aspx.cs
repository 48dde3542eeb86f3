/*
 * Handles a posted registration form. Page_Load checks the fields and the verification code,
 * stopping at the first failure. It then forwards the account data and a signature key to the
 * service at the configured registerUrl through PostDataGetHtml. The service's reply code is
 * turned into an alert, or on success into a session entry and a redirect to the user center. Show
 * reports errors with a script that alerts and goes back one page. The other helpers derive an OS
 * name from a user agent and draw a verification image.
 */
using Game.Entity.Accounts;
using Game.Entity.Platform;
using Game.Facade;
using Game.Kernel;
using Game.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Game.Web
{
    /// <summary>
    /// Register 的摘要说明
    /// </summary>
    public class CommRegister : UCPageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        private AccountsFacade accountFacade = new AccountsFacade();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender">最终触发的对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The client IP is read first because it is both sent to the service and folded into
            // the signature key.
            string loginip = getIp();
            //获取用户输入的帐号密码
            string Accounts = Request.Form["accounts"];
            string NickName = Request.Form["nickname"];
            string LogonPass = Request.Form["loginPass"];
            string RePass = Request.Form["conpass"];
            string ValidataCode = Request.Form["code"];
            string SpreaderAccount = Request.Form["spreader"];
            // A referrer cookie overrides the posted spreader. Its value is looked up as an
            // account name, and when found, the referrer's numeric UserID is sent instead of a
            // name. If no account matches, the posted value stays.
            if (System.Web.HttpContext.Current.Request.Cookies["tuijianren"] != null)
            {
                string strshareUser = System.Web.HttpContext.Current.Request.Cookies["tuijianren"].Value;
                //是ID则需要替换成账号
                Game.Entity.Accounts.UserInfo us = accountFacade.GetAccountInfoByAccounts(strshareUser);//获取推荐人的信息
                if (us != null)
                {
                    SpreaderAccount = us.UserID.ToString();
                }
            }

            string from = Request.Form["from"];
            string key = Request.Form["key"];
            //非空检查
            if (string.IsNullOrEmpty(Accounts))
            {
                Show("用户名不能为空!");
                return;
            }
            // IsNumAndEnCh accepts word characters (letters of any script, digits, underscore)
            // plus a CJK range, not only Latin letters and digits.
            if (!IsNumAndEnCh(Accounts))
            {
                Show("用户名只能是数字或字母或数字字母组合!");
                return;
            }
            if (Accounts.Length < 6)
            {
                Show("用户名不能低于6位!");
                return;
            }
            if (string.IsNullOrEmpty(NickName))
            {
                Show("昵称不能为空!");
                return;
            }
            if (string.IsNullOrEmpty(LogonPass))
            {
                Show("密码不能为空!");
                return;
            }
            // The repeat password is compared only when the form sends one, so a missing conpass
            // field skips this check.
            if (RePass != null && !LogonPass.Equals(RePass))
            {
                Show("重复密码错误!");
                return;
            }

            if (string.IsNullOrEmpty(ValidataCode))
            {
                Show("验证码不能为空!");
                return;
            }
            // The entered code is compared case-insensitively with the value Fetch.GetVerifyCode
            // returns for this session.
            if (!ValidataCode.Equals(Fetch.GetVerifyCode(), StringComparison.InvariantCultureIgnoreCase))
            {
                Show("验证码错误!");
                return;
            }
            
            string host = Request.Form["host"];
            string md5Key = Game.Utils.ApplicationSettings.Get("Md5Key");
            string EncodeKey = string.Empty;
            // Without a from field, the key is built here by passing Md5Key, account, password,
            // spreader and IP, concatenated in that order, to TextEncrypt.EncryptPassword. With
            // from set, the caller's own key is forwarded unchanged.
            if (string.IsNullOrEmpty(from))
            {
                EncodeKey = TextEncrypt.EncryptPassword(md5Key + Accounts + LogonPass + SpreaderAccount + loginip);    //加密串
            }
            else
            {
                EncodeKey = key;    //加密串
            }
            // Values are URL-encoded as GB2312 to match the GB2312 bytes that PostDataGetHtml
            // sends. The host field goes out under the name data.
            System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");    //表单值按gb2312编码
            string postDataStr = string.Format("accounts={0}&loginPass={1}&spreader={2}&IP={3}&data={4}&key={5}&nickname={6}", HttpUtility.UrlEncode(Accounts, gb2312), HttpUtility.UrlEncode(LogonPass, gb2312), HttpUtility.UrlEncode(SpreaderAccount, gb2312), HttpUtility.UrlEncode(loginip, gb2312), HttpUtility.UrlEncode(host, gb2312), HttpUtility.UrlEncode(EncodeKey, gb2312), HttpUtility.UrlEncode(NickName, gb2312));

            string retVal = PostDataGetHtml(Game.Utils.ApplicationSettings.Get("registerUrl"), postDataStr);
            // Reply codes: 1 means the account is taken, 5 the nickname is taken, 2 the referrer
            // is missing, and 3 success. Any other text, including the network-error string from
            // PostDataGetHtml, falls through to the generic alert at the end.
            if (retVal == "1")
            {
                Show("帐号已经存在!");
                return;
            }
            if (retVal == "5")
            {
                Show("昵称已经存在!");
                return;
            }
            if (retVal == "2")
            {
                Show("推荐人不存在!");
                return;
            }
            if (retVal == "3")
            {
                // Callers that sent a from field get the raw success code back instead of a
                // session entry and redirect.
                if (!string.IsNullOrEmpty(from))
                {
                    Response.Write(retVal);
                    return;
                }
                #region 移动端处理
                // The new account is reloaded, and its password is replaced with the
                // EncryptPassword form of the trimmed password before it is cached in session.
                UserInfo userInfo = accountFacade.getAllUserInfo(Accounts);
                userInfo.LogonPass = TextEncrypt.EncryptPassword(LogonPass.Trim());
                // Both branches end with the fresh UserInfo stored in session under the account
                // name.
                if (Game.Utils.SessionState.Get(Accounts) != null)
                {
                    Game.Utils.SessionState.Remove(Accounts);
                    Game.Utils.SessionState.Set(Accounts, userInfo);
                }
                else
                {
                    Game.Utils.SessionState.Set(Accounts, userInfo);
                }

                Response.Redirect("/User/UserInfoCenter.aspx?accounts=" + Server.UrlEncode(Accounts) + "&regfirst=1");
                #endregion
                return;
            }
            Show("未知错误，请联系客服!");

        }

        //下面是调用用户注册
        private string PostDataGetHtml(string uri, string postData)
        {
            // Sends postData as a form-encoded POST in GB2312 and returns the whole reply decoded
            // as GB2312. Any exception, including the WebException that GetResponse raises for
            // error statuses, comes back as text with a network-error prefix instead of being
            // thrown, so callers compare the result against the exact values they expect.
            try
            {

                byte[] byteArray = System.Text.Encoding.GetEncoding("gb2312").GetBytes(postData);

                Uri destinationUri = new Uri(uri);
                HttpWebRequest httpWebRequest = WebRequest.Create(destinationUri) as HttpWebRequest;

                httpWebRequest.CookieContainer = new CookieContainer();

                httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = true;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the byte count, not the character count, because GB2312 uses
                // two bytes per CJK character.
                httpWebRequest.ContentLength = byteArray.Length;
                httpWebRequest.AllowAutoRedirect = true;


                Stream requestStream = httpWebRequest.GetRequestStream();

                // Write the data to the request stream.
                requestStream.Write(byteArray, 0, byteArray.Length);
                // Close the Stream object.
                requestStream.Close();

                // Get the response.
                HttpWebResponse webResponse = httpWebRequest.GetResponse() as HttpWebResponse;


                Stream webStream = webResponse.GetResponseStream();
                StreamReader responseReader = new StreamReader(webStream, System.Text.Encoding.GetEncoding("gb2312"));


                string responseData = responseReader.ReadToEnd();
                webResponse.Close();

                return responseData;


            }
            catch (Exception err)
            {
                return "网络错误：" + err.Message;
            }
        }


        public void Show(string msg)
        {
            // The message is placed between single quotes inside the script, so it must not
            // contain a quote. Because the key is fixed, only the first call in a request
            // registers a script. history.go(-1) then returns the browser to the form.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script language='javascript'>alert('" + msg + "');history.go(-1);</script>");
        }

        //检测数字或字母并且字母不区分大小写
        private bool IsNumAndEnCh(string input)
        {
            // The + makes an empty string fail, and \w already covers letters of any script,
            // digits and underscore.
            string pattern = @"^[\w\u3E00-\u9FA5]+$";//支持中文的用户名
            Regex regex = new Regex(pattern);
            return regex.IsMatch(input);
        }

        private string GetOSNameByUserAgent(string userAgent)
        {
            // Returns the unknown label when nothing matches. "NT 5" is tested after 5.2 and 5.1
            // because it is a prefix of both.
            string osName = "未知";
            if (userAgent.Contains("Win") && userAgent.Contains("NT 6.1"))
            {
                osName = "Windows 7";
            }


            if (userAgent.Contains("Win") && userAgent.Contains("NT 6.2"))
            {
                osName = "Windows 8";
            }
            if (userAgent.Contains("Win") && userAgent.Contains("NT 6.0"))
            {
                osName = "Windows Vista/Server 2008";
            }
            else if (userAgent.Contains("Win") && userAgent.Contains("NT 5.2"))
            {
                osName = "Windows Server 2003";
            }
            else if (userAgent.Contains("Win") && userAgent.Contains("NT 5.1"))
            {
                osName = "Windows XP";
            }
            else if (userAgent.Contains("Win") && userAgent.Contains("NT 5"))
            {
                osName = "Windows 2000";
            }
            else if (userAgent.Contains("NT 4"))
            {
                osName = "Windows NT4";
            }
            else if (userAgent.Contains("Win 9x"))
            {
                osName = "Windows Me";
            }
            else if (userAgent.Contains("98"))
            {
                osName = "Windows 98";
            }
            else if (userAgent.Contains("95"))
            {
                osName = "Windows 95";
            }
            else if (userAgent.Contains("Mac"))
            {
                osName = "Mac";
            }
            else if (userAgent.Contains("Unix"))
            {
                osName = "UNIX";
            }
            else if (userAgent.Contains("Linux"))
            {
                osName = "Linux";
            }
            else if (userAgent.Contains("SunOS"))
            {
                osName = "SunOS";
            }
            return osName;
        }

        private string getIp()
        {
            return GameRequest.GetUserIP();
        }



        /// <summary>创建随机验证码</summary>
        private string CreateRandomCode(int length)
        {
            // Each character uses one random draw. A multiple of 3 gives a capital letter from
            // rand % 26, and any other value gives a digit from rand % 10. For example, 30 gives
            // 'E' and 31 gives '1'.
            int rand;
            char code;
            string randomCode = String.Empty;
            //生成一定长度的验证码

            Random random = new Random();
            for (int i = 0; i < length; i++)
            {
                //生成大小写及数字

                rand = random.Next();
                if (rand % 3 == 0)
                {
                    code = (char)('A' + rand % 26);
                }
                else
                {
                    code = (char)('0' + rand % 10);
                }
                randomCode += code.ToString();
            }
            return randomCode;


        }
        /// <summary>创建验证图片</summary>
        /// <param name="randomcode"></param>
        private void CreateImage(string randomcode)
        {
            int randAngle = 45; //让字符旋转的角度范围


            // Allows 23 pixels per character at a fixed height of 28, so a 4-character code draws
            // on a 92 by 28 bitmap.
            int mapwidth = randomcode.Length * 23;
            Bitmap map = new Bitmap(mapwidth, 28);
            Graphics graph = Graphics.FromImage(map);
            graph.Clear(Color.AliceBlue);//整体清水背景色
            //画一个边框线条
            graph.DrawRectangle(new Pen(Color.Black, 0), 0, 0, map.Width - 1, map.Height - 1);


            //芝麻点

            Random rand = new Random();
            Pen pen = new Pen(Color.LightGray, 0);
            for (int i = 0; i < 50; i++)
            {
                int x = rand.Next(0, map.Width);
                int y = rand.Next(0, map.Height);
                graph.DrawRectangle(pen, x, y, 1, 1);
            }

            //验证码绘制在g中:
            char[] chars = randomcode.ToCharArray();//拆散成独立字符数组

            //文字居中

            StringFormat format = new StringFormat(StringFormatFlags.NoClip);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            //定义颜色

            Color[] c ={
                            Color.Black,
                            Color.Red,
                            Color.DarkBlue,
                            Color.Green,
                            Color.Orange,
                            Color.Brown,
                            Color.DarkCyan,
                            Color.Purple
                              };
            //定义字体

            string[] font ={
                                  "Verdana",
                                   "Microsoft Sans Serif",
                                    "Comic Sans MS",
                                     "Arial",
                                     "宋体"
                              };
            for (int i = 0; i < chars.Length; i++)
            {
                // Picks one of the first seven colors and any of the five font names for this
                // character.
                int cindex = rand.Next(7);
                int findex = rand.Next(5);
                Font f = new System.Drawing.Font(font[findex], 13, System.Drawing.FontStyle.Bold);
                Brush b = new System.Drawing.SolidBrush(c[cindex]);


                Point dot = new Point(16, 16);
                float angle = rand.Next(-randAngle, randAngle);//转动的度数


                // The origin moves by (16,16), rotates by a random -45 to 44 degrees for drawing,
                // then rotates back. The later move by (2,-16) leaves a net shift of 18 pixels to
                // the right, so characters sit at x = 16, 34, 52 and so on.
                graph.TranslateTransform(dot.X, dot.Y);//移动光标到指定位置

                graph.RotateTransform(angle);
                graph.DrawString(chars[i].ToString(), f, b, 1, 1, format);
                graph.RotateTransform(-angle);//转回去

                graph.TranslateTransform(2, -dot.Y);//移动光标到指定位置


            }

            MemoryStream ms = new MemoryStream();
            map.Save(ms, ImageFormat.Gif);//Bmp

            // ClearContent drops anything already buffered, so the response holds only the GIF
            // bytes.
            Response.ClearContent();
            Response.ContentType = "image/gif"; //Bmp
            Response.BinaryWrite(ms.ToArray());

            graph.Dispose();
            map.Dispose();
        }
    }
}
