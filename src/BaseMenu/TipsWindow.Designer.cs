namespace BaseMenu
{
    partial class TipsWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label_Tips = new System.Windows.Forms.Label();
            this.label_Remark = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Tips
            // 
            this.label_Tips.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_Tips.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.label_Tips.Name = "label_Tips";
            this.label_Tips.Size = new System.Drawing.Size(150, 56);
            this.label_Tips.TabIndex = 0;
            this.label_Tips.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Remark
            // 
            this.label_Remark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Remark.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.label_Remark.Name = "label_Remark";
            this.label_Remark.TabIndex = 1;
            this.label_Remark.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TipsWindow
            // 
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(150, 110);
            this.Controls.Add(this.label_Remark);
            this.Controls.Add(this.label_Tips);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TipsWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label_Tips;
        private System.Windows.Forms.Label label_Remark;
    }
}
