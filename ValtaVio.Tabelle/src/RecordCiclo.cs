/*
 * Holds one cycle row keyed by article code, Codice and Riga. It carries linked resource, phase,
 * price list and employee records, four times each with a cost type and unit, costs, weights and
 * comments. Both constructors give the same defaults, differing only in whether the article is
 * passed in. String setters replace an empty value with a default. RecuperaCommenti loads the
 * matching rows of CICLICOMM into CollCommenti and sets RecordCommento to the first.
 */
using Bralarex.Database;
namespace ValtaVio.Tabelle
{
	public class RecordCiclo: RecordCodiceIntero
	{
		private int iRiga;
		private RecordArticolo _RecordArticolo2;
		private RecordRisorsa _RecordRisorsa;
		private RecordFase _RecordFase;

		private int iGiorniApp;
		private double dCostoOrarioDip=0;
		private int iPosizione=0;
		
		private double dPrezzo;
		private RecordListino _RecordListino=null;
		

		private int iTime1;
		private string sTipoCostoTime1;

		private int iTime2;
		private string sTipoCostoTime2;

		private int iTime3;
		private string sTipoCostoTime3;

		private int iTime4;
		private string sTipoCostoTime4;

		/// <summary>
		/// These defaults match what the setters store for an empty value: "F" here and "M" for the
		/// four time units.
		/// </summary>
		private string sTipoPianificazione = "F";

		private string sUmTime1 = "M";
		private string sUmTime2 = "M";
		private string sUmTime3 = "M";
		private string sUmTime4 = "M";

		private double dCostoMateriale;
		private string sProgrammaCADCAM;
		private double dCostoOrarioCDL;
		private double dCostoOrarioCDLUni;

		private double dPesoNettoFase = 0;
		private double dPesoLordoFase = 0;

		private RecordCommento _RecordCommento;
		/// <summary>
		/// Filled by RecuperaCommenti, one entry per comment row in CCPROG order; null until a call
		/// finds rows.
		/// </summary>
		private RecordCommentoCiclo[] _CollCommenti;
		
		private RecordDipendente oRecordDipendente;

		private int iTempoCronometro;

		public double CostoOrarioDip
		{
			get
			{
				return dCostoOrarioDip;
			}
			set
			{
				dCostoOrarioDip= value;
			}

		}

		public double PesoNettoFase
		{
			get
			{
				return dPesoNettoFase;
			}
			set
			{
				dPesoNettoFase=value;
			}

		}


		public double PesoLordoFase
		{
			get
			{
				return dPesoLordoFase;
			}
			set
			{
				dPesoLordoFase= value;
			}

		}

		/// <summary>
		/// An empty unit is stored as "M"; a null value throws NullReferenceException on Length.
		/// </summary>
		public string UmTime1
		{
			get
			{
				return sUmTime1;
			}
			set
			{
				if (value.Length == 0 )
					value = "M";
				sUmTime1=value;
			}
		}

		public string UmTime2
		{
			get
			{
				return sUmTime2;
			}
			set
			{
				if (value.Length == 0 )
					value = "M";
				sUmTime2=value;
			}
		}

		public string UmTime3
		{
			get
			{
				return sUmTime3;
			}
			set
			{
				if (value.Length == 0 )
					value ="M";
				sUmTime3=value;
			}
		}

		public string UmTime4
		{
			get
			{
				return sUmTime4;
			}
			set
			{
				if (value.Length == 0 )
					value = "M";
				sUmTime4=value;
			}
		}

		public string TipoPianificazione
		{
			get
			{
				return sTipoPianificazione;
			}
			set
			{
				if (value.Length == 0 )
					value = "F";
				sTipoPianificazione=value;
			}
		}


		public RecordCommentoCiclo[] CollCommenti
		{
			get
			{
				return _CollCommenti;

			}
			set
			{
				_CollCommenti= value;
			}
		}


		public RecordListino RecordListino
		{
			get
			{
				return _RecordListino;
			}
			set
			{
				_RecordListino=value;
			}
		}


		public int Riga
		{
			get
			{
				return iRiga;
			}
			set
			{
				iRiga=value;
			}
		}

		public int GiorniApp
		{
			get
			{
				return iGiorniApp;
			}
			set
			{
				iGiorniApp=value;
			}
		}

		public int Time1
		{
			get
			{
				return iTime1;
			}
			set
			{
				iTime1=value;
			}
		}

		/// <summary>
		/// An empty cost type is stored as a single space. The constructors set the field to ""
		/// directly, so a fresh record returns "" until this setter runs.
		/// </summary>
		public string TipoCostoTime1
		{
			get
			{
				return sTipoCostoTime1;
			}
			set
			{
				if (value.Length == 0 )
				{
					value = " ";
				}
				sTipoCostoTime1=value;
			}
		}

		public int Time2
		{
			get
			{
				return iTime2;
			}
			set
			{
				iTime2=value;
			}
		}

		public string TipoCostoTime2
		{
			get
			{
				return sTipoCostoTime2;
			}
			set
			{
				if (value.Length == 0 )
				{
					value = " ";
				}
				sTipoCostoTime2=value;
			}
		}

		public int Time3
		{
			get
			{
				return iTime3;
			}
			set
			{
				iTime3=value;
			}
		}

		public string TipoCostoTime3
		{
			get
			{
				return sTipoCostoTime3;
			}
			set
			{
				if (value.Length == 0 )
				{
					value = " ";
				}
				sTipoCostoTime3=value;
			}
		}

		public int Time4
		{
			get
			{
				return iTime4;
			}
			set
			{
				iTime4=value;
			}
		}

		public string TipoCostoTime4
		{
			get
			{
				return sTipoCostoTime4;
			}
			set
			{
				if (value.Length == 0 )
				{
					value = " ";
				}
				sTipoCostoTime4=value;
			}
		}

		public double Prezzo
		{
			get
			{
				return dPrezzo;
			}
			set
			{
				dPrezzo=value;
			}
		}


		public int Posizione
		{
			get
			{
				return iPosizione;
			}
			set
			{
				iPosizione=value;
			}
		}

		public double CostoMateriale
		{
			get
			{
				return dCostoMateriale;
			}
			set
			{
				dCostoMateriale=value;
			}
		}

		/// <summary>
		/// Empty becomes a single space; the field stays null until set, as no constructor assigns
		/// it.
		/// </summary>
		public string ProgrammaCADCAM
		{
			get
			{
				return sProgrammaCADCAM;
			}
			set
			{
				if (value.Length == 0 )
				{
					value = " ";
				}
				sProgrammaCADCAM=value;
			}
		}

		public RecordRisorsa RecordRisorsa
		{
			get
			{
				return _RecordRisorsa;
			}
			set
			{
				_RecordRisorsa=value;
			}
		}

		public RecordArticolo RecordArticolo2
		{
			get
			{
				return _RecordArticolo2;
			}
			set
			{
				_RecordArticolo2=value;
			}
		}

		public RecordFase RecordFase
		{
			get
			{
				return _RecordFase;
			}
			set
			{
				_RecordFase=value;
			}
		}

		public RecordCommento RecordCommento
		{
			get
			{
				return _RecordCommento;
			}
			set
			{
				_RecordCommento=value;
			}
		}

		public double CostoOrarioCDL
		{
			get
			{
				return dCostoOrarioCDL;
			}
			set
			{
				dCostoOrarioCDL=value;
			}
		}

		public double CostoOrarioCDLUni
		{
			get
			{
				return dCostoOrarioCDLUni;
			}
			set
			{
				dCostoOrarioCDLUni=value;
			}
		}

		
		public RecordDipendente RecordDipendenteMedio
		{
			get
			{
				return oRecordDipendente;
			}
			set
			{
				oRecordDipendente=value;
			}
		}

		public int TempoCronometro
		{
			get
			{
				return iTempoCronometro;
			}
			set
			{
				iTempoCronometro=value;
			}
		}

		
		/// <summary>
		/// Defaults: Codice 1, Riga 10, zero times, price and costs, empty cost types and new
		/// linked records, so none of the linked objects is null.
		/// </summary>
		public RecordCiclo()
		{
			Codice=1;
			Riga=10;
			_RecordArticolo2=new RecordArticolo();
			_RecordRisorsa=new RecordRisorsa();
			_RecordFase=new RecordFase();
			_RecordCommento=new RecordCommento();
			RecordDipendenteMedio=new RecordDipendente();
			_RecordListino= new RecordListino();

			iGiorniApp= 0;
			dPrezzo=0;
			
			
			iTime1=0;
			sTipoCostoTime1="";

			iTime2=0;
			sTipoCostoTime2="";

			iTime3=0;
			sTipoCostoTime3="";

			iTime4=0;
			sTipoCostoTime4="";
			dCostoOrarioCDL = 0;
			dCostoOrarioCDLUni = 0;
            iTempoCronometro = 0;
		}
		

		/// <summary>
		/// Same defaults, but keeps the caller's article, whose code RecuperaCommenti then uses in
		/// its query.
		/// </summary>
		public RecordCiclo(RecordArticolo articolo)
		{
			Codice=1;
			Riga=10;
			_RecordArticolo2=articolo;
			_RecordRisorsa=new RecordRisorsa();
			_RecordFase=new RecordFase();
			_RecordCommento=new RecordCommento();
			RecordDipendenteMedio=new RecordDipendente();
			_RecordListino= new RecordListino();

			iGiorniApp= 0;
			dPrezzo=0;
			
			
			iTime1=0;
			sTipoCostoTime1="";

			iTime2=0;
			sTipoCostoTime2="";

			iTime3=0;
			sTipoCostoTime3="";

			iTime4=0;
			sTipoCostoTime4="";
			dCostoOrarioCDL = 0;
			dCostoOrarioCDLUni = 0;
            iTempoCronometro = 0;

		}


		/// <summary>
		/// Returns true with CollCommenti filled and RecordCommento set to its first entry. When no
		/// row matches, returns false and leaves both untouched.
		/// </summary>
		public bool RecuperaCommenti()
		{
			TabellaCicliComm CicComm= new TabellaCicliComm(DatabaseBralarex);
            
			string condArt;
			condArt="CICLICOMM.CODICE = '{0}'";
			// Apostrophes in the code are doubled and a null code becomes empty; Codice and Riga
			// go in as numbers.
			condArt=string.Format(condArt, (RecordArticolo2.Codice ?? "").Replace("'", "''"));
			
			string condCodice;
			condCodice="CICLICOMM.IDCICLO = {0}";
			condCodice=string.Format(condCodice, Codice);
			
			string condriga;
			condriga="CICLICOMM.RIGA = {0}";
			condriga=string.Format( condriga, this.Riga);

			string[] condizioni;
			string[] myOrderBy ={"CICLICOMM.CCPROG"};

			condizioni = new string[3];			
			condizioni[0] = condArt;
			condizioni[1] = condCodice;
			condizioni[2] = condriga;
    
			System.Data.DataSet tmpDBLink=new System.Data.DataSet();

			tmpDBLink = CicComm.RicercaDataset(condizioni, myOrderBy);

			if (tmpDBLink.Tables[CicComm.DatiTabella.NomeTabella].Rows.Count > 0)
			{
				// Sized to the row count, so the loop index fills it exactly: three rows give
				// entries 0 to 2.
				CollCommenti = new RecordCommentoCiclo [tmpDBLink.Tables[CicComm.DatiTabella.NomeTabella].Rows.Count];
				RecordCommentoCiclo RecordCommentitmp;
				int i = 0;

				foreach (System.Data.DataRow myRow in tmpDBLink.Tables[CicComm.DatiTabella.NomeTabella].Rows)
				{
					RecordCommentitmp = new RecordCommentoCiclo(RecordArticolo2.Codice,  this.Codice,  this.Riga);
					// A null PROGRESSIVO throws in Convert.ToInt32; Convert.ToString turns a null
					// comment into an empty string.
					RecordCommentitmp.Progressivo = System.Convert.ToInt32( myRow["PROGRESSIVO"] );
	                RecordCommentitmp.Commento1 = System.Convert.ToString( myRow["COMMENTO1"] );
					RecordCommentitmp.Commento2 = System.Convert.ToString( myRow["COMMENTO2"] );
	                
					CollCommenti[i] = RecordCommentitmp;
					i++;
				}
                // The first comment, lowest CCPROG, becomes the record's single RecordCommento.
                this.RecordCommento=CollCommenti[0];
				
				return true;
			}
			else
			{
				return false;
			}
		}
		
	}
}
