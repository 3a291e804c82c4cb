using System.Windows.Forms;
using Base.Types;

namespace BaseMenu
{
    /// <summary>
    /// A button of the input bar that shows its ButtonType.
    /// </summary>
    public class iButton : Button
    {
        private ButtonType _ButtonType = ButtonType.Enter;

        public iButton()
        {
            Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F);
            Text = _ButtonType.ToString();
        }

        public ButtonType ButtonType
        {
            get { return _ButtonType; }
            set
            {
                _ButtonType = value;
                Text = _ButtonType.ToString();
            }
        }
    }
}
