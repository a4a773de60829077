/*
 * Casts a Manzana held as a Fruta to the unrelated Naranja type, so the runtime rejects the cast
 * and the catch block prints the exception message between ENTER pauses.
 */
using System;

namespace TypeSafety
{
	abstract class Fruta
	{
		protected Fruta()
		{
		}
	}
	class Naranja : Fruta
	{
		public Naranja()
		{
		}
	}

	class Manzana : Fruta
	{
		public Manzana()
		{
		}
	}

	class AplicacionCasting
	{
		static void Main(string[] args)
		{
			Console.WriteLine("\nPresione ENTER para demostrar type safe casting");
			Console.ReadLine();

			Fruta objetoBase = new Manzana();
			try
			{
				// Throws InvalidCastException before objeto is assigned.
				Naranja objeto = (Naranja) objetoBase;
			}
			catch(Exception e)
			{
				Console.WriteLine("\nOcurrió una excepción: " + e.Message);
			}		

			Console.Write("Presione ENTER para continuar");
			Console.ReadLine();
		}
	}
}
