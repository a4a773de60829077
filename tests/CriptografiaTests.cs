/*
 * Calls the Criptografia form's private encryptData and decryptData through reflection and presses
 * the PasswordEncForm's OK button. A file encrypted with a password must not contain the plain
 * text and must decrypt to it with that password. The password form must accept only a strong,
 * matching pair. Otherwise Password stays null, both boxes are cleared and a modal dialog shows,
 * which the test closes.
 */
using System.IO;
using System.Windows.Forms;
using Criptografia;
using Xunit;

public class CriptografiaTests
{
    [Fact]
    public void EncryptedTextComesBackOnlyWithItsPassword()
    {
        string file = Path.GetTempFileName();
        using (var form = new Principal())
        {
            Parts.Call(form, "encryptData", "sP@kLe4%3", "Texto secreto", file);
            Assert.DoesNotContain("Texto secreto", File.ReadAllText(file));
            Assert.Equal("Texto secreto", Parts.Call(form, "decryptData", "sP@kLe4%3", file));

            string wrong;
            // A wrong password may either throw or return other text; both count as refusal, so an
            // exception is turned into null.
            try { wrong = (string)Parts.Call(form, "decryptData", "sP@kLe4%4", file); }
            catch (System.Exception) { wrong = null; }
            Assert.NotEqual("Texto secreto", wrong);
        }
        File.Delete(file);
    }

    [Theory]
    [InlineData("sP@kLe4%3", "sP@kLe4%3", true)]
    [InlineData("Mateo5", "Mateo5", false)]
    [InlineData("sP@kLe4%3", "sP@kLe4%4", false)]
    public void PasswordFormTakesOnlyAStrongConfirmedPassword(string password, string confirm, bool taken)
    {
        using (var form = new PasswordEncForm())
        {
            form.Show();
            Parts.Field<TextBox>(form, "PasswordTextbox").Text = password;
            Parts.Field<TextBox>(form, "ConfirmTextbox").Text = confirm;
            // The dialog answer is queued before the click because the refusal dialog is modal and
            // would hold PerformClick until something closes it; "Mateo5" matches its
            // confirmation, so it is refused for its strength alone.
            if (!taken)
                Dialogs.OnNext(box => box.Close());
            Parts.Click(form, "OKButton");
            Assert.Equal(taken ? password : null, form.Password);
            Assert.Equal(taken ? password : "", Parts.Field<TextBox>(form, "PasswordTextbox").Text);
            Assert.Equal(taken ? confirm : "", Parts.Field<TextBox>(form, "ConfirmTextbox").Text);
        }
    }
}
