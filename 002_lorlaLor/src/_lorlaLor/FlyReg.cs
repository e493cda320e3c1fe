/*
 * Checks registration codes and a trial period, records registration state through CheckData's
 * ReadRestry and WriteRestry, and sends start-up usage data to a web service. CheckRegCode decodes
 * a code and needs a stored creation date from ReadCreationDate. Depending on GetRegcode, it then
 * either writes a dated short record or unpacks trailing parameter XML into FlyBookOptions. A
 * thread started by SendStartMessage posts usage values repeatedly, and every tenth successful
 * post clears the stored code and makes FlyBookOptions read it again. The static helpers build
 * order-page links and open them in a browser process.
 */
namespace _lorlaLor
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    public class FlyReg
    {
        /// <summary>
        /// Loaded by GetRegNowUrl to read an order type attribute.
        /// </summary>
        private const string RegdataUrl = "http://reg.example/vinci-service.php?m=&s=vinciphotocollage&v=1.1&la=";
        /// <summary>
        /// Digits of the base-36 date code used by DecodeDateCode and EncodeDateCode; a character's
        /// index is its value.
        /// </summary>
        private const string DateCodeAlphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Set to 4 in the constructor. SendStartMessage starts the send loop only when this is 3
        /// and b_starregedit is true.
        /// </summary>
        private int I_baisinesstype;
        private bool b_starregedit;
        /// <summary>
        /// Counts successful SendRegData posts; every tenth one clears the stored code.
        /// </summary>
        private int I_sendregtime;
        private static int Syssendregtime = 0;
        /// <summary>
        /// Filled by CheckRegCode from the stored creation date. The trial ends
        /// CheckData.TrialVersion() days after this date.
        /// </summary>
        public static DateTime CreationDate;
        private Thread startMegThread;
        /// <summary>
        /// Last registration error text, set by CheckRegCode.
        /// </summary>
        public static string ErrorMeg = "";
        private UserInfo MyUserInfo;

        public FlyReg()
        {
            this.I_baisinesstype = 4;
            this.b_starregedit = true;
            this.I_sendregtime = 0;
            this.MyUserInfo = new UserInfo();
        }

        /// <summary>
        /// GetEncrypMac returns 64 hex characters, so this is their first six; the padding only
        /// matters for a shorter code.
        /// </summary>
        private string BuildUserName()
        {
            string code = this.GetMachineCode();
            if (code.Length > 6)
            {
                return code.Substring(0, 6);
            }
            return code.PadRight(6, '0');
        }

        /// <summary>
        /// Returns 30 when nothing is stored or the stored name differs. A record of 24 or more
        /// characters is parsed as XML whose SER name must match. A shorter one must start with the
        /// user name, and the rest counts one day per four characters; for example, 14 characters
        /// give floor(8 × 0.25) = 2.
        /// </summary>
        public int getregdays()
        {
            int num = 30;
            string sUserName = this.getusername();
            string data = CheckData.DecodingData(CheckData.ReadRestry(num));
            if (data.Equals(""))
            {
                return num;
            }
            if (data.Length >= 0x18)
            {
                XmlDocument document = new XmlDocument();
                if (CheckData.BuildDataFromData(ref document, data) && sUserName.Equals(document.SelectSingleNode("/Root/SER/name").InnerText))
                {
                    return (int) Math.Floor((double) ((data.Length - Convert.ToInt32(document.SelectSingleNode("root/INFO/name").InnerText)) * 0.25));
                }
                return num;
            }
            if (sUserName.Equals(data.Substring(0, 6)))
            {
                return (int) Math.Floor((double) ((data.Length - 6) * 0.25));
            }
            return num;
        }

        private string GetMachineCode()
        {
            return this.MyUserInfo.GetEncrypMac();
        }

        private string ReadCreationValue()
        {
            return CheckData.DecodingData(CheckData.ReadRestry(CheckData.VinciSysDate()));
        }

        public bool CheckRegCode(string RegCode)
        {
            return this.CheckRegCode(RegCode, false, "");
        }

        public bool IsOnlineChecked()
        {
            return this.CheckRegCode(FlyBookOptions.Product_Code);
        }

        /// <summary>
        /// Needs a readable creation date first; without one it sets ErrorMeg and clears the stored
        /// code.
        /// </summary>
        public bool CheckRegCode(string RegCode, bool WriteInSys, string comname)
        {
            string a = CheckData.DecodingData(RegCode);
            string b = CheckData.DecodingData(CheckData.ReadRestry(CheckData.TrialVersion()));
            if (this.ReadCreationDate(ref CreationDate))
            {
                // Only codes of 18 or more characters are checked; shorter ones fall through to
                // false.
                if (a.Length >= 0x12)
                {
                    // GetRegcode returning 0 against the stored value selects the short form,
                    // where characters 6 to 9 are a base-36 date code. Registration fails once
                    // today is past the creation date plus the trial days.
                    if ((CheckData.GetRegcode(a, b) == 0) && a.Length >= 10)
                    {
                        string s = this.DecodeDateCode(a.Substring(6, 4).Trim());
                        DateTime time = new DateTime(Convert.ToInt32(s.Substring(0, 4).Trim()), Convert.ToInt32(s.Substring(4, 2).Trim()), Convert.ToInt32(s.Substring(6, 2).Trim()));
                        if (DateTime.Now.Date > CreationDate.Date.AddDays((double) CheckData.TrialVersion()))
                        {
                            ErrorMeg = "试用期过了,无法完成注册(code:1001)";
                            return false;
                        }
                        // The stored record is the code's first six characters plus the time
                        // b.Length hours from now as HHmm. The stored date is the decoded date
                        // plus the trial days.
                        this.WriteRegData(b, a.Substring(0, 6) + DateTime.Now.AddHours((double) b.Length).ToString("HHmm"), time.AddDays((double) CheckData.TrialVersion()).ToString("yyyyMMdd"));
                        return true;
                    }
                    // Codes of 24 or more characters are checked against the helper's value.
                    // Result 0 always writes the record. Result 1 needs comname to equal the whole
                    // decoded code and writes only when WriteInSys is true.
                    if (a.Length >= 0x18)
                    {
                        XmlDocument savedoc = new XmlDocument();
                        string paramData = "";
                        int num = CheckData.GetRegcode(a, Cata2DataTableHelper.gAi4FiA03(BaisinessType.VinciBusinessTypeStr));
                        bool flag = false;
                        switch (num)
                        {
                            case 0:
                                this.SplitRegCode(ref paramData, ref a);
                                flag = CheckData.BuildDataFromData(ref savedoc, paramData);
                                // After SplitRegCode, characters 18 to 23 of the 24-character head
                                // start the stored record.
                                this.WriteRegData(b, a.Substring(0x12, 6) + DateTime.Now.AddHours((double) b.Length).ToString("HHmm"), CreationDate.ToString("yyyyMMdd"));
                                break;

                            case 1:
                                if (comname.Equals(a))
                                {
                                    this.SplitRegCode(ref paramData, ref a);
                                    flag = CheckData.BuildDataFromData(ref savedoc, paramData);
                                    if (WriteInSys)
                                    {
                                        this.WriteRegData(b, a, CreationDate.ToString("yyyyMMdd"));
                                    }
                                }
                                break;
                        }
                        if (flag)
                        {
                            // The parameter XML goes through a file so that DataSet.ReadXml can
                            // load it; the file is deleted on both success and failure.
                            savedoc.Save(Default.ApplicationDataPath + @"\FlyDb\data");
                            try
                            {
                                DataSet set = new DataSet();
                                set.ReadXml(Default.ApplicationDataPath + @"\FlyDb\data");
                                File.Delete(Default.ApplicationDataPath + @"\FlyDb\data");
                                // Each row overwrites the same FlyBookOptions values, so the last
                                // row wins.
                                foreach (DataRow row in CheckData.GetVinciParam(set))
                                {
                                    FlyBookOptions.MaxBookPageCount = int.Parse(row["maxpage"].ToString());
                                    FlyBookOptions.MinBookPageCount = int.Parse(row["minpage"].ToString());
                                    FlyBookOptions.Disclaimer = row["disclaimer"].ToString();
                                    FlyBookOptions.FeedBackAddress = row["contactaddress"].ToString();
                                    FlyBookOptions.FeedBackPostCode = row["postnumber"].ToString();
                                    FlyBookOptions.FeedBackEmail = row["email"].ToString();
                                    FlyBookOptions.LookForFeed = row["togetup"].ToString();
                                    FlyBookOptions.FeedBackTel = row["tel"].ToString();
                                    FlyBookOptions.FeedBackFax = row["fax"].ToString();
                                    FlyBookOptions.MaxTemplatePhotoCount = int.Parse(row["tlmaxphotonu"].ToString());
                                    FlyBookOptions.MinTemplatePhotoCount = int.Parse(row["tlminphotonu"].ToString());
                                }
                            }
                            catch
                            {
                                // Any parse failure clears the stored code, reloads it into
                                // FlyBookOptions, and reports failure.
                                MessageBox.Show("注册码解析错误", "");
                                File.Delete(Default.ApplicationDataPath + @"\FlyDb\data");
                                this.clearreg();
                                FlyBookOptions.ReadRegistCode();
                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
            else
            {
                ErrorMeg = "曙光PPT制作大师";
                this.clearreg();
            }
            return false;
        }

        /// <summary>
        /// The code record is written only when it changed, while the date record is written every
        /// time.
        /// </summary>
        private void WriteRegData(string oldData, string regData, string dateText)
        {
            if (!regData.Equals(oldData))
            {
                CheckData.WriteRestry(CheckData.TrialVersion(), CheckData.EncodingData(regData));
            }
            CheckData.WriteRestry(CheckData.VinciSysDate(), CheckData.EncodingData(dateText));
        }

        /// <summary>
        /// Moves everything after the first 24 characters into paramData. For example, a
        /// 30-character code leaves 24 in code and 6 in paramData. A code of 24 or fewer characters
        /// is left unchanged with an empty paramData.
        /// </summary>
        private void SplitRegCode(ref string paramData, ref string code)
        {
            if (code.Length > 0x18)
            {
                paramData = code.Substring(0x18);
                code = code.Substring(0, 0x18);
            }
            else
            {
                paramData = "";
            }
        }

        /// <summary>
        /// Reads code as a base-36 day count from 1 January 2000, case-insensitive, with unknown
        /// characters counting as 0. For example, 0010 is 36 days, giving 20000206.
        /// </summary>
        private string DecodeDateCode(string code)
        {
            int days = 0;
            foreach (char ch in code.ToUpper())
            {
                int digit = DateCodeAlphabet.IndexOf(ch);
                if (digit < 0)
                {
                    digit = 0;
                }
                days = (days * 36) + digit;
            }
            return new DateTime(2000, 1, 1).AddDays((double) days).ToString("yyyyMMdd");
        }

        /// <summary>
        /// Inverse of DecodeDateCode: days since 1 January 2000 as four base-36 digits, with
        /// earlier dates clamped to 0000. For example, 20000206 gives 0010. Counts of 36^4 or more
        /// keep only the low four digits.
        /// </summary>
        private string EncodeDateCode(string dateText)
        {
            DateTime date = DateTime.ParseExact(dateText, "yyyyMMdd", null);
            int days = (int) (date - new DateTime(2000, 1, 1)).TotalDays;
            if (days < 0)
            {
                days = 0;
            }
            char[] chars = new char[4];
            for (int i = 3; i >= 0; i--)
            {
                chars[i] = DateCodeAlphabet[days % 36];
                days /= 36;
            }
            return new string(chars);
        }

        /// <summary>
        /// Succeeds only for an 8-character yyyyMMdd value that forms a valid date; otherwise
        /// creationtime is left untouched.
        /// </summary>
        private bool ReadCreationDate(ref DateTime creationtime)
        {
            string value = this.ReadCreationValue();
            if (value.Length == 8)
            {
                try
                {
                    creationtime = new DateTime(Convert.ToInt32(value.Substring(0, 4).Trim()), Convert.ToInt32(value.Substring(4, 2).Trim()), Convert.ToInt32(value.Substring(6, 2).Trim()));
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Only under b_TakeAdvantage, this is true once today is past the creation date plus the
        /// trial days. An unreadable date counts as not expired.
        /// </summary>
        public bool IsPassFreeDate()
        {
            if (Default.b_TakeAdvantage)
            {
                DateTime creation = DateTime.Now;
                if (this.ReadCreationDate(ref creation))
                {
                    return DateTime.Now.Date > creation.Date.AddDays((double) CheckData.TrialVersion());
                }
            }
            return false;
        }

        public bool IsReg()
        {
            return CheckData.IsReg(CheckData.VinciSysDate());
        }

        public bool IsReg(ref string code)
        {
            code = "";
            return CheckData.IsReg(CheckData.VinciSysDate(), ref code);
        }

        public bool IsRegUnEncrypt(ref string code)
        {
            code = "";
            return CheckData.IsReg(CheckData.ReadRestry(CheckData.TrialVersion()), ref code);
        }

        /// <summary>
        /// Writes an empty string over the stored code.
        /// </summary>
        public void clearreg()
        {
            CheckData.WriteRestry(CheckData.TrialVersion(), "");
        }

        public string getusername()
        {
            return this.BuildUserName();
        }

        /// <summary>
        /// Offline, or on any load or parse failure, the link has no la parameter. Otherwise it
        /// carries the type attribute of /root/Mes/Order.
        /// </summary>
        public static string GetRegNowUrl()
        {
            if (Default.IsNetworkAvailable())
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;
                    document.Load(RegdataUrl);
                    XmlNode node = document.SelectSingleNode("/root/Mes/Order");
                    if (node != null)
                    {
                        XmlElement element = (XmlElement) node;
                        return "http://my.example/info/orderproduct.php?sw=8888&mk=" + Default.MarketCode + "&la=" + element.GetAttribute("type");
                    }
                    return "http://my.example/info/orderproduct.php?sw=8888&mk=" + Default.MarketCode;
                }
                catch
                {
                    return "http://my.example/info/orderproduct.php?sw=8888&mk=" + Default.MarketCode;
                }
            }
            return "http://my.example/info/orderproduct.php?sw=8888&mk=" + Default.MarketCode;
        }

        /// <summary>
        /// The loop runs on a foreground thread, which only StopSendRegmeg ends.
        /// </summary>
        public void SendStartMessage()
        {
            if ((this.I_baisinesstype != 3) || !this.b_starregedit)
            {
                Syssendregtime = 0;
            }
            else
            {
                this.startMegThread = new Thread(new ParameterizedThreadStart(this.SendRegLoop));
                this.startMegThread.Start();
            }
        }

        /// <summary>
        /// Aborts the loop thread if it is alive and forgets it, so SendStartMessage can start
        /// another.
        /// </summary>
        public void StopSendRegmeg()
        {
            if (this.startMegThread != null)
            {
                if (this.startMegThread.IsAlive)
                {
                    this.startMegThread.Abort();
                }
                this.startMegThread = null;
            }
        }

        public void SendRegMessage(string Code)
        {
            // Each call starts its own background thread running SendRegData.
            Thread thread = new Thread(new ThreadStart(this.SendRegData));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Online, a reply without a root error element is cached to regmeg.dat and returned. An
        /// error reply, or being offline, falls back to that cache, and null is returned when the
        /// cache does not exist.
        /// </summary>
        private XmlDocument LoadRegMessage(string urlnow)
        {
            if (Default.IsNetworkAvailable())
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(urlnow + "&etc=14");
                if (document.SelectSingleNode("error") == null)
                {
                    document.Save(Default.UserConfigDirectory + @"\regmeg.dat");
                    return document;
                }
                if (File.Exists(Default.UserConfigDirectory + @"\regmeg.dat"))
                {
                    document.Load(Default.UserConfigDirectory + @"\regmeg.dat");
                    return document;
                }
            }
            else if (File.Exists(Default.UserConfigDirectory + @"\regmeg.dat"))
            {
                XmlDocument document2 = new XmlDocument();
                document2.XmlResolver = null;
                document2.Load(Default.UserConfigDirectory + @"\regmeg.dat");
                return document2;
            }
            return null;
        }

        /// <summary>
        /// Posts once, then again every 180,000 ms (three minutes) until the thread is aborted.
        /// </summary>
        private void SendRegLoop(object e)
        {
            this.SendRegMessage(FlyBookOptions.Product_Code);
            while (true)
            {
                Thread.Sleep(0x2bf20);
                this.SendRegMessage(FlyBookOptions.Product_Code);
            }
        }

        private void SendRegData()
        {
            WebClient client = new WebClient();
            NameValueCollection values = new NameValueCollection {
                { 
                    "name",
                    this.MyUserInfo.GetEncrypMac()
                },
                { 
                    "canal",
                    Default.MarketCode
                },
                { 
                    "puid",
                    this.getusername()
                },
                { 
                    "postcode_id",
                    FlyBookOptions.GetPostCode()
                },
                { 
                    "various",
                    "http://reg.example/vinci-service.php?m=userstats&mark=startvinci&la="
                }
            };
            // Exceptions from the post are swallowed and leave I_sendregtime unchanged, so only
            // successful posts move the counter toward the tenth-post reset.
            try
            {
                client.UploadValues("http://reg.example/vinci-service.php?m=", values);
                this.I_sendregtime++;
                if ((this.I_sendregtime % 10) == 0)
                {
                    this.clearreg();
                    FlyBookOptions.ReadRegistCode();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The third element from URLAndSign is appended for every location except start. Buy and
        /// auth also add an la marker, the market code and the hashed MAC, while any other value
        /// adds only that element.
        /// </summary>
        public static void OpenUrl(string url, FlyReg.urllocation Mylocation)
        {
            string str = GetRegNowUrl();
            string[] strArray = FlyBookOptions.URLAndSign(url);
            if (Mylocation == urllocation.start)
            {
                str = GetRegNowUrl();
            }
            else
            {
                bool flag = false;
                if (Mylocation == urllocation.buy)
                {
                    str = (str + "&la=buy") + strArray[2];
                }
                else if (Mylocation == urllocation.auth)
                {
                    str = (str + "&la=auth") + strArray[2];
                }
                else
                {
                    str = str + strArray[2];
                    flag = true;
                }
                if (!flag)
                {
                    str = str + "&saleid=" + Default.MarketCode + "&registno=" + new UserInfo().GetEncrypMac();
                }
            }
            OpenProcess(str, "lnkurl");
        }

        /// <summary>
        /// Tries iexplore.exe, then iexplore, and last opens a fixed link; a failure of that third
        /// attempt propagates. An empty processfile becomes the local help page start.htm with
        /// taget as its fragment.
        /// </summary>
        public static void OpenProcess(string processfile, string taget)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("iexplore.exe");
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            try
            {
                if (processfile == "")
                {
                    processfile = string.Concat(new object[] { Default.ApplicationStartPath, @"\", Default.HelpFileName, "/start.htm#", taget });
                }
                startInfo.Arguments = "\"" + processfile + "\"";
                Process.Start(startInfo);
            }
            catch
            {
                try
                {
                    startInfo.FileName = "iexplore";
                    Process.Start(startInfo);
                }
                catch
                {
                    startInfo.FileName = "iexplore.exe";
                    startInfo.Arguments = "http://my.example/info/lnkvinci.php";
                    Process.Start(startInfo);
                }
            }
        }

        public enum urllocation
        {
            start = 0,
            buy = 1,
            auth = 2
        }
    }
}
