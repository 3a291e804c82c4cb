/*
 * Paints a menu soft key itself and holds the data the menu panel reads to move between pages. The
 * display flags, Text and the hover state each feed OnPaint, so their setters or mouse handlers
 * call Invalidate to redraw the key. BaseMenu.MenuNext_TB reads MenuItems, HomeMenuItems,
 * MenuTitle and the three Available flags when this key becomes the active item, and MenuBack_TB
 * follows MotherItem_TB. The value box forwards its own press to the key's Click, so handlers
 * subscribe to the key alone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Base.Types;

namespace BaseMenu
{
    /// <summary>
    /// A soft key of the menu, hosted in a ToolStripControlHost. It shows its Text (line breaks
    /// kept), an option circle (IsShowEllipse), a triangle for an item that opens a page
    /// (IsShowTriangle) and the value box ItemValue (IsShowTextBox). A press anywhere on it, the
    /// value box included, raises Click once. The other members hold what the menu and the main
    /// form need: the page it opens, its mother item and how it takes typed input.
    /// </summary>
    public partial class m_ToolStripButtonTextBox : UserControl
    {
        private bool _IsShowTextBox = false;
        private bool _IsShowTriangle = false;
        private bool _IsShowEllipse = false;
        private bool _IsEnableInput = false;
        private string _InputBarTitle = "";
        private UnitType _UnitType = UnitType.UnitType_None;
        /// <summary>
        /// BaseMenu.MenuBack_TB makes this item active and shows its page; when it is null, the
        /// home page is shown instead.
        /// </summary>
        private m_ToolStripButtonTextBox _MotherItem_TB = null;
        /// <summary>
        /// When null, BaseMenu.MenuNext_TB returns without changing the page.
        /// </summary>
        private ToolStripItem[] _MenuItems = null;
        /// <summary>
        /// When not null, MenuNext_TB keeps it as the home page, and BaseMenu disposes pages
        /// starting from it.
        /// </summary>
        private ToolStripItem[] _HomeMenuItems = null;
        /// <summary>
        /// When empty, the menu title falls back to Text.
        /// </summary>
        private string _MenuTitle = "";
        private bool _BackAvailable = false;
        private bool _NextAvailable = false;
        private bool _HomeAvailable = false;
        /// <summary>
        /// Set on mouse enter and cleared on leave; OnPaint uses it to pick the light blue hover
        /// fill.
        /// </summary>
        private bool _IsMouseOver = false;

        public m_ToolStripButtonTextBox()
        {
            InitializeComponent();
            // UserPaint with double buffering lets OnPaint draw the whole key without flicker, and
            // ResizeRedraw repaints it on resize so the triangle and text follow the new width.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        #region Properties
        /// <summary>
        /// Overridden so that a new Text triggers a repaint, because the text is drawn by OnPaint
        /// rather than by a child control.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }
        public TextBox ItemValue
        {
            get { return textBox_ItemValue; }
        }
        public bool IsShowTextBox
        {
            get { return _IsShowTextBox; }
            set
            {
                _IsShowTextBox = value;
                textBox_ItemValue.Visible = value;
            }
        }
        public bool IsShowTriangle
        {
            get { return _IsShowTriangle; }
            set
            {
                _IsShowTriangle = value;
                Invalidate();
            }
        }
        public bool IsShowEllipse
        {
            get { return _IsShowEllipse; }
            set
            {
                _IsShowEllipse = value;
                Invalidate();
            }
        }
        public bool IsEnableInput
        {
            get { return _IsEnableInput; }
            set { _IsEnableInput = value; }
        }
        public string InputBarTitle
        {
            get { return _InputBarTitle; }
            set { _InputBarTitle = value; }
        }
        public UnitType UnitType
        {
            get { return _UnitType; }
            set { _UnitType = value; }
        }
        public m_ToolStripButtonTextBox MotherItem_TB
        {
            get { return _MotherItem_TB; }
            set { _MotherItem_TB = value; }
        }
        public ToolStripItem[] MenuItems
        {
            get { return _MenuItems; }
            set { _MenuItems = value; }
        }
        public ToolStripItem[] HomeMenuItems
        {
            get { return _HomeMenuItems; }
            set { _HomeMenuItems = value; }
        }
        public string MenuTitle
        {
            get { return _MenuTitle; }
            set { _MenuTitle = value; }
        }
        public bool BackAvailable
        {
            get { return _BackAvailable; }
            set { _BackAvailable = value; }
        }
        public bool NextAvailable
        {
            get { return _NextAvailable; }
            set { _NextAvailable = value; }
        }
        public bool HomeAvailable
        {
            get { return _HomeAvailable; }
            set { _HomeAvailable = value; }
        }
        #endregion

        /// <summary>
        /// The key keeps its own size in the menu's strip.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Ignores the proposed size, so the strip neither stretches nor shrinks the key.
            return Size;
        }

        private void textBox_ItemValue_Click(object sender, EventArgs e)
        {
            // Raises the key's own Click, with the key as sender, so handlers cannot tell a press
            // on the box from a press on the key.
            OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _IsMouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _IsMouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The rectangle is inset by 1 and is 3 pixels smaller than the control, so the 1-pixel
            // border fits inside it: at width 200 it spans x 1 to 198.
            Rectangle tRect = new Rectangle(1, 1, Width - 3, Height - 3);
            using (Brush tBrush = new SolidBrush(_IsMouseOver ? Color.FromArgb(214, 226, 244) : Color.FromArgb(250, 248, 246)))
                g.FillRectangle(tBrush, tRect);
            using (Pen tPen = new Pen(Color.FromArgb(160, 160, 170)))
                g.DrawRectangle(tPen, tRect);
            int textLeft = 8;
            if (_IsShowEllipse)
            {
                g.DrawEllipse(Pens.DimGray, 7, Height / 2 - 6, 12, 12);
                // The circle covers x 7 to 19, so the text starts at 26 to leave a gap after it.
                textLeft = 26;
            }
            if (_IsShowTriangle)
            {
                // The triangle is 7 wide and 12 tall: at width 200 it covers x 186 to 193, and the
                // text area (200 - 8 - 18 = 174 wide from x 8) ends at 182, clear of it.
                int tX = Width - 14;
                int tY = Height / 2;
                g.FillPolygon(Brushes.DimGray, new Point[] { new Point(tX, tY - 6), new Point(tX + 7, tY), new Point(tX, tY + 6) });
            }
            // With a value box the text keeps the upper part, else it is centred on the key.
            Rectangle textRect = new Rectangle(textLeft, 2, Width - textLeft - 18, _IsShowTextBox ? textBox_ItemValue.Top - 2 : Height - 4);
            // WordBreak wraps long text inside the area. With the value box at top 19, the text
            // area is 17 high.
            TextRenderer.DrawText(g, Text, Font, textRect, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
