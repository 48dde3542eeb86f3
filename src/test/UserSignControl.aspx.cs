/*
 * Handles a sign-in request and also holds helpers that build machine fingerprints and
 * registration codes. Page_Load compares the posted DateTime against today. For the same day it
 * calls AccountsFacade.UserSign and replies "0*" plus the new SignCount, or "3*" plus the error
 * text. A later date replies "1*1" and an earlier one "2*1". Without a login cookie it redirects
 * to the login page. getcomputerbit builds a machine code from the first available WMI identifier,
 * and regbelravik derives a dash-grouped code from a software name and a machine code.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Game.Entity.Accounts;
using Game.Utils;
using System.Data.SqlClient;
using Game.Kernel;
using System.Security.Cryptography;//引用MD5类所需的命名空间
using System.Net.Sockets;
using System.Management;
using Game.Facade;

namespace Game.Web.test
{
    public class SignControl : Game.Facade.UCPageBase
    {
        /// <summary>
        /// This field is read when the page object is constructed, before Page_Load runs, so it
        /// holds the cookie of the current request.
        /// </summary>
        Game.Entity.Accounts.UserTicketInfo userTicket = Game.Facade.Fetch.GetUserCookie();   
        private AccountsFacade accountsfacade = new AccountsFacade();
        protected void Page_Load(object sender, EventArgs e)
        {

            if (userTicket!=null)
            {
                // A missing DateTime value converts to DateTime.MinValue and is answered as a past
                // date. Text that cannot be parsed throws.
                DateTime DateTimeVal = Convert.ToDateTime(Request["DateTime"]);
                // Formatting Now with "d" and parsing it back drops the time, giving today at
                // midnight in the server's culture.
                DateTime DateTimeNow = Convert.ToDateTime(DateTime.Now.ToString("d"));
              
              // Days truncates toward zero, so anything less than 24 hours either side of today's
              // midnight gives 0. For example, yesterday at 15:00 is 9 hours back and today at
              // 15:00 is 15 hours ahead, and both take the sign branch.
              int days= (DateTimeNow-DateTimeVal).Days;

              if (days == 0)
              {
                  Game.Kernel.Message msg = this.accountsfacade.UserSign(userTicket.GameID);
                  if (msg.Success)
                  {
                      string sql = string.Format("select SignCount from dbo.UserSignSystem where GameID={0} ", userTicket.GameID);
                      string SignCount = Convert.ToString(accountsfacade.GetObjectBySql(sql));
                      // If the sign succeeds but no SignCount row matches the GameID, the response
                      // body stays empty.
                      if (!string.IsNullOrEmpty(SignCount))
                      {
                          Response.Write("0*" + SignCount);
                          return;
                      }
                  }
                  else
                  {
                      Response.Write("3*" + msg.Content);
                      return;
                  }
              }
              else if (DateTimeVal > DateTimeNow)
              {
                  Response.Write("1*1");
                  return;
              }
              else if (DateTimeVal < DateTimeNow)
              {
                  Response.Write("2*1");
                  return;
              }
                
            }
            else
            {
                ShowAndRedirect("抱歉,请重新登录在进行签到", "/Login.aspx?url=/Sign/UserSign.aspx");
            }
        }

        /// <summary>
        /// Returns the trimmed SerialNumber of the last Win32_BIOS instance enumerated. Any
        /// exception, including one from a null serial, returns an empty string.
        /// </summary>
        public string GetBIOSSerialNumber()
        {
            try
            {
               
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_BIOS");
                string strid = "";

                foreach (ManagementObject mo in searcher.Get())
                {
                    strid = mo["SerialNumber"].ToString().Trim();
                }
                return strid;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Runs all four WMI lookups first, then uses the first non-empty result in the order CPU,
        /// BIOS, disk, MAC. That value is MD5-hashed over its Encoding.Default bytes and written as
        /// 32 uppercase hex digits. Substring(8, 16) keeps the middle 16 digits, which are hash
        /// bytes 4 to 11. The result is softname, then a source letter (C, B, H or N), then those
        /// 16 digits.
        /// </summary>
        public string getcomputerbit(string softname)
        {
            string bit = GetCpuID();
            string biosBit = GetBIOSSerialNumber();
            string diskBit = GetHardDiskSerialNumber();
            string macBit = GetNetCardMACAddress();
            if (bit != "") {
                MD5 md5 = new MD5CryptoServiceProvider(); //创建MD5对象
                //得到一个字节数组，包含散列的值，注意对文字编码。
                bit = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(bit))).Replace("-", "").ToUpper().Substring(8,16);
                return softname + "C" + bit;
            }

            if (biosBit != "")
            {
                MD5 md5 = new MD5CryptoServiceProvider(); //创建MD5对象
                //得到一个字节数组，包含散列的值，注意对文字编码。
                biosBit = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(biosBit))).Replace("-", "").ToUpper().Substring(8, 16);
                return softname + "B" + biosBit;
            }

            if (diskBit != "")
            {
                MD5 md5 = new MD5CryptoServiceProvider(); //创建MD5对象
                //得到一个字节数组，包含散列的值，注意对文字编码。
                diskBit = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(diskBit))).Replace("-", "").ToUpper().Substring(8, 16);
                return softname + "H" + diskBit;
            }
            if (macBit != "")
            {
                MD5 md5 = new MD5CryptoServiceProvider(); //创建MD5对象
                //得到一个字节数组，包含散列的值，注意对文字编码。
                macBit = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(macBit))).Replace("-", "").ToUpper().Substring(8, 16);
                return softname + "N" + macBit;
            }
            // When no identifier is available a fixed suffix is used, so every such machine gets
            // the same code for a given softname.
            return softname + "WF53A419DB238BBAD";
        }


        /// <summary>
        /// Returns the ProcessorId of the first Win32_Processor instance only. Because strCpuID
        /// starts as null, the result is null when there are no instances; an exception returns an
        /// empty string.
        /// </summary>
        public string GetCpuID()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();

                string strCpuID = null;
                foreach (ManagementObject mo in moc)
                {
                    strCpuID = mo.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                return strCpuID;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the trimmed SerialNumber of the first Win32_PhysicalMedia instance. It returns
        /// an empty string when there is no instance or when any exception occurs.
        /// </summary>
        public string GetHardDiskSerialNumber()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                string strid = "";
                foreach (ManagementObject mo in searcher.Get())
                {
                    strid = mo["SerialNumber"].ToString().Trim();
                    break;
                }
                return strid;
            }
            catch
            {
                return "";
            }
        }

        public string GetNetCardMACAddress()
        {
            try
            {
                // The query keeps adapters that have a MAC address and whose Manufacturer differs
                // from the one named in the filter. The loop does not break, so the last adapter
                // enumerated is the one returned.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE ((MACAddress Is Not NULL) AND (Manufacturer <> 'Microsoft'))");
                string strid = "";
                foreach (ManagementObject mo in searcher.Get())
                {
                    strid = mo["MACAddress"].ToString().Trim();
                }
                return strid;
            }
            catch
            {
                return "";
            }
        }  
        #region 注册方法
        /// <summary>
        /// Derives a code from two SHA-1 hashes. The 20 even-position hex characters of softname's
        /// hash are paired with the 20 odd-position characters of computerbit's hash. Each pair's
        /// character codes are summed modulo 36 and mapped into 0-9A-Z, and the 20 results are
        /// grouped in fours with dashes, as in XXXX-XXXX-XXXX-XXXX-XXXX.
        /// </summary>
        public bool regbelravik(string computerbit, string softname, string filename)
        {
            bool blresult = true;


                string shash = "";
                System.Security.Cryptography.SHA1 sha = new SHA1CryptoServiceProvider();
                byte[] sha1hash = sha.ComputeHash(Encoding.Default.GetBytes(softname));
                // SHA-1 yields 20 bytes, so each hex string has 40 characters and each
                // half-selection has exactly 20, which matches the fixed loops of 20.
                shash = BitConverter.ToString(sha1hash).Replace("-", "").ToUpper();


                string s2 = computerbit;
                System.Security.Cryptography.SHA1 sha2 = new SHA1CryptoServiceProvider();
                byte[] sha1hash2 = sha2.ComputeHash(Encoding.Default.GetBytes(computerbit));
                string teststr = BitConverter.ToString(sha1hash2).Replace("-", "").ToUpper();

                string s3 = "";
                for (int i = 0; i < teststr.Length; i++)
                {
                    if (i % 2 == 1)
                    {
                        s3 += teststr[i];
                    }
                }

                string fsttestr = "";
                for (int i = 0; i < shash.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        fsttestr += shash[i];
                    }
                }

                int[] test = new int[20];
                for (int i = 0; i < 20; i++)
                {
                    // Character codes are summed, not hex values. For example, '0' (48) plus 'A'
                    // (65) is 113, and 113 % 36 is 5, which maps to '5'.
                    test[i] = fsttestr[i] + s3[i];
                    test[i] = test[i] % 36;

                }

                string str = "";
                char[] ch = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

                for (int i = 0; i < 20; i++)
                {
                    // A dash goes before positions 4, 8, 12 and 16, giving 20 symbols plus 4
                    // dashes.
                    if (i > 0 && i % 4 == 0)
                        str += "-";
                    str += ch[test[i]];
                }

                // The supplied computerbit is compared with the derived code; the derived code
                // itself is written only to the console.
                if (s2==str)
                {
                    blresult=true;
                }
                // mm keeps the last checked machine code, prefixed with a label.
                mm="机器码:"+ s2;
                Console.WriteLine("注册码:" + str);
                return blresult;

           
            #endregion
        }

        private string mm = "";
    }
}
