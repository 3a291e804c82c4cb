namespace VectorStarExpand
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel_Channels = new System.Windows.Forms.Panel();
            this.inputToolStrip1 = new VectorStarExpand.Display.InputToolStrip();
            this.mainMenu1 = new VectorStarExpand.MainMenu();
            this.SuspendLayout();
            // 
            // panel_Channels
            // 
            this.panel_Channels.BackColor = System.Drawing.Color.DimGray;
            this.panel_Channels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Channels.Name = "panel_Channels";
            this.panel_Channels.TabIndex = 0;
            this.panel_Channels.Layout += new System.Windows.Forms.LayoutEventHandler(this.panel_Channels_Layout);
            // 
            // inputToolStrip1
            // 
            this.inputToolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.inputToolStrip1.Name = "inputToolStrip1";
            this.inputToolStrip1.TabIndex = 1;
            this.inputToolStrip1.Visible = false;
            // 
            // mainMenu1
            // 
            this.mainMenu1.Dock = System.Windows.Forms.DockStyle.Right;
            this.mainMenu1.Name = "mainMenu1";
            this.mainMenu1.TabIndex = 2;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.panel_Channels);
            this.Controls.Add(this.inputToolStrip1);
            this.Controls.Add(this.mainMenu1);
            this.Name = "MainForm";
            this.Text = "VNA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel_Channels;
        private VectorStarExpand.Display.InputToolStrip inputToolStrip1;
        private VectorStarExpand.MainMenu mainMenu1;
    }
}
