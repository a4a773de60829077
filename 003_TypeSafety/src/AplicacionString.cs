using System;

namespace TypeSafety
{
    class AplicacionString
    {
        static void Main(string[] args)
        {
            // Instanciamos un string vacío y hacemos que la segunda variable apunte al mismo objeto que la primera.
            var a = string.Empty;
            var b = a;  // b pasa a ser referencia igual de a, por lo que b<-->a
            Console.Write("Antes de concatenar : ");
            CompararReferencias(b, a);

            // Como a es inmutable, hay que crear otro string:
            a += "X";   // a pasa a ser el resultado de la concatenación de "" + "X", un objeto nuevo
            Console.Write("Después de concatenar : ");
            // b still holds the empty string while a now holds a different string, so this call
            // reports distinct objects.
            CompararReferencias(b, a);

            // Keeps the console window open until Enter is pressed.
            Console.ReadLine(); // Le hace poner Enter para finalizar.
        }
        // Este método comprueba si dos referencias hacen referencia a la misma instancia.
        static void CompararReferencias(object o1, object o2)
        {
            // Comparing with ReferenceEquals on object parameters checks identity, so it does not
            // fall back to the string value comparison that == would use.
            if (object.ReferenceEquals(o1, o2))
                Console.WriteLine("Ambas referencias apuntan al mismo objeto");
            else
                Console.WriteLine("Referencias apuntan a objetos distintos");
        }
    }
}
