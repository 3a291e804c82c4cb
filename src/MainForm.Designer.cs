namespace VectorStarExpand
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel_Channels = new System.Windows.Forms.Panel();
            this.dataGridView_RippleBands = new System.Windows.Forms.DataGridView();
            this.Column_Type = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column_Start = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Stop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_MaxRipple = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Ripple = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Pass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inputToolStrip1 = new VectorStarExpand.Display.InputToolStrip();
            this.mainMenu1 = new VectorStarExpand.MainMenu();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RippleBands)).BeginInit();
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
            // dataGridView_RippleBands
            // 
            this.dataGridView_RippleBands.AllowUserToAddRows = false;
            this.dataGridView_RippleBands.AllowUserToDeleteRows = false;
            this.dataGridView_RippleBands.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_RippleBands.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Type,
            this.Column_Start,
            this.Column_Stop,
            this.Column_MaxRipple,
            this.Column_Ripple,
            this.Column_Pass});
            this.dataGridView_RippleBands.Dock = System.Windows.Forms.DockStyle.Right;
            this.dataGridView_RippleBands.Name = "dataGridView_RippleBands";
            this.dataGridView_RippleBands.RowHeadersWidth = 24;
            this.dataGridView_RippleBands.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_RippleBands.Size = new System.Drawing.Size(430, 800);
            this.dataGridView_RippleBands.TabIndex = 3;
            this.dataGridView_RippleBands.Visible = false;
            this.dataGridView_RippleBands.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RippleBands_CellValueChanged);
            // 
            // Column_Type
            // 
            this.Column_Type.HeaderText = "Type";
            this.Column_Type.Items.AddRange(new object[] { "ON", "OFF" });
            this.Column_Type.Name = "Column_Type";
            this.Column_Type.Width = 55;
            // 
            // Column_Start
            // 
            this.Column_Start.HeaderText = "Start";
            this.Column_Start.Name = "Column_Start";
            this.Column_Start.Width = 80;
            // 
            // Column_Stop
            // 
            this.Column_Stop.HeaderText = "Stop";
            this.Column_Stop.Name = "Column_Stop";
            this.Column_Stop.Width = 80;
            // 
            // Column_MaxRipple
            // 
            this.Column_MaxRipple.HeaderText = "Max Ripple";
            this.Column_MaxRipple.Name = "Column_MaxRipple";
            this.Column_MaxRipple.Width = 70;
            // 
            // Column_Ripple
            // 
            this.Column_Ripple.HeaderText = "Ripple";
            this.Column_Ripple.Name = "Column_Ripple";
            this.Column_Ripple.ReadOnly = true;
            this.Column_Ripple.Width = 60;
            // 
            // Column_Pass
            // 
            this.Column_Pass.HeaderText = "Pass";
            this.Column_Pass.Name = "Column_Pass";
            this.Column_Pass.ReadOnly = true;
            this.Column_Pass.Width = 40;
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
            this.mainMenu1.PageChanged += new System.EventHandler(this.mainMenu1_PageChanged);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.panel_Channels);
            this.Controls.Add(this.dataGridView_RippleBands);
            this.Controls.Add(this.inputToolStrip1);
            this.Controls.Add(this.mainMenu1);
            this.Name = "MainForm";
            this.Text = "VNA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RippleBands)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel_Channels;
        private System.Windows.Forms.DataGridView dataGridView_RippleBands;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column_Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Start;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Stop;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_MaxRipple;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Ripple;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Pass;
        private VectorStarExpand.Display.InputToolStrip inputToolStrip1;
        private VectorStarExpand.MainMenu mainMenu1;
    }
}
