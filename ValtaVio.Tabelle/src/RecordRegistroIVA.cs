/*
 * Record keyed by a string code that holds a year, defaulting to the current system year unless a
 * constructor is given one, plus a last number and last month that start at 0 and 1. The code and
 * year constructors chain onto the parameterless one.
 */
using System;

namespace ValtaVio.Tabelle
{
	public class RecordRegistroIVA:RecordCodiceStringa
	{
		private int iAnno=0;
		private int iUltimoNumero=0;
		private int iUltimoMese=1;

		
		public RecordRegistroIVA()
		{
			iAnno = DateTime.Now.Year;
			this.UltimoNumero = 0;
		}
		public int Anno
		{
			set
			{
				this.iAnno = value;
			}
			get
			{
				return this.iAnno;
			}
		}
		public int UltimoNumero 
		{
			set
			{
				this.iUltimoNumero = value;
			}
			get
			{
				return this.iUltimoNumero;
			}
		}
		public int UltimoMese
		{
			set
			{
				this.iUltimoMese = value;
			}
			get
			{
				return this.iUltimoMese;
			}
		}
		/// <summary>
		/// Chains to the parameterless constructor first, so the year is already set to the current
		/// year.
		/// </summary>
		public RecordRegistroIVA(string cod) : this()
		{
			this.Codice = cod;
		}
		public RecordRegistroIVA(string cod, int anno) : this(cod)
		{
			this.Anno = anno;
		}
		public RecordRegistroIVA Copy()
		{
			RecordRegistroIVA RecordTmp= new RecordRegistroIVA();
			return RecordTmp;
		}
	}
}
