/*
 * Opens the real main window and checks that the search-type list holds the two makers' names in
 * the controller's order.
 */
using System.Linq;
using System.Windows.Forms;
using BriviZo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JumbleKey.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowOpensWithBothSearchTypes()
        {
            using (FrmWordFind form = new FrmWordFind())
            {
                form.Show();
                // The true argument makes Find search nested controls as well as the form's direct
                // children.
                ComboBox types = (ComboBox)form.Controls.Find("cboSearchType", true)[0];
                Assert.Equal(new[] { "Word Jumble", "Crossword" }, types.Items.Cast<string>());
            }
        }
    }
}
