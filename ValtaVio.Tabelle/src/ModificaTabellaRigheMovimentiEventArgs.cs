/*
 * Event data that carries one RigaMovimento2 record, exposed read-only through Tabella; the
 * parameterless constructor leaves it null.
 */
using System; 
 
namespace ValtaVio.Tabelle
{	
	public class ModificaTabellaRigheMovimentiEventArgs : System.EventArgs
	{
		private RigaMovimento2 recArticolo;
		
		public ModificaTabellaRigheMovimentiEventArgs(RigaMovimento2 record)
		{
			recArticolo=record;
		}
	
		public ModificaTabellaRigheMovimentiEventArgs()
		{
		}
	
	
		public RigaMovimento2 Tabella
		{
			get
			{
				return recArticolo;
			}
		}
	}
}
