/*
 * Finds warehouse movements that have a delivery note but no matching outgoing document, and turns
 * them into document headers and lines. RicercaMovimentiAttiviSenzaDoc runs the lookup query, and
 * Esegui_RicercaMovimentiAttiviSenzaDoc walks its DataTable in order. The first row of each
 * delivery note creates one header, and every row of that note then becomes one line under it.
 * Header inserts go through the documents table right away. All follow-up updates and line inserts
 * are collected into one string array and run together at the end.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Data.Odbc;
// LIBRERIE CONNESSIONE AL DATABASE
using System.Data.OleDb;
using System.Data.SqlClient;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// a partire da una ricerca di movimenti con un determinato filtro
    /// crea dei record in magazzino, in base ai dati dei movimenti trovati
    /// </summary>
    public class SubCreaDocumentiDaMovimenti
    {
        /// <summary>
        /// database
        /// </summary>
        private DatabaseBralarex DB = null;
        /// <summary>
        /// tabella documenti in uscita
        /// </summary>
        private TabellaDocumentiUscita2 testdoc = null;
        /// <summary>
        /// tabella causali trasporto
        /// </summary>
        private TabellaCausaliTrasporto caustrasp = null;
        /// <summary>
        /// tabella righe documenti in uscita
        /// </summary>
        private TabellaRigheDocumentiUscita2 righedoc = null;
        /// <summary>
        /// costruttore
        /// </summary>
        public SubCreaDocumentiDaMovimenti(DatabaseBralarex db)
        {
            // All three tables are built on the same database object.
            DB = db;
            testdoc = new TabellaDocumentiUscita2(DB);
            caustrasp = new TabellaCausaliTrasporto(DB);
            righedoc = new TabellaRigheDocumentiUscita2(DB);
        }
        /// <summary>
        /// richiama il filtro:
        /// ricerca movimenti senza documento in magazzino
        /// </summary>
        public DataTable RicercaMovimentiAttiviSenzaDoc()
        {
            DataTable dt = null;
            // The subquery keeps customer-prefix movements (MVPREF = 1) that have a customer code,
            // a delivery note number and a date, and whose TACMCO is not 'ACQ'. It left-joins
            // ORDFA00F on note number, date and suffix, and OFNDOC IS NULL keeps only notes with
            // no document yet. ANNO, NUMERO and RIGA are added as zero columns, used later as
            // per-row progress markers.
            string Query = "SELECT MOVIMENTI.*, 0 AS ANNO, 0 AS NUMERO, 0 AS RIGA " +
                    "FROM  (SELECT MGMOV00F.*, ORDFA00F.OFNDOC " +
                    "FROM MGMOV00F LEFT JOIN ORDFA00F ON (MGMOV00F.MVNRBL = ORDFA00F.OFNUBO) AND (MGMOV00F.MVDTBL = ORDFA00F.OFDTBO) AND (MGMOV00F.MVSFBL = ORDFA00F.OFSUBO) " +
                    " WHERE  (MGMOV00F.MVPREF = 1) AND  (MGMOV00F.MVCPCO > 0) AND (MGMOV00F.MVNRBL > 0) AND (MGMOV00F.MVDTBL > 0) AND (MGMOV00F.TACMCO <> 'ACQ') ) AS MOVIMENTI " +
                    " WHERE MOVIMENTI.OFNDOC IS NULL ORDER BY MOVIMENTI.MAANOR,MOVIMENTI.MANORD";
            testdoc.DatiTabella.DebugQuery(new string[] { Query }, "movimenti_senza_doc");
            // eseguo
            dt = testdoc.DatiTabella.RicercaDataTable(Query);
            return dt;
        }
        /// <summary>
        /// esegue una ricerca movimenti
        /// </summary>
        public bool Esegui_RicercaMovimentiAttiviSenzaDoc()
        {
            // eseguo una ricerca
            DataTable dt = RicercaMovimentiAttiviSenzaDoc();
            TestataDocumentiUscita2 doc = null;
            RigaDocumentiUscita2 rdoc = null;
            RigaMovimento2 mov = null;
            // Starting point for line counters: each new line takes the next value after this one.
            int Contatore = righedoc.DatiTabella.UltimoContatore();
            string[] ArrayQuery = null;
            // mi serve poter sommare le righe a blocchi di 10
            Hashtable ht = new Hashtable();
            // se ho dei dati
            if (dt != null && dt.Rows.Count > 0)
            {
                // Each row adds at most five statements: up to three for its header (update, order
                // date, invoice data) and two for its line (insert, movement link).
                ArrayQuery = new string[(dt.Rows.Count) * 5];
                int ContArray = 0;
                foreach (DataRow riga in dt.Rows)
                {
                    // creo il documento
                    if ((Convert.ToInt32(riga["ANNO"]) == 0) && (Convert.ToInt32(riga["NUMERO"]) == 0))
                    {
                        // ANNO and NUMERO are still zero only on the first row seen for a delivery
                        // note. Later rows of the same note were stamped further down and skip
                        // this block.
                        doc = new TestataDocumentiUscita2();
                        // The document year comes from the delivery note date MVDTBL.
                        doc.AnnoCorrente = Convert.ToInt32(doc.DataItaliana.mostraAnnoItaliano(Convert.ToInt32(riga["MVDTBL"]).ToString()));
                        doc.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["MVPREF"]);
                        doc.RecordAnagrafico.Codice = Convert.ToInt32(riga["MVCPCO"]);
                        doc.RecordAnagrafico.DatabaseBralarex = DB;
                        doc.RecordAnagrafico.RecuperaDati();
                        // tipo documento
                        doc.RecordTipoDoc.Codice = "F01";
                        // Document type is F01 unless TACMCO is "ESC", in which case it is N01.
                        if (Convert.ToString(riga["TACMCO"]) == "ESC")
                        {
                            doc.RecordTipoDoc.Codice = "N01";
                        }
                        // causale trasporto
                        string where = "TATRA00F.TACMC1 = '" + Convert.ToString(riga["TAORCO"]).Replace("'", "''") + "'";
                        // The transport reason is looked up by TAORCO, with single quotes doubled
                        // for the SQL literal.
                        caustrasp.CreaCollezione(new string[] { where });
                        if (caustrasp.Count > 0)
                            doc.RecordCausaleTrasporto.Codice = ((RecordCausaleTrasporto)caustrasp.Item(0)).Codice;
                        else
                        {
                            // With no matching transport reason, prefix 1 falls back to "VEN". Any
                            // other prefix makes the whole method return false before any queued
                            // statement is run.
                            switch (doc.RecordAnagrafico.PreCodice)
                            {
                                case 1: doc.RecordCausaleTrasporto.Codice = "VEN"; break;
                                default: return false;
                            }
                        }
                        doc.RecordAnagrafico.RecordIVA.Codice = Convert.ToString(riga["IVA"]);
                        doc.RecordMagazzino1.Codice = Convert.ToInt32(riga["TAMGCO"]);
                        // inserisco
                        doc = (TestataDocumentiUscita2)testdoc.Insert(doc);
                        // se il record esiste aggiorno
                        if (doc != null)
                        {
                            doc.Anno = doc.AnnoCorrente;
                            // The value "0" is the last line number used for this document, so its
                            // first line gets 10.
                            ht.Add(doc.AnnoCorrente + "_" + doc.Numero, "0");
                            // aggiorno la bolla nel documento                            
                            doc.Stato = "S";
                            doc.NumeroBolla = Convert.ToInt32(riga["MVNRBL"]);
                            doc.DataBolla = Convert.ToInt32(riga["MVDTBL"]);
                            doc.SuffissoBolla = Convert.ToString(riga["MVSFBL"]);
                            // Queues a header update marking the document with state "S" and the
                            // delivery note number, date and suffix.
                            ArrayQuery[ContArray] = testdoc.UpdateStringa(doc);
                            ContArray++;
                            // aggiorno il mio ordine
                            ArrayQuery[ContArray] = "UPDATE ORDFA00F SET " +
                                    " OFDTCR = " + Convert.ToInt32(riga["MVDTRG"]) +
                                    " WHERE " +
                                    " OFANNO = " + doc.AnnoCorrente + " AND " +
                                    " OFNDOC = " + doc.Numero;
                            // The statement before this sets the creation date OFDTCR of the new
                            // ORDFA00F document from the movement's MVDTRG.
                            ContArray++;
                            // se il documento c'e' fatturato allora aggiungo le colonne di fatturazione
                            if ((Convert.ToInt32(riga["MVNFAT"]) > 0) && (Convert.ToInt32(riga["MVDTFA"]) > 0))
                            {
                                // Invoice data are added only when both the invoice number and the
                                // invoice date are positive.
                                doc.DataFattura = Convert.ToInt32(riga["MVDTFA"]);
                                ArrayQuery[ContArray] = testdoc.UpdateDatiFatturaStringa(doc, doc.Anno, Convert.ToInt32(riga["MVNFAT"]), Convert.ToString(riga["SUFFISSODOC"]));
                                ContArray++;
                            }
                            // ed aggiorno le righe del recordset
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                // Stamps every still-unassigned row with the same note number,
                                // date and suffix, including the current row, with this document's
                                // year and number. This lets the same iteration, and later rows of
                                // that note, go straight to line creation even when they are not
                                // adjacent in the result.
                                if ((Convert.ToInt32(dt.Rows[i]["ANNO"]) == 0) && (Convert.ToInt32(dt.Rows[i]["NUMERO"]) == 0))
                                {
                                    if ((Convert.ToInt32(dt.Rows[i]["MVNRBL"]) == doc.NumeroBolla) && (Convert.ToInt32(dt.Rows[i]["MVDTBL"]) == doc.DataBolla) && (Convert.ToString(dt.Rows[i]["MVSFBL"]) == doc.SuffissoBolla))
                                    {
                                        dt.Rows[i]["ANNO"] = doc.AnnoCorrente;
                                        dt.Rows[i]["NUMERO"] = doc.Numero;
                                    }
                                }                                
                            }
                        }
                    }
                    // creo la riga del documento
                    if ((Convert.ToInt32(riga["RIGA"]) == 0) && (Convert.ToInt32(riga["ANNO"]) > 0) && (Convert.ToInt32(riga["NUMERO"]) > 0))
                    {
                        rdoc = new RigaDocumentiUscita2(Convert.ToInt32(riga["ANNO"]), Convert.ToInt32(riga["NUMERO"]), 0);
                        // The key matches the one added at header creation, because ANNO and
                        // NUMERO were stamped from the same values. Lines of a document are
                        // numbered 10, 20, 30 in the order their rows appear.
                        if (ht.Contains(Convert.ToString(riga["ANNO"]).Trim() + "_" + Convert.ToString(riga["NUMERO"]).Trim()))
                        {
                            rdoc.Riga = Convert.ToInt32(ht[Convert.ToString(riga["ANNO"]).Trim() + "_" + Convert.ToString(riga["NUMERO"]).Trim()]) + 10;
                            ht[Convert.ToString(riga["ANNO"]).Trim() + "_" + Convert.ToString(riga["NUMERO"]).Trim()] = rdoc.Riga;
                            riga["RIGA"] = rdoc.Riga;
                        }
                        // Counters run on from the starting value, across all documents created in
                        // this call.
                        rdoc.Contatore = Contatore + 1;
                        Contatore++;
                        // riferimento ad articolo
                        rdoc.RecordArticolo2.Codice = Convert.ToString(riga["ARTICO"]);
                        // um
                        rdoc.RecordUM.Codice = Convert.ToString(riga["TAUMCO"]);
                        // codice magazzino
                        rdoc.RecordMagazzino1.Codice = Convert.ToInt32(riga["TAMGCO"]);
                        // The same moved quantity MVQTAM is used as both the document quantity and
                        // the warehouse quantity. Gross and net prices are equal: MVVUNC for the
                        // warehouse price and MVVUNM for the document price.
                        rdoc.QtaOrdinata = Convert.ToDouble(riga["MVQTAM"]);
                        rdoc.QtaOrdinataMagaz = Convert.ToDouble(riga["MVQTAM"]);
                        rdoc.PrezzoLordoMagaz = Convert.ToDouble(riga["MVVUNC"]);
                        rdoc.PrezzoNettoMagaz = Convert.ToDouble(riga["MVVUNC"]);
                        rdoc.RecordIVARigaDoc.Codice = Convert.ToString(riga["IVA"]);
                        rdoc.PrezzoNetto = Convert.ToDouble(riga["MVVUNM"]);
                        rdoc.PrezzoLordo = Convert.ToDouble(riga["MVVUNM"]);
                        rdoc.RecordCommessa.Codice = Convert.ToString(riga["COCODI"]);
                        // record
                        ArrayQuery[ContArray] = righedoc.InsertStringaSolo(rdoc);
                        ContArray++;
                        // aggiorno record non appena l'ho inserito
                        mov = new RigaMovimento2(Convert.ToInt32(riga["MAANOR"]), Convert.ToInt32(riga["MANORD"]), Convert.ToInt32(riga["MVPRGM"]));
                        // Links the source movement, keyed by MAANOR, MANORD and MVPRGM, to the
                        // line just queued.
                        ArrayQuery[ContArray] = righedoc.UpdateMovimento(rdoc, mov);
                        ContArray++;
                    }
                }
                testdoc.DatiTabella.DebugQuery(ArrayQuery, "movimenti_senza_doc_righe");
                // All queued statements run in one call, and its result is the method's result.
                return righedoc.DatiTabella.EseguiComandi(ArrayQuery);
            }
            // No rows found, or the search returned null.
            return false;
        }        
    }
}
