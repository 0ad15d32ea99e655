/*
 * Comment line bound to an article code: the three-argument constructor stores the cycle id in
 * Numero and the row in Riga, and an empty article becomes a single space.
 */
using Bralarex.Database;
namespace ValtaVio.Tabelle
{
	public class RecordCommentoCiclo: RecordCommento
	{
		private string sArticolo;

		public string Articolo
		{
			get
			{
				return sArticolo;
			}
			set
			{
				if (value.Length == 0 )
				{
					value = " ";
				}
                sArticolo = value;
			}
		}

		public RecordCommentoCiclo()
		{
            Articolo = "";
		}

		public RecordCommentoCiclo(string codice, int idciclo, int riga) 
		{
			Articolo= codice;
			Numero = idciclo;
			Riga = riga;
		}
	}

	
}
