/*
 * Holds cost figures for an article: a cost type, a year and five double costs (current, last,
 * standard, cycle and material). Each is a plain property over a private field that starts at an
 * empty string or zero.
 */
using System.Xml.Schema;

namespace ValtaVio.Tabelle
{
	public class RecordCosti : RecordBralarex
	{
		#region dati
		private string sTipoCosto="";
		private string sArticolo="";
		private double dCosto=0;
		private double dCostoUltimo = 0;
		private double dCostoStandard = 0;
		private double dCostoCiclo =0;
		private double dCostoMateriale =0;
		private int iAnno;

		public string TipoCosto
		{
			get{ return sTipoCosto;}
			set{ sTipoCosto =value;}
		}
		public string Articolo
		{
			get{ return sArticolo;}
			set{ sArticolo =value;}
		}
		public double Costo
		{
			get{ return dCosto;}
			set{ dCosto =value;}
		}
		public double CostoUltimo
		{
			get{ return dCostoUltimo;}
			set{ dCostoUltimo =value;}
		}
		public double CostoCiclo
		{
			get{ return dCostoCiclo;}
			set{ dCostoCiclo =value;}
		}
		public double CostoStandard
		{
			get{ return dCostoStandard;}
			set{ dCostoStandard =value;}
		}
		public double CostoMateriale
		{
			get{ return dCostoMateriale;}
			set{ dCostoMateriale =value;}
		}
		public int Anno
		{
			get{ return iAnno;}
			set{ iAnno =value;}
		}

		/// <summary>
		/// Resets only the year, the type, the article, Costo and CostoMateriale; the other costs
		/// keep their zero initializers.
		/// </summary>
		public RecordCosti()
		{
			Anno=0;	
			sTipoCosto="";
			dCosto=0;
			sArticolo="";
			dCostoMateriale=0;
		}
		#endregion
	}
}
