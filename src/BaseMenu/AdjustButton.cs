using System;
using System.Windows.Forms;

namespace BaseMenu
{
    /// <summary>
    /// A step button of the input bar: its upper half raises Increase, its lower half Reduce,
    /// with the button as sender, so that its Name tells a fine step ("Small") from a coarse one.
    /// </summary>
    public partial class AdjustButton : UserControl
    {
        public delegate void Increase_EventHandler(object sender, EventArgs e);
        public delegate void Reduce_EventHandler(object sender, EventArgs e);

        public static event Increase_EventHandler Increase;
        public static event Reduce_EventHandler Reduce;

        public AdjustButton()
        {
            InitializeComponent();
        }

        private void AdjustButton_Layout(object sender, LayoutEventArgs e)
        {
            button_Up.Height = ClientSize.Height / 2;
        }

        private void button_Up_Click(object sender, EventArgs e)
        {
            if (Increase != null)
            {
                Increase(this, e);
            }
        }

        private void button_Down_Click(object sender, EventArgs e)
        {
            if (Reduce != null)
            {
                Reduce(this, e);
            }
        }
    }
}
