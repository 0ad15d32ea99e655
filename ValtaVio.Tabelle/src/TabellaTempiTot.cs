/*
 * Reads each work center (CDL) together with four production-time totals and holds the results as
 * a list of RecordTempoTot. Each record is identified by the PreCodice and Codice of its
 * RecordCDL2. RicercaDataset builds one SQL query and runs it through DatiTabella. In that query,
 * four grouped subqueries sum TEMPI.TEMPOTOT for each resource and each TIPOTIME from 1 to 4, and
 * each sum is left-joined onto CDL and REPARTI. CreaCollezione empties the list, converts every
 * returned row into a record and adds it through Add, which rejects a second record with the same
 * key. Item, Cerca and Compare all use that key, and Sort orders the list with Compare.
 */
using System;
using System.Data;
using System.Data.OleDb;
using ValtaVio;
using BralaRex;

namespace ValtaVio.Tabelle
{
	/// <summary>
	///     Summary description for TabellaCDLTempiTot.
	///     Contiene la collezione dei RecordTempoTot
	/// </summary>
	public class TabellaTempiTot : TabellaCDL2
	{
		public TabellaTempiTot()
		{
		}


		/// <summary>
		/// Passes the fixed table name "CDL" to the base class. The next constructor takes the name
		/// from the caller instead.
		/// </summary>
		public TabellaTempiTot(DatabaseBralarex DatabaseBralarex2) : base(DatabaseBralarex2, "CDL")
		{
		}


		public TabellaTempiTot(DatabaseBralarex DatabaseBralarex2, string tab) : base(DatabaseBralarex2, tab)
		{
		}


		/// <summary>
		/// Returns the record when it is inserted, or null when Cerca finds a record with the same
		/// Codice and PreCodice, so duplicate keys are dropped silently. Each call scans the whole
		/// list.
		/// </summary>
		public RecordTempoTot Add(RecordTempoTot Value)
		{
			if (!Cerca(Value))
			{
				InnerList.Add(Value);
				return Value;
			}
			return null;
		}


		public RecordTempoTot Item(int Index)
		{
			// The cast throws InvalidCastException if the element at Index is not a
			// RecordTempoTot.
			return (RecordTempoTot) InnerList[Index];
		}


		public RecordTempoTot Item(RecordTempoTot record)
		{
			// Returns the first element whose Codice and PreCodice match, or null. Both RecordCDL2
			// objects must be RecordCodiceIntero, or the cast throws.
			foreach (RecordTempoTot a in InnerList)
				if (((RecordCodiceIntero) a.RecordRisorsa.RecordCDL2).Codice ==
				    ((RecordCodiceIntero) record.RecordRisorsa.RecordCDL2).Codice &&
				    a.RecordRisorsa.RecordCDL2.PreCodice == record.RecordRisorsa.RecordCDL2.PreCodice)
					return a;
			return null;
		}


		public bool Cerca(RecordTempoTot record)
		{
			var RetVal = false;
			// Uses the same key test as Item(record), stopping at the first match.
			foreach (RecordTempoTot a in InnerList)
				if (((RecordCodiceIntero) a.RecordRisorsa.RecordCDL2).Codice ==
				    ((RecordCodiceIntero) record.RecordRisorsa.RecordCDL2).Codice &&
				    a.RecordRisorsa.RecordCDL2.PreCodice == record.RecordRisorsa.RecordCDL2.PreCodice)
				{
					RetVal = true;
					break;
				}
			return RetVal;
		}


		public void Remove(RecordTempoTot record)
		{
			// Removes by the list's own equality, not by the Codice/PreCodice key used in Add and
			// Cerca.
			InnerList.Remove(record);
		}


		public void Remove(int Index)
		{
			// An out-of-range Index throws here, before anything is removed.
			var record = (RecordTempoTot) InnerList[Index];
			if (record != null)
				InnerList.Remove(record);
		}


		public int Compare(object a, object b)
		{
			var RetVal = 0;
			// Orders by PreCodice first. Only when those are equal does the integer Codice decide,
			// so codes 3 and 7 with the same PreCodice give a negative result.
			RetVal = ((RecordTempoTot) a).RecordRisorsa.RecordCDL2.PreCodice.CompareTo(
				((RecordTempoTot) b).RecordRisorsa.RecordCDL2.PreCodice);
			if (RetVal == 0)
				RetVal = ((RecordCodiceIntero) ((RecordTempoTot) a).RecordRisorsa.RecordCDL2).Codice.
					CompareTo(((RecordCodiceIntero) ((RecordTempoTot) b).RecordRisorsa.RecordCDL2).Codice);
			return RetVal;
		}


		/// <summary>
		/// Insertion sort that treats the items before beginIndex as already ordered and inserts
		/// each later item into place. With codes 3,7 sorted and 5 appended, Sort(2) shifts 7 right
		/// and stores 5 at index 1. When beginIndex is beyond the last index, nothing is done.
		/// </summary>
		public void Sort(int beginIndex)
		{
			if (beginIndex < List.Count)
			{
				for (var j = beginIndex; j < List.Count; j++)
				{
					var valueToInsert = List[j];
					var iPosition = j;
					while (iPosition > 0)
					{
						// Uses a strict greater-than, so an item stops after any equal key and
						// equal records keep their relative order.
						if (Compare(List[iPosition - 1], valueToInsert) > 0) List[iPosition] = List[iPosition - 1];
						else break;
						iPosition--;
					}
					List[iPosition] = (RecordTempoTot) valueToInsert;
				}
			}
		}


		public void CreaCollezione(int CDL, int[] limitiDate)
		{
			// An empty order type means the query adds no filter on ORDPROTEST.TIPOORDPR.
			CreaCollezione(CDL, limitiDate, "");
		}


		public void CreaCollezione(int CDL, int[] limitiDate, string tipoOrdPro)
		{
			RecordTempoTot record;
			// crea il dataset
			MyDataSet = RicercaDataset(CDL, limitiDate, tipoOrdPro);
			// If the dataset has no table under DatiTabella.NomeTabella, the list is left
			// unchanged. RicercaDataset gives its first table that name.
			if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				// rimuove tutti gli elementi della collezione
				RemoveAll();
				foreach (DataRow dr in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					record = new RecordTempoTot();
					// carica i dati della tabella principale
					((RecordCodiceIntero) record.RecordRisorsa.RecordCDL2).Codice =
						Convert.ToInt32(dr["CODICE"]);
					((RecordDescrizione) record.RecordRisorsa.RecordCDL2).Descrizione =
						dr["DESCRIZIONE"].ToString();
					// CONTA, CODICE and CAPACITAOREGIORNO are converted without a DBNull check, so
					// a null in any of them throws InvalidCastException.
					record.Contatore = Convert.ToInt32(dr["CONTA"]);
					record.RecordRisorsa.RecordCDL2.CapacitaOreGiorno =
						Convert.ToDouble(dr["CAPACITAOREGIORNO"]);
					if (!(dr["REPARTO1"] == DBNull.Value))
						record.RecordRisorsa.RecordCDL2.RecordReparto2.Id1 = dr["REPARTO1"].ToString();
					if (!(dr["REPARTO2"] == DBNull.Value))
						record.RecordRisorsa.RecordCDL2.RecordReparto2.Id2 = dr["REPARTO2"].ToString();
					if (!(dr["REPARTO3"] == DBNull.Value))
						record.RecordRisorsa.RecordCDL2.RecordReparto2.Id3 = dr["REPARTO3"].ToString();
					if (!(dr["REPARTO"] == DBNull.Value))
						((RecordDescrizione) record.RecordRisorsa.RecordCDL2.RecordReparto2).
							Descrizione = dr["REPARTO"].ToString();
					// The query returns the literal '0' as COSTOORARIO, so this parses the string
					// "0" to 0.0.
					if (!(dr["COSTOORARIO"] == DBNull.Value))
						record.RecordRisorsa.RecordCDL2.CostoOrario = Convert.ToDouble(dr["COSTOORARIO"]);
					// carica i dati di TIMETOT          
					if (!(dr["TIMETOT1"] == DBNull.Value))
						record.VettoreRecordTempoProduzione[0].TempoTot =
							Convert.ToInt32(dr["TIMETOT1"]);
					// Each TIMETOTn is null when no TEMPI rows exist for that code and TIPOTIME,
					// because of the LEFT JOIN. In that case slot n-1 keeps whatever value the
					// record was created with.
					if (!(dr["TIMETOT2"] == DBNull.Value))
						record.VettoreRecordTempoProduzione[1].TempoTot =
							Convert.ToInt32(dr["TIMETOT2"]);
					if (!(dr["TIMETOT3"] == DBNull.Value))
						record.VettoreRecordTempoProduzione[2].TempoTot =
							Convert.ToInt32(dr["TIMETOT3"]);
					if (!(dr["TIMETOT4"] == DBNull.Value))
						record.VettoreRecordTempoProduzione[3].TempoTot =
							Convert.ToInt32(dr["TIMETOT4"]);
					// carica i dati di TEMPI
					var dr1 = dr.GetChildRows("dettagli");
					// Only the first child row's TEMPOCDLTOT is used. With no child rows, slot 0
					// is assigned TIMETOT1 again and TempoTot is not set.
					if (dr1.Length > 0)
						record.TempoTot = Convert.ToInt32(dr1[0]["TEMPOCDLTOT"]);
					else
						//TipoTime TIMETOT se la relazione fallisce
					if (!(dr["TIMETOT1"] == DBNull.Value))
						record.VettoreRecordTempoProduzione[0].TempoTot =
							Convert.ToInt32(dr["TIMETOT1"]);
					// aggiunge la riga alla collezione
					Add(record);
				}
			}
		}


		public DataSet RicercaDataset(int CDL, int[] limitiDate)
		{
			return RicercaDataset(CDL, limitiDate, "");
		}


		public DataSet RicercaDataset(int CDL, int[] limitiDate, string tipoOrdPro)
		{
			// Without a CDL code, every CDL with CONTA > 0 that is not deactivated is read. The
			// order-type default repeats the TEMPI condition so the AND chain stays valid.
			var subTEMPI = "(TEMPI.CONTA > 0)";
			var subORDPRO = "(TEMPI.CONTA > 0)";
			var subCDL = "(CDL.CONTA > 0) AND (CDL.DISATTIVATO = 0)";
			// where sui tempi
			if (CDL != 0)
			{
				// A nonzero CDL code, say 12, produces "(TEMPI.CODICERISORSA = 12)" and
				// "(CDL.CODICE = 12)". The DISATTIVATO filter is dropped, so a deactivated center
				// can still be read.
				subTEMPI = @"(TEMPI.CODICERISORSA = {0})";
				subCDL = "(CDL.CODICE = {0})";
				subTEMPI = string.Format(subTEMPI, CDL);
				subCDL = string.Format(subCDL, CDL);
			}
			// where sull'ORDPRO
			if (tipoOrdPro.Trim().Length > 0)
			{
				subORDPRO = "ORDPROTEST.TIPOORDPR = '{0}'";
				// Doubles single quotes so the value stays one SQL string literal, for example O'X
				// becomes 'O''X'.
				subORDPRO = string.Format(subORDPRO, tipoOrdPro.Replace("'", "''"));
			}
			// istruzioni di selezione dei tempi di produzione
			var subSelect1 = @"(SELECT " + " TEMPI.TIPORISORSA, " + " TEMPI.CODICERISORSA, " + " SUM(TEMPI.TEMPOTOT) AS TIMETOT1 " +
			                 " FROM " + " TEMPI " + " INNER JOIN ORDPROTEST ON " + " (TEMPI.ORDPROANNO = ORDPROTEST.ORDPROANNO) AND " +
			                 " (TEMPI.ORDPRONUMR = ORDPROTEST.ORDPRONUMR) " + " WHERE " + " (TEMPI.TIPORISORSA = 9) AND " +
			                 " (TEMPI.TEMPOTOT <> 0) AND " + " (TEMPI.TIPOTIME = 1) AND" + " (TEMPI.CODICERISORSA <> 0) AND " +
			                 " (TEMPI.DATAREG BETWEEN {0} AND {1}) AND " + subTEMPI + " AND " + subORDPRO +
			                 " GROUP BY " + " TEMPI.TIPORISORSA,TEMPI.CODICERISORSA " + " ) TEMPI1";
			// limitiDate must have at least two elements. They are inserted as raw numbers into a
			// BETWEEN, which includes both ends of the range.
			subSelect1 = string.Format(subSelect1, limitiDate[0], limitiDate[1]);

			// Matches the first subquery except for TIPOTIME = 2 and the TEMPI2 alias. The next
			// two differ in the same way.
			var subSelect2 = @"(SELECT " + " TEMPI.TIPORISORSA, " + " TEMPI.CODICERISORSA, " + " SUM(TEMPI.TEMPOTOT) AS TIMETOT2 " +
			                 " FROM " + " TEMPI " + " INNER JOIN ORDPROTEST ON " + " (TEMPI.ORDPROANNO = ORDPROTEST.ORDPROANNO) AND " +
			                 " (TEMPI.ORDPRONUMR = ORDPROTEST.ORDPRONUMR) " + " WHERE " + " (TEMPI.TIPORISORSA = 9) AND " +
			                 " (TEMPI.TEMPOTOT <> 0) AND " + " (TEMPI.TIPOTIME = 2) AND" + " (TEMPI.CODICERISORSA <> 0) AND " +
			                 " (TEMPI.DATAREG BETWEEN {0} AND {1}) AND " + subTEMPI + " AND " + subORDPRO +
			                 " GROUP BY " + " TEMPI.TIPORISORSA,TEMPI.CODICERISORSA " + " ) TEMPI2";
			subSelect2 = string.Format(subSelect2, limitiDate[0], limitiDate[1]);

			var subSelect3 = @"(SELECT " + " TEMPI.TIPORISORSA, " + " TEMPI.CODICERISORSA, " + " SUM(TEMPI.TEMPOTOT) AS TIMETOT3 " +
			                 " FROM " + " TEMPI " + " INNER JOIN ORDPROTEST ON " + " (TEMPI.ORDPROANNO = ORDPROTEST.ORDPROANNO) AND " +
			                 " (TEMPI.ORDPRONUMR = ORDPROTEST.ORDPRONUMR) " + " WHERE " + " (TEMPI.TIPORISORSA = 9) AND " +
			                 " (TEMPI.TEMPOTOT <> 0) AND " + " (TEMPI.TIPOTIME = 3) AND" + " (TEMPI.CODICERISORSA <> 0) AND " +
			                 " (TEMPI.DATAREG BETWEEN {0} AND {1}) AND " + subTEMPI + " AND " + subORDPRO +
			                 " GROUP BY " + " TEMPI.TIPORISORSA,TEMPI.CODICERISORSA " + " ) TEMPI3";
			subSelect3 = string.Format(subSelect3, limitiDate[0], limitiDate[1]);

			var subSelect4 = @"(SELECT " + " TEMPI.TIPORISORSA, " + " TEMPI.CODICERISORSA, " + " SUM(TEMPI.TEMPOTOT) AS TIMETOT4 " +
			                 " FROM " + " TEMPI " + " INNER JOIN ORDPROTEST ON " + " (TEMPI.ORDPROANNO = ORDPROTEST.ORDPROANNO) AND " +
			                 " (TEMPI.ORDPRONUMR = ORDPROTEST.ORDPRONUMR) " + " WHERE " + " (TEMPI.TIPORISORSA = 9) AND " +
			                 " (TEMPI.TEMPOTOT <> 0) AND " + " (TEMPI.TIPOTIME = 4) AND" + " (TEMPI.CODICERISORSA <> 0) AND " +
			                 " (TEMPI.DATAREG BETWEEN {0} AND {1}) AND " + subTEMPI + " AND " + subORDPRO +
			                 " GROUP BY " + " TEMPI.TIPORISORSA,TEMPI.CODICERISORSA " + " ) TEMPI4";
			subSelect4 = string.Format(subSelect4, limitiDate[0], limitiDate[1]);
			// istruzione di selezione principale
			var sql = "SELECT CDL.REPARTO1, CDL.REPARTO2, " +
			          " CDL.REPARTO3, CDL.DESCRIZIONE, " + " CDL.UTENTE, " + " CDL.CONTA, " + " '9' AS PRECODICE, " +
			          " CDL.CODICE, " + " '0' AS CAPACITAPROD, " + " CDL.CN, CDL.CAPACITAOREGIORNO, REPARTI.DESCRIZIONE AS REPARTO, " +
			          " '0' AS COSTOORARIO, CDL.COSTOMINUTO, TEMPI1.TIMETOT1, " + " TEMPI2.TIMETOT2, " + " TEMPI3.TIMETOT3, " +
			          " TEMPI4.TIMETOT4 " + "FROM REPARTI " +
			          "INNER JOIN CDL ON " + " (REPARTI.ID1 = CDL.REPARTO1) AND (REPARTI.ID2 = CDL.REPARTO2) AND (REPARTI.ID3 = CDL.REPARTO3) " +
			          "LEFT JOIN " + subSelect1 + " ON " + " (CDL.CODICE = TEMPI1.CODICERISORSA) " + "LEFT JOIN " + subSelect2 +
			          " ON " + " (CDL.CODICE = TEMPI2.CODICERISORSA) " + "LEFT JOIN " + subSelect3 + " ON " +
			          " (CDL.CODICE = TEMPI3.CODICERISORSA) " + "LEFT JOIN " + subSelect4 + " ON " +
			          " (CDL.CODICE = TEMPI4.CODICERISORSA) " + "WHERE " + subCDL;
			// Rows arrive in CDL.CODICE order, so the list is filled in that order.
			sql += " ORDER BY CDL.CODICE";
			// avvia il debug della query
			if (AvviaDebug)
			{
				// Logs the final SQL under the tag "cdltempitot" when debugging is enabled.
				var LogDebug = new string[] {sql};
				DatiTabella.DebugQuery(LogDebug, "cdltempitot");
			}
			// crea il dataset
			DataSet Dataset;
			Dataset = new DataSet();
			Dataset = DatiTabella.RicercaDataset(sql);
			// Renames the first table to DatiTabella.NomeTabella so that CreaCollezione can find
			// it under that name.
			Dataset.Tables[0].TableName = DatiTabella.NomeTabella;
			return Dataset;
		}
	}
}
