/*
 * Drives the DataSigning form. Verifying before any signature exists must say so, and creating one
 * must fill the signature box. After that the original data must verify and the altered data must
 * fail. The program runs with the current directory set to 006_DataSigning/bin/Debug under the
 * folder that holds Security.sln, and the old directory is restored afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class DataSigningTests
{
    [Fact]
    public void SignatureVerifiesOnlyTheOriginalData()
    {
        string start = Environment.CurrentDirectory;
        string repo = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test's base directory until Security.sln is found; TrimEnd('/') makes
        // GetDirectoryName drop the last folder rather than only a trailing slash.
        while (!File.Exists(Path.Combine(repo, "Security.sln")))
            repo = Path.GetDirectoryName(repo.TrimEnd('/'));
        // The program finds its keys two folders above the folder it starts in.
        Environment.CurrentDirectory = Path.Combine(repo, "006_DataSigning", "bin", "Debug");
        try
        {
            using (var form = new DataSigning.Principal())
            {
                Label result = Parts.Field<Label>(form, "ResultLabel");
                Parts.Click(form, "VerifyOrigButton");
                Assert.Equal("Resultado: No se ha generado firma", result.Text);

                Parts.Click(form, "CreateSigButton");
                Assert.NotEqual("", Parts.Field<TextBox>(form, "SignatureTextBox").Text);
                Parts.Click(form, "VerifyOrigButton");
                Assert.Equal("Resultado: Verificación de Firma ha sido Exitosa", result.Text);
                Parts.Click(form, "VerifyAlteredButton");
                Assert.Equal("Resultado: Verificación de Firma ha Fallado", result.Text);
            }
        }
        finally
        {
            // Restored in finally so that a failed assertion doesn't leave later tests running in
            // the program's folder.
            Environment.CurrentDirectory = start;
        }
    }
}
