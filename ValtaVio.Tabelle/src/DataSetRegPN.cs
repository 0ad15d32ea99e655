/*
 * Holds one accounting journal registration as an in-memory DataSet. Journal rows go in
 * PRIMANOTADB, VAT rows in PRIMANOTAIVADB and due dates in SCADENZEDB; registration templates go
 * in TESTATA and RIGHE, and DAREAVERE holds debit and credit lines derived from the journal rows.
 * The constructors chain, so each richer one runs the simpler ones first: DAREAVERE is created,
 * then the database handle is stored, then templates are loaded, and the fullest one then loads a
 * stored registration by year and number. Tables loaded from the database are copies renamed into
 * this set and linked by two relations on year, number and row number. Row 0 of PRIMANOTADB is the
 * header, and the private getters read their values from that row through a filtered DataView.
 */
namespace ValtaVio.Tabelle {
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using Bralarex.TimeFunction.Port;


	/// <summary>
	/// Shared state is the Tables and Relations collections of this DataSet; methods find tables by
	/// name, so the names PRIMANOTADB, PRIMANOTAIVADB, SCADENZEDB and DAREAVERE are what ties them
	/// together.
	/// </summary>
	public class DataSetRegPN : DataSet {
		/// <summary>
		/// Date helper; used only to extract the year from the document date when a new
		/// registration is numbered.
		/// </summary>
		TimeClass DataItaliana = null;
		/// <summary>
		/// Connection handle passed to every Tabella and Record object built here; it is passed on
		/// as it stands, so it has to be set before any loading method runs.
		/// </summary>
		DatabaseBralarex _DatabaseBralarex = null;

		/// <summary>
		/// Set to true by CreaTabelleModelliRegistrazioni when a template code is given and never
		/// reset; it decides whether template rows are copied or only their columns.
		/// </summary>
		bool nuovaReg = false;
		/// <summary>
		/// Assigned only in the cassa previdenza branch of CreaRegistrazioneContabile; otherwise it
		/// stays null.
		/// </summary>
		SubDatiDiFatturazione SDDF = null;


		/// <summary>
		/// Write-only: there is no getter, so the handle cannot be read back from this class.
		/// </summary>
		public DatabaseBralarex DatabaseBralarex {
			set {
				_DatabaseBralarex = value;
			}
		}

		/// <summary>
		/// Amount of the header row; 0.0 when PRIMANOTADB is absent or has no header row or more
		/// than one.
		/// </summary>
		public double ImportoDB {
			get {
				return GetImporto();
			}
		}


		/// <summary>
		/// Every other constructor reaches this one through the chain, so DAREAVERE exists before
		/// RiempieDareAvereDB fills it.
		/// </summary>
		public DataSetRegPN() {
			DataItaliana = new TimeClass();
			CreaDareAvere();
		}
		public DataSetRegPN(DatabaseBralarex db)
			: this() {
			_DatabaseBralarex = db;
		}

		/// <summary>
		/// With an empty code the template tables get columns but no rows; with a code they get
		/// that template's rows.
		/// </summary>
		public DataSetRegPN(DatabaseBralarex db, string CodiceModello)
			: this(db) {
			_DatabaseBralarex = db;
			CreaTabelleModelliRegistrazioni(CodiceModello);	
		}

		/// <summary>
		/// Loads a stored registration. The VAT and journal tables must be in the set before
		/// CreaRelazioni, which adds a relation only when both of its tables exist.
		/// RiempieDareAvereDB then follows that relation. The empty template code leaves TESTATA
		/// and RIGHE without rows.
		/// </summary>
		public DataSetRegPN(int pnanno, int pnnum, DatabaseBralarex db)
			: this(db, "") {

			CreaIVADB(pnanno, pnnum);
			CreaPrimaNotaDB(pnanno, pnnum);
			CreaScadenzeDB(pnanno, pnnum);
			CreaRelazioni();

			RiempieDareAvereDB();
		}


		/// <summary>
		/// Rebuilds the tables for saving a registration. Year 0 and number 0 together mean a new
		/// registration: tables are built with the arguments as column defaults, and a new number
		/// and protocol are then taken from the database. Otherwise the stored journal, VAT and
		/// due-date rows are reloaded. NumeroQuery counts the statements the save is expected to
		/// run.
		/// </summary>
		private void CreaRegistrazioneContabile(
			int anno,
			int numero,
			int riga,
			int tipoAnagrafico,
			int codiceanagrafico,
			int datareg,
			string pagamento,
			string iva,
			string contoEconomico,
			double imponibile,
			string RitenutaAcconto,
			bool bCassaPrevidenza,
			string codRitenuta,
			int datadoc,
			string causale,
			string numeroDoc,
			string valuta,
			int dataValuta,
			double cambioValuta,
			string suffDoc) {
			bool		bIva			= false;
			bool		bconto			= false;
			bool		bPagamento		= false;
			bool		bNuovaNota		= false;
			bool		bconto2			= false;
			bool		bpagConto		= false;
			bool		bRitenuta		= false;
			bool		bPagRitenuta	= false;
			double		Imposta			= 0;
			double		imponibileN		= imponibile;
			int			NumeroQuery		= 0;
			RecordIVA	recoIVA					= null;
			RecordRitenutaAcconto	recoRitenuta	= null;
			RecordNumeroDoc	recoProtocollo			= null;
			TabellaFatture	tableFatture			= null;
			int				NuovoprotocolloNum		= 0;
			string			orologioRegistrazione	= "";


			// Relations go first because a DataTable still used by a relation cannot be removed
			// from the set, and CreaRelazioni later adds relations under these same names.
			if( Relations.Count > 0 ) {
				Relations.Remove("RELAZIONEPNIVA");
				Relations.Remove("RELAZIONEPNSCAD");
			}
			// The tables are dropped so the Crea methods below can add new ones under the same
			// names; adding a second table with an existing name throws.
			if( Tables.Count > 0 ) {
				if( Tables["PRIMANOTAIVADB"] != null )
					Tables.Remove("PRIMANOTAIVADB");
				if( Tables["PRIMANOTADB"] != null )
					Tables.Remove("PRIMANOTADB");
				if( Tables["SCADENZEDB"] != null )
					Tables.Remove("SCADENZEDB");
			}

			// A VAT code counts only when its rate is above zero, and it then adds two to the
			// statement count.
			if( iva.Length > 0 ) {
				recoIVA = new RecordIVA(iva.Trim());
				recoIVA.DatabaseBralarex = _DatabaseBralarex;
				recoIVA.RecuperaDati();

				if( recoIVA.Aliquota > 0 ) {
					bIva = true;
					NumeroQuery += 1;
					NumeroQuery += 1;
				}
			}
			// Each due date of the payment terms adds one statement, so terms with three due dates
			// add 3.
			if( pagamento.Length > 0 ) {
				RecordPagamento recoPagamento = null;

				bPagamento = true;
				recoPagamento = new RecordPagamento(pagamento.Trim());

				recoPagamento.DatabaseBralarex = _DatabaseBralarex;
				recoPagamento.CaricaScadenze();
				NumeroQuery += recoPagamento.Scadenze.Count;
			}

			if( GetPagamento().Trim().Length > 0 ) {
				bpagConto = true;
				NumeroQuery += 1;
			}

			// conto contropartita
			NumeroQuery += 1;

			// For a new registration with a 22 percent VAT code and payment terms with three due
			// dates, the count here is 2 + 3 + 1 = 6.
			if( anno == 0 && numero == 0 ) {
				//se è una nuova registrazione 
				bNuovaNota = true;
			} else {
				bconto2 = true;
				NumeroQuery += 1;
				if( riga > 0 ) {
					bconto = true;
					NumeroQuery += 1;
					//operazioni al momento del salvataggio del conto contropartita
					string codIVA = GetCodiceIVA(riga - 1);
					// Row numbers passed in are counted from 1 while the VAT lookup uses riga - 1,
					// matching the "- 1" written into the delete statements of EsguiScritture.
					if( codIVA.Trim().Length > 0 ) {
						if( GetRigaIVA(riga - 1) != null ) {
							bIva = true;

							NumeroQuery += 1;
							NumeroQuery += 1;
						}
					}
				} else {
					bpagConto = true;
					NumeroQuery += 1;
				}
			}

			// A new registration gets tables built from the arguments while year and number are
			// still 0; a stored one is reloaded from the database.
			if( anno == 0 && numero == 0 ) {
				CreaPrimaNotaDB(anno, numero, tipoAnagrafico, codiceanagrafico, datareg, pagamento, datadoc, causale,
					numeroDoc, valuta, dataValuta, cambioValuta, suffDoc, orologioRegistrazione);
			} else {
				CreaPrimaNotaDB(anno, numero);
			}

			if( anno == 0 && numero == 0 ) {
				CreaIVADB(anno, numero, tipoAnagrafico, codiceanagrafico, datareg, iva, datadoc, NuovoprotocolloNum);
			} else {
				// riga 0 reloads every VAT row of the registration; a positive riga reloads only
				// that row.
				if( riga == 0 ) {
					CreaIVADB(anno, numero);
				} else {
					CreaIVADB(anno, numero, riga);
				}
			}
			if( anno == 0 && numero == 0 ) {
				CreaScadenzeDB(anno, numero, tipoAnagrafico, codiceanagrafico, datareg, pagamento, datadoc);
			} else {
				CreaScadenzeDB(anno, numero);
			}


			// Runs after all three tables are in place, since each relation is added only when
			// both of its tables are present.
			CreaRelazioni();

			if( anno == 0 && numero == 0 ) {
				// The year is taken from the document date, and the new number is the highest
				// stored number for that year plus one.
				string sQuery = "PRMNANNO = {0}";

				anno = Convert.ToInt32(DataItaliana.mostraAnnoItaliano(datadoc.ToString()));
				sQuery = string.Format(@sQuery, anno);
				string[] sAnd = {
								sQuery
							};
				TabellaPrimaNotaIVA recPrimaNota = new TabellaPrimaNotaIVA(_DatabaseBralarex);
				numero = recPrimaNota.UltimoRecord(sAnd) + 1;
				tableFatture = new TabellaFatture(_DatabaseBralarex);
				// The protocol lookup uses 2000 plus the extracted year, so a year of 24 looks up
				// 2024; the new protocol is the last one plus one.
				recoProtocollo = tableFatture.UltimoProtocollo(2000 + anno);
				NuovoprotocolloNum = recoProtocollo.UltimoNumero + 1;

				// The first row number is 2 when the VAT code has a positive rate and 1 otherwise.
				if( bIva ) {
					riga = 2;
				} else {
					riga = 1;
				}
			}



			//calcolo dell'iva
			if( recoIVA != null && recoIVA.Aliquota > 0 ) {
				// Tax is the rate taken as a percentage of the taxable amount, rounded to 3
				// decimals: 123.456 at 22 gives 27.16032, kept as 27.160.
				Imposta = imponibile * recoIVA.Aliquota / 100;
				Imposta = Math.Round(Imposta, 3);
			}

			// Applies only to anagraphic type 2 with the withholding flag "S". recoIVA.Aliquota is
			// read here, so a non-empty VAT code must have been given or recoIVA is null. The
			// taxable amount and tax are replaced only when the cassa rate is above zero.
			if( bCassaPrevidenza && tipoAnagrafico == 2 && RitenutaAcconto == "S" ) {
				//creo la sottoclasse
				recoRitenuta = new RecordRitenutaAcconto(codRitenuta);
				recoRitenuta.DatabaseBralarex = _DatabaseBralarex;
				recoRitenuta.RecuperaDati();
				SDDF = new SubDatiDiFatturazione(imponibile, Imposta, iva, tipoAnagrafico, recoIVA.Aliquota, -1);
				if (recoRitenuta.AliquotaCassaPrevidenza > 0)
				{
					imponibile = SDDF.Imponibile(recoRitenuta.AliquotaCassaPrevidenza);
					Imposta = SDDF.Imposta(recoRitenuta.AliquotaCassaPrevidenza);
				}
			}

			// Removes the header row (PRMNRIGA 0) of this year and number. The loop breaks right
			// after Remove because changing Rows while enumerating it throws.
			if( Tables["PRIMANOTADB"].Rows.Count > 0 ) {
				foreach( DataRow dr in Tables["PRIMANOTADB"].Rows ) {
					if( (Convert.ToInt32(dr["PRMNANNO"]) == anno) && (Convert.ToInt32(dr["PRMNNUMR"]) == numero) && (Convert.ToInt32(dr["PRMNRIGA"]) == 0) ) {
						Tables["PRIMANOTADB"].Rows.Remove(dr);
						break;
					}
				}
			}
		}


		private bool EsguiScritture(
			int anno,
			int numero,
			int riga,
			int numeroQuery,
			bool CancellazioneScadenze,
			bool UpdatePrimaNotaImporto,
			bool DeleteIva) {

			// The array must have room for every enabled delete: one for due dates, one for the
			// header and two for VAT, so four when all three flags are set; a smaller numeroQuery
			// makes the indexing throw.
			string[] sDelete = new string[numeroQuery];
			int i = 0;

			if( CancellazioneScadenze ) {
				string QueryTemp = "DELETE FROM " + " SCADENZE" +
									" WHERE PRMNANNO = {0} AND " +
									" PRMNNUMR = {1} ";
				QueryTemp = string.Format(@QueryTemp,
							Convert.ToString(anno),
							Convert.ToString(numero));
				sDelete[i] = @QueryTemp;
				i = i + 1;
			}
			if( UpdatePrimaNotaImporto ) {
				string QueryTemp = "DELETE FROM " + " PRIMANOTA" +
									" WHERE PRMNANNO = {0} AND " +
									" PRMNNUMR = {1}" +
									" PRMNRIGA = 0";
				QueryTemp = string.Format(@QueryTemp,
							Convert.ToString(anno),
							Convert.ToString(numero));
				sDelete[i] = @QueryTemp;
				i = i + 1;
			}
			if( DeleteIva ) {
				string QueryTemp = "DELETE FROM " + " PRIMANOTA" +
									" WHERE PRMNANNO = {0} AND " +
									" PRMNNUMR = {1} AND " +
									" PRMNRIGA = {2} - 1 ";
				QueryTemp = string.Format(@QueryTemp,
							Convert.ToString(anno),
							Convert.ToString(numero),
							Convert.ToString(riga));
				sDelete[i] = @QueryTemp;
				i = i + 1;

				QueryTemp = "DELETE FROM " + " PRIMANOTAIVA" +
							" WHERE PRMNANNO = {0} AND " +
							" PRMNNUMR = {1} AND " +
							" PRMNRIGA = {2} -1 ";
				QueryTemp = string.Format(@QueryTemp,
							Convert.ToString(anno),
							Convert.ToString(numero),
							Convert.ToString(riga));
				sDelete[i] = @QueryTemp;
				i = i + 1;
			}
			return false;
		}


		/// <summary>
		/// Builds an empty PRIMANOTADB whose column defaults carry the arguments, so every NewRow
		/// starts prefilled. PRMNRIGA defaults to 0, the header row that GetRigaPrimaNota selects;
		/// amounts, PARTITA and CONTA start at 0, and NOTE takes the note argument.
		/// </summary>
		private DataTable CreaPrimaNotaDB(
			int anno,
			int numero,
			int tipoAnagrafico,
			int codiceanagrafico,
			int datareg,
			string pagamento,
			int datadoc,
			string causale,
			string numeroDoc,
			string valuta,
			int dataValuta,
			double cambioValuta,
			string suffDoc,
			string note) {

			DataColumn dc;
			DataTable insPrimaNota = new DataTable();


			insPrimaNota.TableName = "PRIMANOTADB";
			//Campi della prima nota
			dc = new DataColumn("PRMNANNO", typeof(System.Int32));
			dc.DefaultValue = anno;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("PRMNNUMR", typeof(System.Int32));
			dc.DefaultValue = numero;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("PRMNRIGA", typeof(System.Int32));
			dc.DefaultValue = 0;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("DATAREG", typeof(System.Int32));
			dc.DefaultValue = datareg;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("PRECODICEINTEST", typeof(System.Int32));
			dc.DefaultValue = tipoAnagrafico;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("CODICEINTEST", typeof(System.Int32));
			dc.DefaultValue = codiceanagrafico;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("PAGAMENTO", typeof(System.String));
			dc.DefaultValue = pagamento;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("DATADOC", typeof(System.Int32));
			dc.DefaultValue = datadoc;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("CAUSALE", typeof(System.String));
			dc.DefaultValue = causale;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("NUMERODOC", typeof(System.String));
			dc.DefaultValue = numeroDoc;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("VALUTA", typeof(System.String));
			dc.DefaultValue = valuta;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("DATAVALUTA", typeof(System.Int32));
			dc.DefaultValue = dataValuta;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("CAMBIOVALUTA", typeof(System.Double));
			dc.DefaultValue = cambioValuta;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("IMPORTOVALUTA", typeof(System.Double));
			dc.DefaultValue = 0;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("IMPORTO", typeof(System.Double));
			dc.DefaultValue = 0;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("PARTITA", typeof(System.Int32));
			dc.DefaultValue = 0;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("CONTA", typeof(System.Int32));
			dc.DefaultValue = 0;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("SUFFISSODOC", typeof(System.String));
			dc.DefaultValue = suffDoc;
			insPrimaNota.Columns.Add(dc);
			dc = new DataColumn("NOTE", typeof(System.String));
			dc.DefaultValue = note;
			insPrimaNota.Columns.Add(dc);

			// Adding fails if a PRIMANOTADB table is already present, which is why
			// CreaRegistrazioneContabile removes the old one first.
			Tables.Add(insPrimaNota);

			return insPrimaNota;
		}


		/// <summary>
		/// Reloads all rows of one registration ordered by row number, so the header row 0 comes
		/// first. Nothing is loaded unless both year and number are positive. The returned value is
		/// the query result, not the renamed copy placed in the set.
		/// </summary>
		private DataTable CreaPrimaNotaDB(int pnanno, int pnnum ) {
			DataTable table = null;

			TabellaPrimaNota recoPrimaNota = new TabellaPrimaNota(_DatabaseBralarex);
			if( pnanno > 0 && pnnum > 0 ) {
				string sQueryPNanno = "SELECT * FROM PRIMANOTA" +
								" WHERE " +
								" PRIMANOTA.PRMNANNO = {0} " +
								" AND PRIMANOTA.PRMNNUMR = {1} " +
								" ORDER BY " +
								" PRIMANOTA.PRMNANNO, PRIMANOTA.PRMNNUMR, PRIMANOTA.PRMNRIGA";
				sQueryPNanno = string.Format(@sQueryPNanno, pnanno, pnnum);
				table = recoPrimaNota.DatiTabella.RicercaDataTable(sQueryPNanno);
				if( table != null ) {
					// Only the copy joins this set. Its column defaults come from the header row
					// of any PRIMANOTADB already present, and each getter falls back to 0 or an
					// empty string when there is none. RIGAPARTITA defaults to 1.
					DataTable insPrimaNota = table.Copy();
					insPrimaNota.TableName = "PRIMANOTADB";
					insPrimaNota.Columns["PRMNANNO"].DefaultValue = this.GetAnno();
					insPrimaNota.Columns["PRMNNUMR"].DefaultValue = this.GetNumero();
					insPrimaNota.Columns["DATAREG"].DefaultValue = this.GeDataReg();
					insPrimaNota.Columns["PRECODICEINTEST"].DefaultValue = this.GeTipoAnagrafico();
					insPrimaNota.Columns["CODICEINTEST"].DefaultValue =  this.GeCodiceAnagrafico();
					insPrimaNota.Columns["PAGAMENTO"].DefaultValue = this.GetPagamento();
					insPrimaNota.Columns["CAUSALE"].DefaultValue = this.GetCausale();
					insPrimaNota.Columns["NUMERODOC"].DefaultValue = this.GetNumeroDoc();
					insPrimaNota.Columns["DATADOC"].DefaultValue = this.GeDataDoc();
					insPrimaNota.Columns["VALUTA"].DefaultValue = this.GetValuta();
					insPrimaNota.Columns["DATAVALUTA"].DefaultValue = this.GeDataValuta();
					insPrimaNota.Columns["CAMBIOVALUTA"].DefaultValue = this.GetCambioValuta();
					insPrimaNota.Columns["PARTITA"].DefaultValue = this.GetPartita();
					insPrimaNota.Columns["RIGAPARTITA"].DefaultValue = 1;
					insPrimaNota.Columns["SUFFISSODOC"].DefaultValue = this.GetSuffissoDoc();
					Tables.Add(insPrimaNota);
				}
			}
			return table;
		}



		/// <summary>
		/// Empty VAT table for a new registration, with the arguments as column defaults; the
		/// protocol argument becomes the default of PROTOCOLLO.
		/// </summary>
		private DataTable CreaIVADB(int anno, int numero, int tipoAnagrafico, int codiceanagrafico, int datareg, string iva, int datadoc, int protocollo) {
			DataColumn dc;
			DataTable insPrimaNotaIVA = new DataTable();

			insPrimaNotaIVA.TableName = "PRIMANOTAIVADB";
			dc = new DataColumn("PRMNANNO", typeof(System.Int32));
			dc.DefaultValue = anno;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("PRMNNUMR", typeof(System.Int32));
			dc.DefaultValue = numero;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("PRMNRIGA", typeof(System.Int32));
			dc.DefaultValue = 0;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("DATAREG", typeof(System.Int32));
			dc.DefaultValue = datareg;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("PRECODICEINTEST", typeof(System.Int32));
			dc.DefaultValue = tipoAnagrafico;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("CODICEINTEST", typeof(System.Int32));
			dc.DefaultValue = codiceanagrafico;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("CODICEIVA", typeof(System.String));
			dc.DefaultValue = iva;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("DATADOC", typeof(System.Int32));
			dc.DefaultValue = datadoc;
			insPrimaNotaIVA.Columns.Add(dc);
			dc = new DataColumn("PROTOCOLLO", typeof(System.Int32));
			dc.DefaultValue = protocollo;
			insPrimaNotaIVA.Columns.Add(dc);

			Tables.Add(insPrimaNotaIVA);

			return insPrimaNotaIVA;
		}

		/// <summary>
		/// Loads every VAT row of a registration and renames the copy PRIMANOTAIVADB so
		/// CreaRelazioni and GetRigaIVA can find it. Year and number must both be positive;
		/// otherwise null is returned and no table is added.
		/// </summary>
		private DataTable CreaIVADB(int pnanno, int pnnum) {
			string[] sAnd = { "PRIMANOTAIVA.PRMNANNO", "PRIMANOTAIVA.PRMNNUMR", "PRIMANOTAIVA.PRMNRIGA" };
			DataTable table = null;
			DataSet tableds = null;
			TabellaPrimaNotaIVA recordPrimanotaIVA = new TabellaPrimaNotaIVA(_DatabaseBralarex);
			
			if( pnanno > 0 && pnnum > 0 ) {
				string sQuery1 = "PRIMANOTAIVA.PRMNANNO = {0}";
				string sQuery2 = "PRIMANOTAIVA.PRMNNUMR = {0}";
				sQuery1 = string.Format(@sQuery1, pnanno);
				sQuery2 = string.Format(@sQuery2, pnnum);
				string[] sWhere = { sQuery1, sQuery2 };

				tableds = recordPrimanotaIVA.RicercaDataset(sWhere, sAnd);
				if( tableds != null && tableds.Tables[0] != null ) {
					table = tableds.Tables[0].Copy();
					table.TableName = "PRIMANOTAIVADB";
					
					Tables.Add(table);
				}
			}
			return table;
		}


		/// <summary>
		/// Same as the two-key overload but limited to one row number, which must also be positive.
		/// </summary>
		private DataTable CreaIVADB(int pnanno, int pnnum, int priga) {
			string[] sAnd = { "PRIMANOTAIVA.PRMNANNO", "PRIMANOTAIVA.PRMNNUMR", "PRIMANOTAIVA.PRMNRIGA" };
			TabellaPrimaNotaIVA recordPrimanotaIVA = new TabellaPrimaNotaIVA(_DatabaseBralarex);
			DataTable			table = null;
			DataSet				tableds = null;

			if( pnanno > 0 && pnnum > 0 && priga > 0 ) {
				string sQuery1 = "PRIMANOTAIVA.PRMNANNO = {0}";
				string sQuery2 = "PRIMANOTAIVA.PRMNNUMR = {0}";
				string sQuery3 = "PRIMANOTAIVA.PRMNRIGA = {0}";
				sQuery1 = string.Format(@sQuery1, pnanno);
				sQuery2 = string.Format(@sQuery2, pnnum);
				sQuery3 = string.Format(@sQuery3, priga);
				string[] sWhere = { sQuery1, sQuery2, sQuery3 };

				tableds = recordPrimanotaIVA.RicercaDataset(sWhere, sAnd);
				if( tableds != null && tableds.Tables[0] != null ) {
					table = tableds.Tables[0].Copy();
					table.TableName = "PRIMANOTAIVADB";
					Tables.Add(table);
				}
			}

			return table;
		}


		/// <summary>
		/// Loads the due dates of a registration into SCADENZEDB; the second array passes the
		/// columns PARTITA, RIGAPARTITA and RATA to RicercaDataset. Year and number must both be
		/// positive.
		/// </summary>
		private DataTable CreaScadenzeDB(int pnanno, int pnnum) {
			string[] sAnd = { "SCADENZE.PARTITA", "SCADENZE.RIGAPARTITA", "SCADENZE.RATA" };
			TabellaScadenze recordScadenze = new TabellaScadenze(_DatabaseBralarex);
			DataTable		table = null;
			DataSet			tableds = null;

			if( pnanno > 0 && pnnum > 0 ) {
				string sQuery1 = "SCADENZE.PRMNANNO = {0}";
				string sQuery2 = "SCADENZE.PRMNNUMR = {0}";
				sQuery1 = string.Format(@sQuery1, pnanno);
				sQuery2 = string.Format(@sQuery2, pnnum);
				string[] sWhere = { sQuery1, sQuery2 };

				tableds = recordScadenze.RicercaDataset(sWhere, sAnd);
				if( tableds != null && tableds.Tables[0] != null ) {
					table = tableds.Tables[0].Copy();
					table.TableName = "SCADENZEDB";
					Tables.Add(table);
				}
			}
			return table;
		}

		/// <summary>
		/// Empty SCADENZEDB for a new registration with the arguments as column defaults; it
		/// carries year and number so that RELAZIONEPNSCAD can link it to the journal rows.
		/// </summary>
		private DataTable CreaScadenzeDB(
			int anno,
			int numero,
			int tipoAnagrafico,
			int codiceanagrafico,
			int datareg,
			string pagamento,
			int datadoc) {

			DataTable tableDC = new DataTable();
			DataColumn dc;

			tableDC.TableName = "SCADENZEDB";
			dc = new DataColumn("PRMNANNO", typeof(System.Int32));
			dc.DefaultValue = anno;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("PRMNNUMR", typeof(System.Int32));
			dc.DefaultValue = numero;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("DATAREG", typeof(System.Int32));
			dc.DefaultValue = datareg;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("PRECODICEINTEST", typeof(System.Int32));
			dc.DefaultValue = tipoAnagrafico;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("CODICEINTEST", typeof(System.Int32));
			dc.DefaultValue = codiceanagrafico;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("PAGAMENTO", typeof(System.String));
			dc.DefaultValue = pagamento;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("DATADOC", typeof(System.Int32));
			dc.DefaultValue = datadoc;
			tableDC.Columns.Add(dc);

			dc = new DataColumn("NOTE", typeof(System.String));
			dc.DefaultValue = pagamento;
			tableDC.Columns.Add(dc);

			Tables.Add(tableDC);

			return tableDC;
		}


		/// <summary>
		/// Links journal rows to due dates on year and number, and to VAT rows on year, number and
		/// row number. createConstraints is false, so no unique or foreign-key constraints are
		/// added and child rows without a matching parent are allowed. Adding a relation whose name
		/// already exists throws.
		/// </summary>
		private void CreaRelazioni() {

			if( this.Tables["SCADENZEDB"] != null && this.Tables["PRIMANOTADB"] != null ) {
				DataRelation DR;
				DataColumn[] parentcol = new DataColumn[2];
				DataColumn[] childcol = new DataColumn[2];

				parentcol[0] = this.Tables["PRIMANOTADB"].Columns["PRMNANNO"];
				parentcol[1] = this.Tables["PRIMANOTADB"].Columns["PRMNNUMR"];
				childcol[0] = this.Tables["SCADENZEDB"].Columns["PRMNANNO"];
				childcol[1] = this.Tables["SCADENZEDB"].Columns["PRMNNUMR"];
				DR = new DataRelation("RELAZIONEPNSCAD", parentcol, childcol, false);
				this.Relations.Add(DR);
			}
			if( this.Tables["PRIMANOTAIVADB"] != null && this.Tables["PRIMANOTADB"] != null ) {
				DataRelation DR;
				DataColumn[] parentcolIVA = new DataColumn[3];
				DataColumn[] childcolIVA = new DataColumn[3];

				parentcolIVA[0] = this.Tables["PRIMANOTADB"].Columns["PRMNANNO"];
				parentcolIVA[1] = this.Tables["PRIMANOTADB"].Columns["PRMNNUMR"];
				parentcolIVA[2] = this.Tables["PRIMANOTADB"].Columns["PRMNRIGA"];
				childcolIVA[0] = this.Tables["PRIMANOTAIVADB"].Columns["PRMNANNO"];
				childcolIVA[1] = this.Tables["PRIMANOTAIVADB"].Columns["PRMNNUMR"];
				childcolIVA[2] = this.Tables["PRIMANOTAIVADB"].Columns["PRMNRIGA"];
				DR = new DataRelation("RELAZIONEPNIVA", parentcolIVA, childcolIVA, false);
				this.Relations.Add(DR);
			}
		}


		/// <summary>
		/// Rebuilds DAREAVERE from the journal rows; clearing it first keeps repeated calls from
		/// duplicating lines. A DAREAVERE flag of 1 puts the amount in AVERE and 0 puts it in DARE;
		/// any other value leaves both at their default of 0.
		/// </summary>
		private void RiempieDareAvereDB() {
			if( this.Tables["PRIMANOTADB"] != null ) {
				this.Tables["DAREAVERE"].Clear();
				foreach( DataRow rigaDB in Tables["PRIMANOTADB"].Rows ) {
					DataRow rigaDataAvere = Tables["DAREAVERE"].NewRow();
					rigaDataAvere["CODICECONTO"] = rigaDB["CODICECONTO"];
					if( Convert.ToInt32(rigaDB["DAREAVERE"]) == 1 ) {
						rigaDataAvere["AVERE"] = rigaDB["IMPORTO"];
					}
					if( Convert.ToInt32(rigaDB["DAREAVERE"]) == 0 ) {
						rigaDataAvere["DARE"] = rigaDB["IMPORTO"];
					}
					// GetChildRows gives no rows when RELAZIONEPNIVA does not exist, which is the
					// case when the VAT table was not loaded, so no VAT data is copied.
					DataRow[] righeFiglie = rigaDB.GetChildRows("RELAZIONEPNIVA");
					if( righeFiglie.Length > 0 ) {
						// Only the first linked VAT row is used, and only when its tax is
						// positive; otherwise the VAT columns keep their defaults.
						if( Convert.ToDouble(righeFiglie[0]["IMPOSTA"]) > 0 ) {
							rigaDataAvere["ALIQUOTA"] = righeFiglie[0]["ALIQUOTA"];
							rigaDataAvere["CODICEIVA"] = righeFiglie[0]["CODICEIVA"];
							rigaDataAvere["IMPOSTA"] = righeFiglie[0]["IMPOSTA"];
						}
					}
					Tables["DAREAVERE"].Rows.Add(rigaDataAvere);
				}
			}
		}


		private void RiempieValori() {
			if( this.Tables["PRIMANOTADB"] != null ) {

			}
		}
		/// <summary>
		/// Every header getter below follows this pattern. It returns the field of the single
		/// header row, and 0, 0.0 or an empty string when the table is missing, has no header row
		/// or has more than one.
		/// </summary>
		private double GetImporto() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToDouble(rpn["IMPORTO"]);
				}
			}
			return 0.0;
		}
		private double GetCambioValuta() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToDouble(rpn["CAMBIOVALUTA"]);
				}
			}
			return 0.0;
		}
		private string GetPagamento() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToString(rpn["PAGAMENTO"]);
				}
			}
			return "";
		}
		private int GetAnno() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["PRMNANNO"]);
				}
			}
			return 0;
		}
		private int GetNumero() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["PRMNNUMR"]);
				}
			}
			return 0;
		}
		private int GeDataReg() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["DATAREG"]);
				}
			}
			return 0;
		}
		private int GeTipoAnagrafico() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["PRECODICEINTEST"]);
				}
			}
			return 0;
		}
		private int GeCodiceAnagrafico() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["CODICEINTEST"]);
				}
			}
			return 0;
		}
		private string GetCausale() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToString(rpn["CAUSALE"]);
				}
			}
			return "";
		}
		private string GetNumeroDoc() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToString(rpn["NUMERODOC"]);
				}
			}
			return "";
		}
		private string GetSuffissoDoc() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToString(rpn["SUFFISSODOC"]);
				}
			}
			return "";
		}
		private int GeDataDoc() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["DATADOC"]);
				}
			}
			return 0;
		}
		private int GeDataValuta() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["DATAVALUTA"]);
				}
			}
			return 0;
		}
		private string GetValuta() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToString(rpn["VALUTA"]);
				}
			}
			return "";
		}
		private int GetPartita() {
			DataView viewpn = GetRigaPrimaNota();
			if( viewpn != null && viewpn.Count == 1 ) {
				foreach( DataRowView rpn in viewpn ) {
					return Convert.ToInt32(rpn["PARTITA"]);
				}
			}
			return 0;
		}
		/// <summary>
		/// Reads the code from the VAT row whose row number is i, under the same single-row rule as
		/// the header getters.
		/// </summary>
		private string GetCodiceIVA(int i) {
			DataView viewiva = GetRigaIVA(i);
			if( viewiva != null && viewiva.Count == 1 ) {
				foreach( DataRowView rpn in viewiva ) {
					return Convert.ToString(rpn["CODICEIVA"]);
				}
			}
			return "";
		}



		/// <summary>
		/// Builds the DAREAVERE table that RiempieDareAvereDB fills. Amounts are Decimal with
		/// default 0 and strings default to empty, so a new row has no nulls.
		/// </summary>
		private void CreaDareAvere() {
			DataTable tableDC = new DataTable();
			DataColumn dc;

			tableDC.TableName = "DAREAVERE";
			dc = new DataColumn();
			dc.ColumnName = "CODICECONTO";
			dc.DataType = System.Type.GetType("System.String");
			dc.DefaultValue = "";
			tableDC.Columns.Add(dc);

			dc = new DataColumn();
			dc.ColumnName = "DARE";
			dc.DataType = System.Type.GetType("System.Decimal");
			dc.DefaultValue = 0;
			tableDC.Columns.Add(dc);

			dc = new DataColumn();
			dc.ColumnName = "AVERE";
			dc.DataType = System.Type.GetType("System.Decimal");
			dc.DefaultValue = 0;
			tableDC.Columns.Add(dc);

			dc = new DataColumn();
			dc.ColumnName = "IMPOSTA";
			dc.DataType = System.Type.GetType("System.Decimal");
			dc.DefaultValue = 0;
			tableDC.Columns.Add(dc);

			dc = new DataColumn();
			dc.ColumnName = "CODICEIVA";
			dc.DataType = System.Type.GetType("System.String");
			dc.DefaultValue = "";
			tableDC.Columns.Add(dc);

			dc = new DataColumn();
			dc.ColumnName = "ALIQUOTA";
			dc.DataType = System.Type.GetType("System.Decimal");
			dc.DefaultValue = 0;
			tableDC.Columns.Add(dc);

			Tables.Add(tableDC);
		}


		/// <summary>
		/// Loads registration templates. With a code, only that template's header and rows are
		/// copied into TESTATA and RIGHE, and quotes in the code are doubled before it goes into
		/// the filter. Without a code the queries match rows with CONTA above 0, but Clone keeps
		/// only the columns, so both tables stay empty.
		/// </summary>
		private void CreaTabelleModelliRegistrazioni(string modello) {
			TabellaModelloPN recoModPN = new TabellaModelloPN(_DatabaseBralarex);
			string sQuery = "PRIMANOTAREG1.CONTA > 0";
			if( modello.Trim().Length > 0 ) {
				nuovaReg = true;
				sQuery = "PRIMANOTAREG1.CODICEPRMN = '{0}'";
				sQuery = string.Format(@sQuery, modello.Replace("'", "''"));
			}
			string[] sAnd = { sQuery };
			string[] sOrderBy = { "PRIMANOTAREG1.CODICEPRMN" };
			DataSet modelloPNTestata = recoModPN.RicercaDataset(sAnd, sOrderBy);
			if( modelloPNTestata != null ) {
				DataTable testata;

				if( nuovaReg ) {
					testata = modelloPNTestata.Tables[0].Copy();
				} else {
					testata = modelloPNTestata.Tables[0].Clone();
				}
				testata.TableName = "TESTATA";
				Tables.Add(testata);
			}

			TabellaModelloPNRighe recoModPNRighe = new TabellaModelloPNRighe(_DatabaseBralarex);
			sQuery = "PRIMANOTAREG2.CONTA > 0";
			if( nuovaReg ) {
				sQuery = "PRIMANOTAREG2.CODICEPRMN = '{0}'";
				sQuery = string.Format(@sQuery, modello.Replace("'", "''"));
			}
			// The filter and order arrays are reused for the row query, and nuovaReg from the
			// header step picks the filter here too.
			sAnd[0] = sQuery;
			sOrderBy[0] = "PRIMANOTAREG2.CODICEPRMN";
			recoModPNRighe.AvviaDebug = true;
			modelloPNTestata = recoModPNRighe.RicercaDataset(sAnd, sOrderBy);
			if( modelloPNTestata != null ) {
				DataTable righe;
				if( nuovaReg ) {
					righe = modelloPNTestata.Tables[0].Copy();
				} else {
					righe = modelloPNTestata.Tables[0].Clone();
				}
				righe.TableName = "RIGHE";
				Tables.Add(righe);
			}
		}


		/// <summary>
		/// Returns the named table or null; any exception during the lookup also gives null.
		/// </summary>
		public DataTable GetTabella(string nome) {
			try {
				if( this.Tables[nome] != null ) {
					return this.Tables[nome];
				} else {
					return null;
				}
			} catch( Exception e ) {
				return null;
			}
		}
		/// <summary>
		/// View of the header rows (PRMNRIGA 0), or null when PRIMANOTADB is absent; the getters
		/// expect exactly one row in it.
		/// </summary>
		public DataView GetRigaPrimaNota() {
			if( this.Tables["PRIMANOTADB"] != null ) {
				DataView dv = new DataView(this.Tables["PRIMANOTADB"]);
				dv.RowFilter = "PRMNRIGA = 0";
				return dv;
			}
			return null;
		}

		/// <summary>
		/// View of the VAT rows with row number r; the integer goes straight into the filter, so no
		/// quoting is needed.
		/// </summary>
		public DataView GetRigaIVA(int r) {
			if( this.Tables["PRIMANOTAIVADB"] != null ) {
				DataView dv = new DataView(this.Tables["PRIMANOTAIVADB"]);
				dv.RowFilter = "PRMNRIGA = " + r;
				return dv;
			}
			return null;
		}


		public RecordPrimaNota Scrivi(RecordPrimaNota r, int tipoAnagrafico, int codiceanagrafico, int datareg, string pagamento, string iva) {
			return r;
		}
	}





}
