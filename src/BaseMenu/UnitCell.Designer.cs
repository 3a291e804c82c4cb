namespace BaseMenu
{
    partial class UnitCell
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
            this.comboBox_Unit = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBox_Unit
            // 
            this.comboBox_Unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_Unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Unit.Font = new System.Drawing.Font("SimSun", 14F);
            this.comboBox_Unit.Name = "comboBox_Unit";
            this.comboBox_Unit.TabIndex = 0;
            this.comboBox_Unit.SelectedIndexChanged += new System.EventHandler(this.comboBox_Unit_SelectedIndexChanged);
            // 
            // UnitCell
            // 
            this.Controls.Add(this.comboBox_Unit);
            this.Name = "UnitCell";
            this.Size = new System.Drawing.Size(68, 35);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox_Unit;
    }
}
