/*
 * Extends RecordCodiceIntero with a Peso value of type double, which starts at zero and is read
 * and written through its property.
 */
using System.Data.SqlClient;

using Bralarex.Database;

namespace ValtaVio.Tabelle.Trasporti
{
	/// <summary>
	/// Descrizione di RecordTipoDimensione.
	/// </summary>
	public class RecordTipoDimensione : RecordCodiceIntero
	{
		double dPeso = 0;

		public RecordTipoDimensione()
		{
		}

		/// <summary>
		/// Passes the code to the base constructor; Peso stays at zero.
		/// </summary>
		public RecordTipoDimensione(int cod) : base(cod)
		{
		}

		public double Peso
		{
			get
			{
				return dPeso;
			}
			set
			{
				dPeso = value;
			}
		}

		public RecordTipoDimensione Copy()
		{
			RecordTipoDimensione testa = new RecordTipoDimensione();

			return testa;
		}
	}
}
