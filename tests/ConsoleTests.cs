using Xunit;

public class ConsoleTests
{
    [Fact]
    public void TypeSafetyReportsTheInvalidCast()
    {
        string output = Parts.RunMain("001_TypeSafety", "TypeSafety.AplicacionCasting", "\n\n");
        Assert.Contains("Ocurrió una excepción: Specified cast is not valid.", output);
        Assert.EndsWith("Presione ENTER para continuar", output);
    }

    [Fact]
    public void ConcatenationMakesANewString()
    {
        string output = Parts.RunMain("003_TypeSafety", "TypeSafety.AplicacionString", "\n");
        // Carriage returns are stripped so the expected text matches whether the program writes
        // Windows or Unix line endings.
        Assert.Equal("Antes de concatenar : Ambas referencias apuntan al mismo objeto\n"
            + "Después de concatenar : Referencias apuntan a objetos distintos\n", output.Replace("\r", ""));
    }

    [Fact]
    public void StringBuilderStopsAtItsCapacity()
    {
        string output = Parts.RunMain("004_StringBuilder", "StringBuilder.AplicacionStringBuilder", "\n");
        Assert.StartsWith("0. X\n", output.Replace("\r", ""));
        Assert.Contains("9. XXXXXXXXXX\n\nOcurrió una excepción: ", output.Replace("\r", ""));
        Assert.DoesNotContain("10. ", output);
    }
}
