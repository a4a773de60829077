using System;
using System.Text;

namespace StringBuilder
{
    class AplicacionStringBuilder
    {
        static void Main(string[] args)
        {
            try
            {
                // Crear un objeto StringBuilder
                System.Text.StringBuilder builder = new System.Text.StringBuilder(5, 10);

                // Fifteen appends exceed the maximum capacity of 10, so steps 0 to 9 print and the
                // eleventh Append throws, ending the loop early.
                for (int i = 0; i < 15; i++)
                {
                    // Anexar X a StringBuilder
                    builder.Append("X");

                    // Escribir i y builder en la consola
                    Console.WriteLine(i + ". " + builder);
                }
            }
            catch (Exception ex)
            {
                // Catching here lets execution reach ReadLine, so the console waits after the
                // error.
                Console.WriteLine("\nOcurrió una excepción: " + ex.Message + "\n\n");
            }

            // Esperar al usuario
            Console.ReadLine();
        }
    }
}
