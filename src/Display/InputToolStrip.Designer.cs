namespace VectorStarExpand.Display
{
    partial class InputToolStrip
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputToolStrip));
            this.label_Title = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.unitCell1 = new BaseMenu.UnitCell();
            this.adjustButton_Small = new BaseMenu.AdjustButton();
            this.adjustButton_Large = new BaseMenu.AdjustButton();
            this.iButton_Enter = new BaseMenu.iButton();
            this.iButton_Close = new BaseMenu.iButton();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_Title.Dock = System.Windows.Forms.DockStyle.Left;
            this.label_Title.Font = new System.Drawing.Font("SimSun", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Title.ForeColor = System.Drawing.Color.White;
            this.label_Title.Location = new System.Drawing.Point(0, 0);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(100, 35);
            this.label_Title.TabIndex = 1;
            this.label_Title.Text = "Title";
            this.label_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_Title.TextChanged += new System.EventHandler(this.label_Title_TextChanged);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBox1.Font = new System.Drawing.Font("SimSun", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(100, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(296, 36);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // unitCell1
            // 
            this.unitCell1.BackColor = System.Drawing.Color.Transparent;
            this.unitCell1.Dock = System.Windows.Forms.DockStyle.Right;
            this.unitCell1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.unitCell1.Location = new System.Drawing.Point(653, 0);
            this.unitCell1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.unitCell1.Name = "unitCell1";
            this.unitCell1.SetUnitType = Base.Types.UnitType.Percent;
            this.unitCell1.Size = new System.Drawing.Size(68, 35);
            this.unitCell1.TabIndex = 9;
            this.unitCell1.Unit = "";
            // 
            // adjustButton_Small
            // 
            this.adjustButton_Small.Dock = System.Windows.Forms.DockStyle.Right;
            this.adjustButton_Small.Location = new System.Drawing.Point(722, 0);
            this.adjustButton_Small.Name = "adjustButton_Small";
            this.adjustButton_Small.Size = new System.Drawing.Size(20, 35);
            this.adjustButton_Small.TabIndex = 8;
            // 
            // adjustButton_Large
            // 
            this.adjustButton_Large.Dock = System.Windows.Forms.DockStyle.Right;
            this.adjustButton_Large.Location = new System.Drawing.Point(742, 0);
            this.adjustButton_Large.Name = "adjustButton_Large";
            this.adjustButton_Large.Size = new System.Drawing.Size(52, 35);
            this.adjustButton_Large.TabIndex = 7;
            // 
            // iButton_Enter
            // 
            this.iButton_Enter.BackColor = System.Drawing.Color.Transparent;
            this.iButton_Enter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("iButton_Enter.BackgroundImage")));
            this.iButton_Enter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.iButton_Enter.ButtonType = Base.Types.ButtonType.Enter;
            this.iButton_Enter.Dock = System.Windows.Forms.DockStyle.Right;
            this.iButton_Enter.Location = new System.Drawing.Point(794, 0);
            this.iButton_Enter.Margin = new System.Windows.Forms.Padding(0);
            this.iButton_Enter.Name = "iButton_Enter";
            this.iButton_Enter.Size = new System.Drawing.Size(32, 35);
            this.iButton_Enter.TabIndex = 6;
            this.iButton_Enter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.iButton_Enter.UseVisualStyleBackColor = false;
            this.iButton_Enter.Click += new System.EventHandler(this.iButton_Enter_Click);
            // 
            // iButton_Close
            // 
            this.iButton_Close.BackColor = System.Drawing.Color.Transparent;
            this.iButton_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("iButton_Close.BackgroundImage")));
            this.iButton_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.iButton_Close.ButtonType = Base.Types.ButtonType.Close;
            this.iButton_Close.Dock = System.Windows.Forms.DockStyle.Right;
            this.iButton_Close.Location = new System.Drawing.Point(826, 0);
            this.iButton_Close.Margin = new System.Windows.Forms.Padding(0);
            this.iButton_Close.Name = "iButton_Close";
            this.iButton_Close.Size = new System.Drawing.Size(32, 35);
            this.iButton_Close.TabIndex = 5;
            this.iButton_Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.iButton_Close.UseVisualStyleBackColor = false;
            this.iButton_Close.Click += new System.EventHandler(this.iButton_Close_Click);
            // 
            // InputToolStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.unitCell1);
            this.Controls.Add(this.adjustButton_Small);
            this.Controls.Add(this.adjustButton_Large);
            this.Controls.Add(this.iButton_Enter);
            this.Controls.Add(this.iButton_Close);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label_Title);
            this.Name = "InputToolStrip";
            this.Size = new System.Drawing.Size(858, 35);
            this.ClientSizeChanged += new System.EventHandler(this.InputToolStrip_ClientSizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.TextBox textBox1;
        private BaseMenu.iButton iButton_Close;
        private BaseMenu.iButton iButton_Enter;
        private BaseMenu.AdjustButton adjustButton_Large;
        private BaseMenu.AdjustButton adjustButton_Small;
        private BaseMenu.UnitCell unitCell1;
    }
}
