/*
 * Clicks btnEjecutar and checks that the Resultados label names the current Windows user and
 * reports them authenticated. It must also end with SI or NO for membership in Administradores.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using Xunit;

public class RolesWindowsTests
{
    [Fact]
    public void ButtonShowsTheCurrentUser()
    {
        using (var form = new RolesWindows.RolesWindows())
        {
            Parts.Click(form, "btnEjecutar");
            string text = Parts.Field<Label>(form, "Resultados").Text;
            Assert.Contains("Nombre de usuario: " + WindowsIdentity.GetCurrent().Name, text);
            Assert.Contains("¿Está autenticado?: True", text);
            Assert.Matches("miembro del grupo Administradores\\?: (SI|NO)$", text);
        }
    }
}
