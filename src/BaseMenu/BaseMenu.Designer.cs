namespace BaseMenu
{
    partial class BaseMenu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                DisposePages(_HomeMenuItems);
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label_MenuTitle = new System.Windows.Forms.Label();
            this.toolStrip_Items = new System.Windows.Forms.ToolStrip();
            this.toolStrip_Buttons = new System.Windows.Forms.ToolStrip();
            this.ToolStripButton_back = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButton_next = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButton_home = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_MenuTitle
            // 
            this.label_MenuTitle.BackColor = System.Drawing.Color.FromArgb(48, 48, 98);
            this.label_MenuTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_MenuTitle.ForeColor = System.Drawing.Color.White;
            this.label_MenuTitle.Location = new System.Drawing.Point(0, 0);
            this.label_MenuTitle.Name = "label_MenuTitle";
            this.label_MenuTitle.Size = new System.Drawing.Size(209, 46);
            this.label_MenuTitle.TabIndex = 0;
            this.label_MenuTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip_Items
            // 
            this.toolStrip_Items.BackColor = System.Drawing.Color.FromArgb(239, 235, 232);
            this.toolStrip_Items.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip_Items.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Items.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip_Items.Name = "toolStrip_Items";
            this.toolStrip_Items.Padding = new System.Windows.Forms.Padding(2);
            this.toolStrip_Items.TabIndex = 1;
            // 
            // toolStrip_Buttons
            // 
            this.toolStrip_Buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip_Buttons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Buttons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButton_back,
            this.ToolStripButton_next,
            this.ToolStripButton_home});
            this.toolStrip_Buttons.Name = "toolStrip_Buttons";
            this.toolStrip_Buttons.TabIndex = 2;
            // 
            // ToolStripButton_back
            // 
            this.ToolStripButton_back.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ToolStripButton_back.Name = "ToolStripButton_back";
            this.ToolStripButton_back.Text = "Back";
            this.ToolStripButton_back.Click += new System.EventHandler(this.ToolStripButton_back_Click);
            // 
            // ToolStripButton_next
            // 
            this.ToolStripButton_next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ToolStripButton_next.Name = "ToolStripButton_next";
            this.ToolStripButton_next.Text = "Next";
            this.ToolStripButton_next.Click += new System.EventHandler(this.ToolStripButton_next_Click);
            // 
            // ToolStripButton_home
            // 
            this.ToolStripButton_home.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ToolStripButton_home.Name = "ToolStripButton_home";
            this.ToolStripButton_home.Text = "Home";
            this.ToolStripButton_home.Click += new System.EventHandler(this.ToolStripButton_home_Click);
            // 
            // BaseMenu
            // 
            this.Controls.Add(this.toolStrip_Items);
            this.Controls.Add(this.toolStrip_Buttons);
            this.Controls.Add(this.label_MenuTitle);
            this.Name = "BaseMenu";
            this.Size = new System.Drawing.Size(209, 646);
            this.toolStrip_Buttons.ResumeLayout(false);
            this.toolStrip_Buttons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.Label label_MenuTitle;
        protected System.Windows.Forms.ToolStrip toolStrip_Items;
        protected System.Windows.Forms.ToolStrip toolStrip_Buttons;
        protected System.Windows.Forms.ToolStripButton ToolStripButton_back;
        protected System.Windows.Forms.ToolStripButton ToolStripButton_next;
        protected System.Windows.Forms.ToolStripButton ToolStripButton_home;
    }
}
