/*
 * Walks the MainMenu control through its pages on a bare form, reading the title label and the
 * controls hosted in the item strip to check where each press and the back button lead.
 */
using System.Linq;
using System.Windows.Forms;
using MainMenu = VectorStarExpand.MainMenu;
using Xunit;

namespace Tests
{
    [Collection("Analyzer")]
    public class MainMenuTests
    {
        private static string Title(MainMenu iMenu)
        {
            // Searches child controls recursively and takes the first match; an absent name throws
            // on the index.
            return iMenu.Controls.Find("label_MenuTitle", true)[0].Text;
        }

        private static Control[] Page(MainMenu iMenu)
        {
            ToolStrip tItems = (ToolStrip)iMenu.Controls.Find("toolStrip_Items", true)[0];
            // Every item must be a ToolStripControlHost, or the Cast throws.
            return tItems.Items.Cast<ToolStripControlHost>().Select(h => h.Control).ToArray();
        }

        [Fact]
        public void PagesOpenUnderTheirTitlesAndBackLeadsHome()
        {
            Ui.Run(() =>
            {
                using (Form tForm = new Form())
                {
                    MainMenu tMenu = new MainMenu();
                    tForm.Controls.Add(tMenu);
                    tForm.Show();
                    Assert.Equal("VNA", Title(tMenu));

                    // A press on an item's value box is a press on the item.
                    int tPresses = 0;
                    tMenu.m_Measurement.Click += (sender, e) => tPresses++;
                    Ui.Press(tMenu.m_Measurement.ItemValue);
                    // The item's Click fires exactly once for the press on its value box, and the
                    // Measurement page opens.
                    Assert.Equal(1, tPresses);
                    Assert.Equal("Measurement", Title(tMenu));
                    tMenu.MenuHome_TB();

                    Ui.Press(tMenu.m_Display);
                    Assert.Equal("Display", Title(tMenu));
                    Assert.Equal(new Control[] { tMenu.Display_AllocateChannels, tMenu.Display_NumberOfTraces, tMenu.Display_AllocateTraces, tMenu.Display_MultiTrace }, Page(tMenu));

                    Ui.Press(tMenu.Display_AllocateChannels);
                    Assert.Equal("Allocate\nChannels", Title(tMenu));
                    Ui.Press(tMenu.Display_AllocateChannels_2Block);
                    // Picking the 2Block allocation returns to the Display page instead of staying
                    // on the sub-page.
                    Assert.Equal("Display", Title(tMenu));
                    Assert.Contains(tMenu.Display_MultiTrace, Page(tMenu));

                    ToolStrip tButtons = (ToolStrip)tMenu.Controls.Find("toolStrip_Buttons", true)[0];
                    tButtons.Items["ToolStripButton_back"].PerformClick();
                    Assert.Equal("VNA", Title(tMenu));
                    Assert.Equal(13, Page(tMenu).Length);
                    // Home shows 13 items and hides the back button.
                    Assert.False(tButtons.Items["ToolStripButton_back"].Visible);
                }
            });
        }
    }
}
