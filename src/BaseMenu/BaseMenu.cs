using System;
using System.Windows.Forms;

namespace BaseMenu
{
    /// <summary>
    /// The soft-key menu panel: a title on top, the items of one page in a vertical strip, and
    /// back, next and home buttons at the bottom. A page is the MenuItems array of a
    /// m_ToolStripButtonTextBox; the item whose page is shown is active_ToolStripButtonTextBox.
    /// </summary>
    public partial class BaseMenu : UserControl
    {
        private m_ToolStripButtonTextBox _active_ToolStripButtonTextBox = null;
        private ToolStripItem[] _HomeMenuItems = null;
        private string _HomeTitle = null;

        /// <summary>
        /// Raised each time a page is shown.
        /// </summary>
        public event EventHandler PageChanged;

        public BaseMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The item whose page MenuNext_TB shows and from which MenuBack_TB steps back.
        /// </summary>
        public m_ToolStripButtonTextBox active_ToolStripButtonTextBox
        {
            get { return _active_ToolStripButtonTextBox; }
            set { _active_ToolStripButtonTextBox = value; }
        }

        /// <summary>
        /// Shows the active item's page under its MenuTitle (its Text where it has none), with the
        /// back, next and home buttons that the item allows.
        /// </summary>
        public void MenuNext_TB()
        {
            m_ToolStripButtonTextBox tItem = active_ToolStripButtonTextBox;
            if (tItem == null || tItem.MenuItems == null) return;
            // The first page left is the home page, so its title is kept for the way back.
            if (_HomeTitle == null)
                _HomeTitle = label_MenuTitle.Text;
            if (tItem.HomeMenuItems != null)
                _HomeMenuItems = tItem.HomeMenuItems;
            ShowPage(tItem.MenuItems, string.IsNullOrEmpty(tItem.MenuTitle) ? tItem.Text : tItem.MenuTitle);
            ToolStripButton_back.Visible = tItem.BackAvailable;
            ToolStripButton_next.Visible = tItem.NextAvailable;
            ToolStripButton_home.Visible = tItem.HomeAvailable;
        }

        /// <summary>
        /// Shows the page that holds the active item: its mother item's page, the mother becoming
        /// the active item, or the home page for a top-level item.
        /// </summary>
        public void MenuBack_TB()
        {
            if (active_ToolStripButtonTextBox == null) return;
            if (active_ToolStripButtonTextBox.MotherItem_TB != null)
            {
                active_ToolStripButtonTextBox = active_ToolStripButtonTextBox.MotherItem_TB;
                MenuNext_TB();
            }
            else
                MenuHome_TB();
        }

        /// <summary>
        /// Shows the home page under its own title, with the three buttons hidden.
        /// </summary>
        public void MenuHome_TB()
        {
            if (_HomeMenuItems == null) return;
            active_ToolStripButtonTextBox = null;
            ShowPage(_HomeMenuItems, _HomeTitle);
            ToolStripButton_back.Visible = false;
            ToolStripButton_next.Visible = false;
            ToolStripButton_home.Visible = false;
        }

        private void ShowPage(ToolStripItem[] iItems, string iTitle)
        {
            toolStrip_Items.SuspendLayout();
            toolStrip_Items.Items.Clear();
            toolStrip_Items.Items.AddRange(iItems);
            toolStrip_Items.ResumeLayout();
            label_MenuTitle.Text = iTitle;
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disposes the items of a page and of the pages that they open. The pages that are not
        /// shown belong to no control, so nothing else disposes them before they are finalized.
        /// </summary>
        private static void DisposePages(ToolStripItem[] iItems)
        {
            if (iItems == null) return;
            foreach (ToolStripItem tItem in iItems)
            {
                if (tItem.IsDisposed) continue;
                tItem.Dispose();
                ToolStripControlHost tHost = tItem as ToolStripControlHost;
                if (tHost != null && tHost.Control is m_ToolStripButtonTextBox)
                    DisposePages(((m_ToolStripButtonTextBox)tHost.Control).MenuItems);
            }
        }

        private void ToolStripButton_back_Click(object sender, EventArgs e)
        {
            MenuBack_TB();
        }

        private void ToolStripButton_next_Click(object sender, EventArgs e)
        {
            MenuNext_TB();
        }

        private void ToolStripButton_home_Click(object sender, EventArgs e)
        {
            MenuHome_TB();
        }
    }
}
