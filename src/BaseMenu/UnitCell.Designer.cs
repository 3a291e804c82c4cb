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
            this.components = new System.ComponentModel.Container();
            this.label_Unit = new System.Windows.Forms.Label();
            this.contextMenuStrip_Units = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // label_Unit
            // 
            this.label_Unit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_Unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Unit.Font = new System.Drawing.Font("SimSun", 14F);
            this.label_Unit.Name = "label_Unit";
            this.label_Unit.TabIndex = 0;
            this.label_Unit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Unit.Click += new System.EventHandler(this.label_Unit_Click);
            // 
            // contextMenuStrip_Units
            // 
            this.contextMenuStrip_Units.Name = "contextMenuStrip_Units";
            // 
            // UnitCell
            // 
            this.Controls.Add(this.label_Unit);
            this.Name = "UnitCell";
            this.Size = new System.Drawing.Size(68, 35);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label_Unit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Units;
    }
}
