using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BaseMenu
{
    /// <summary>
    /// A small frameless window with big text (ShowTips) and, under it, the entries of
    /// remarkList (ShowRemark). ShowUp shows it; ReLocate keeps it at the top right of its
    /// parent.
    /// </summary>
    public partial class TipsWindow : Form
    {
        public List<string> remarkList = new List<string>();

        public TipsWindow()
        {
            InitializeComponent();
        }

        public void ShowTips(string text, Color fore, Color back)
        {
            label_Tips.Text = text;
            label_Tips.ForeColor = fore;
            label_Tips.BackColor = back;
        }

        public void ShowRemark(Color fore, Color back)
        {
            label_Remark.Text = string.Join("\n", remarkList.ToArray());
            label_Remark.ForeColor = fore;
            label_Remark.BackColor = back;
        }

        public void ShowUp()
        {
            ReLocate();
            Show();
            BringToFront();
        }

        public void ReLocate()
        {
            if (Parent != null)
                Location = new Point(Parent.ClientSize.Width - Width - 10, 10);
        }
    }
}
