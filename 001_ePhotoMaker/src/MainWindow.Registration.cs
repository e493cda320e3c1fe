/*
 * Registration and trial; the start also loads the program's environment (AppInfo.Load: the
 * project's folders). At the start, while WindowConfig.NeedReg holds and the program is not
 * registered, it runs as a trial: the first start records the creation date, the title shows the
 * days left, and once the trial is over the window says so and closes. "注册…" in the help menu
 * takes a typed code and checks it with FlyReg; a wrong or empty code is refused with
 * FlyReg.ErrorMeg.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using _fenmeVik_Configuration;
using _lorlaLor;
using _lorlaLor.ProjFile;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        private FlyReg flyReg;
        private string registeredTitle;

        partial void InitializeRegistration()
        {
            AppInfo.Load();
            this.flyReg = new FlyReg();
            this.registeredTitle = this.Text;
            this.helpMenu.DropDownItems.Add("注册…", null, this.registerMenu_Click);
            FlyBookOptions.ReadRegistCode();
            this.flyReg.SendStartMessage();
            this.FormClosed += (s, e) => this.flyReg.StopSendRegmeg();
            if (!this.CheckRegistration())
            {
                this.Load += (s, e) =>
                {
                    MessageBox.Show(this, FlyReg.ErrorMeg, this.Text);
                    this.Close();
                };
            }
        }

        /// <summary>
        /// 启动时检查注册: true when registered or within the trial; false once the trial is over
        /// or its date can't be read or lies after today
        /// </summary>
        public bool CheckRegistration()
        {
            if (!WindowConfig.CreateWindowConfig().NeedReg() || this.flyReg.IsReg())
            {
                return true;
            }
            int key = CheckData.VinciSysDate();
            if (CheckData.ReadRestry(key) == "")
            {
                CheckData.WriteRestry(key, CheckData.EncodingData(DateTime.Now.ToString("yyyyMMdd")));
            }
            DateTime created;
            if (!DateTime.TryParseExact(CheckData.DecodingData(CheckData.ReadRestry(key)), "yyyyMMdd", null, DateTimeStyles.None, out created) || created > DateTime.Now.Date || this.flyReg.IsPassFreeDate())
            {
                FlyReg.ErrorMeg = "试用期已过，无法继续使用";
                return false;
            }
            string trial = "试用版，还剩 " + (created.AddDays(CheckData.TrialVersion()) - DateTime.Now.Date).Days + " 天";
            this.Text = this.registeredTitle + " - " + trial;
            FileIO.WriteLine(trial);
            return true;
        }

        /// <summary>
        /// 注册: checks a typed code; when it is refused, FlyReg.ErrorMeg says why
        /// </summary>
        public bool RegisterCode(string code)
        {
            FlyReg.ErrorMeg = "注册码错误";
            if (!this.flyReg.CheckRegCode(code))
            {
                return false;
            }
            FlyBookOptions.ReadRegistCode();
            this.Text = this.registeredTitle;
            return true;
        }

        private void registerMenu_Click(object sender, EventArgs e)
        {
            TextBox codeBox = new TextBox();
            if (AskFor("机器码：" + this.flyReg.getusername() + "    请输入注册码：", codeBox))
            {
                MessageBox.Show(this, this.RegisterCode(codeBox.Text) ? "注册成功" : FlyReg.ErrorMeg, "注册");
            }
        }
    }
}
