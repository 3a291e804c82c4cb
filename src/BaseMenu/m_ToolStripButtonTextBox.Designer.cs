namespace BaseMenu
{
    partial class m_ToolStripButtonTextBox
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.textBox_ItemValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_ItemValue
            // 
            this.textBox_ItemValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_ItemValue.BackColor = System.Drawing.Color.White;
            this.textBox_ItemValue.Location = new System.Drawing.Point(72, 19);
            this.textBox_ItemValue.Name = "textBox_ItemValue";
            this.textBox_ItemValue.ReadOnly = true;
            this.textBox_ItemValue.Size = new System.Drawing.Size(108, 20);
            this.textBox_ItemValue.TabIndex = 0;
            this.textBox_ItemValue.TabStop = false;
            this.textBox_ItemValue.Visible = false;
            this.textBox_ItemValue.Click += new System.EventHandler(this.textBox_ItemValue_Click);
            // 
            // m_ToolStripButtonTextBox
            // 
            this.Controls.Add(this.textBox_ItemValue);
            this.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.Name = "m_ToolStripButtonTextBox";
            this.Size = new System.Drawing.Size(200, 42);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBox_ItemValue;
    }
}
