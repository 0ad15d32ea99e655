/*
 * Extends a document-row record with a document type and four consumed-cost figures, for
 * operators, CDL, suppliers and material. All of them are plain properties that start at empty or
 * zero.
 */
using System.Xml.Schema;


namespace ValtaVio.Tabelle
{
	public class RecordCostoDocumento : RecordDocumentoRiga
	{

	
		#region datiprivati
		private string sTipoDoc="";
		private double dCostoCDLCons=0; 
		private double dCostoFornitoriCons=0;
		private double dCostoMaterialeCons=0;
		private double dCostoOperatoriCons=0;

		public string TipoDoc{get{return sTipoDoc;} set{sTipoDoc=value;}}
		public double CostoOperatoriCons{get{return dCostoOperatoriCons;} set{dCostoOperatoriCons=value;}}
		public double CostoCDLCons{get{return dCostoCDLCons;} set{dCostoCDLCons=value;}}
		public double CostoFornitoriCons{get{return dCostoFornitoriCons;} set{dCostoFornitoriCons=value;}}
		public double CostoMaterialeCons{get{return dCostoMaterialeCons;} set{dCostoMaterialeCons=value;}}
		#endregion

		public RecordCostoDocumento():base()
		{}

		/// <summary>
		/// Chains through the parameterless constructor, and so through base(), before the type is
		/// stored.
		/// </summary>
		public RecordCostoDocumento(string tipo):this()
		{
			sTipoDoc=tipo;
		}

	}
}
