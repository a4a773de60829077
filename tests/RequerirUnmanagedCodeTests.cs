/*
 * Clicks FindWindows twice and checks that the list holds the form's own title. The second click
 * must give the same items, so the list is refilled rather than appended to.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class RequerirUnmanagedCodeTests
{
    [Fact]
    public void EnumWindowsListsTheTopLevelTitlesOnce()
    {
        using (var form = new RequerirUnmanagedCode.frmRequerirUnmanagedCode())
        {
            ListBox list = Parts.Field<ListBox>(form, "listBox1");
            Parts.Click(form, "FindWindows");
            string[] first = list.Items.Cast<string>().ToArray();
            Assert.Contains("Llamando a  Unmanaged Code", first);

            Parts.Click(form, "FindWindows");
            Assert.Equal(first, list.Items.Cast<string>().ToArray());
        }
    }
}
