namespace BaseMenu
{
    partial class AdjustButton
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
            this.button_Up = new System.Windows.Forms.Button();
            this.button_Down = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_Up
            // 
            this.button_Up.Dock = System.Windows.Forms.DockStyle.Top;
            this.button_Up.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Up.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.button_Up.Name = "button_Up";
            this.button_Up.TabIndex = 0;
            this.button_Up.TabStop = false;
            this.button_Up.Text = "▲";
            this.button_Up.Click += new System.EventHandler(this.button_Up_Click);
            // 
            // button_Down
            // 
            this.button_Down.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_Down.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Down.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.button_Down.Name = "button_Down";
            this.button_Down.TabIndex = 1;
            this.button_Down.TabStop = false;
            this.button_Down.Text = "▼";
            this.button_Down.Click += new System.EventHandler(this.button_Down_Click);
            // 
            // AdjustButton
            // 
            this.Controls.Add(this.button_Down);
            this.Controls.Add(this.button_Up);
            this.Name = "AdjustButton";
            this.Size = new System.Drawing.Size(20, 35);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.AdjustButton_Layout);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button button_Up;
        private System.Windows.Forms.Button button_Down;
    }
}
