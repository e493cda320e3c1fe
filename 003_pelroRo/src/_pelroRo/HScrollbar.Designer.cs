using System;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace _pelroRo
{
    partial class HScrollbar
    {
        #region GENERATED CODE: Windows Form Designer

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
			this.mobTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // mobTimer
            // 
            this.mobTimer.Enabled = true;
            this.mobTimer.Tick += new EventHandler(this.OnTimerTick);
            
            this.Name = "HScrollbar";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

namespace Designers
{
    class ScrollbarDesigner : ControlDesigner
    {
        #region 公共属性区
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules rules = base.SelectionRules;
                rules |= SelectionRules.AllSizeable;
                return rules;
            }
        }
        #endregion
    }
}
