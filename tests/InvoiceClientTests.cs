/*
 * Drives the 008 Invoice Manager form end to end against the running host. It logs in as admin
 * through the login dialog, views the invoices and submits one through the New Invoice dialog.
 * Paying before approval must show an error; after approval, paying must take the invoice off the
 * list. Each modal dialog is answered by a callback queued with Dialogs.OnNext before the click
 * that opens it. A second test checks that New Invoice rejects an amount that is not a number and
 * stays open.
 */
using System.Data;
using System.Windows.Forms;
using SecureInvoiceClient;
using Xunit;

// 008's Invoice Manager against 002 on the host that host.sh starts.
public class InvoiceClientTests
{
    /// <summary>
    /// Finds the row whose description matches in the grid's Invoice table and makes it the grid's
    /// current row before the Approve or Pay click that follows. On no match it returns null and
    /// leaves the selection as it was.
    /// </summary>
    static DataRow Select(InvoiceManagerForm form, string description)
    {
        DataGrid grid = Parts.Field<DataGrid>(form, "dataGrid1");
        DataTable invoices = ((DataSet)grid.DataSource).Tables["Invoice"];
        DataRow row = Invoices.Find(invoices.DataSet, description);
        if (row != null)
            grid.CurrentRowIndex = invoices.Rows.IndexOf(row);
        return row;
    }

    [Fact]
    public void ManagerLogsInAndHandlesAnInvoice()
    {
        // A fresh GUID keeps this run's invoice apart from rows left by earlier runs.
        string description = "Cliente " + System.Guid.NewGuid();
        using (var form = new InvoiceManagerForm())
        {
            Dialogs.OnNext(login =>
            {
                Parts.Field<TextBox>(login, "textBox1").Text = "admin";
                Parts.Field<TextBox>(login, "textBox2").Text = "password";
                Parts.Click(login, "button1");
            });
            Parts.Click(form, "btnLogin");
            Assert.Equal("Username: admin", Parts.Field<Label>(form, "labelLogin").Text);

            Parts.Click(form, "btnView");
            Assert.Equal("Invoice", Parts.Field<DataGrid>(form, "dataGrid1").DataMember);

            // A New Invoice dialog closed without OK submits nothing.
            int count = ((DataSet)Parts.Field<DataGrid>(form, "dataGrid1").DataSource).Tables["Invoice"].Rows.Count;
            Dialogs.OnNext(item => item.Close());
            Parts.Click(form, "btnSubmit");
            Parts.Click(form, "btnView");
            Assert.Equal(count, ((DataSet)Parts.Field<DataGrid>(form, "dataGrid1").DataSource).Tables["Invoice"].Rows.Count);

            Dialogs.OnNext(item =>
            {
                Parts.Field<TextBox>(item, "txtVendor").Text = "Acme Cliente";
                Parts.Field<TextBox>(item, "txtDesc").Text = description;
                Parts.Field<TextBox>(item, "txtAmount").Text = "42";
                Parts.Click(item, "button1");
            });
            Parts.Click(form, "btnSubmit");
            // Approved is compared with the string "false", so the column holds text rather than a
            // bool.
            Assert.Equal("false", Select(form, description)["Approved"]);

            string error = null;
            // box.Text is the dialog's title, captured before the dialog is closed so the
            // assertion can check it after the click returns.
            Dialogs.OnNext(box => { error = box.Text; box.Close(); });
            Parts.Click(form, "btnPay");
            Assert.Equal("Invoice Error", error);

            Parts.Click(form, "btnApprove");
            Assert.Equal("true", Select(form, description)["Approved"]);
            Parts.Click(form, "btnPay");
            // Once paid, the invoice is gone from the list, so Select finds no row and returns
            // null.
            Assert.Null(Select(form, description));
        }
    }

    [Fact]
    public void NewInvoiceKeepsAnAmountThatIsNotANumberOpen()
    {
        using (var item = new NewInvoiceForm())
        {
            Parts.Field<TextBox>(item, "txtAmount").Text = "doce";
            string error = null;
            Dialogs.OnNext(box => { error = box.Text; box.Close(); });
            Parts.Click(item, "button1");
            Assert.Equal("Invoice Error", error);
            Assert.True(item.Visible);
        }
    }
}
