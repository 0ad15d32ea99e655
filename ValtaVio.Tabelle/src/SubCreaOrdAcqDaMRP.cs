using System;
using System.Data.Odbc;
// LIBRERIE CONNESSIONE AL DATABASE
using System.Data.OleDb;
using System.Data.SqlClient;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// a partire da una lista di proposte MRP
    /// si genera un unico ordine di acquisto per il fornitore prestabilito
    /// </summary>
    public class SubCreaOrdAcqDaMRP
    {
        /// <summary>
        /// tabella testate ordini di acquisto
        /// </summary>
        public TabellaTestateOrdAcq SubTabTestateOrdAcq
        {
            // Exposes the header table so callers can reuse headers collected by earlier calls
            // when grouping.
            get { return TabTestateOrdAcq; }
        }

        /// <summary>
        /// database
        /// </summary>
        private DatabaseBralarex DB = null;
        /// <summary>
        /// tabella gestione ordini di acquisto dal fabbisogno MRP
        /// </summary>
        private TabellaTestateOrdAcq TabTestateOrdAcq = null;
        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="db"></param>
        public SubCreaOrdAcqDaMRP(DatabaseBralarex db)
        {
            DB = db;
            TabTestateOrdAcq = new TabellaTestateOrdAcq(DB);
        }
        /// <summary>
        /// esegue prima una verifica
        /// e' necessario inserire un nuovo record in ordaca
        /// oppure dobbiamo aggiornare uno appena inserito
        /// serve per poter generare ordini fornitore in base ad un raggruppamento
        /// che creaimo nel programma
        /// </summary>
        /// <param name="record">proposta MRP</param>
        /// <param name="fornitore">anagrafica fornitore</param>
        public bool Esegui(RecordPropostaMRP record, RecordAnagrafico fornitore)
        {
            // Passing no header makes a new purchase order for this supplier.
            return Esegui(record, null, fornitore);
        }
        /// <summary>
        /// esegue prima una verifica
        /// e' necessario inserire un nuovo record in ordaca
        /// oppure dobbiamo aggiornare uno appena inserito
        /// serve per poter generare ordini fornitore in base ad un raggruppamento
        /// che creaimo nel programma
        /// </summary>
        /// <param name="record">proposta MRP</param>
        /// <param name="testataAcq">testata ordine di acquisto</param>
        /// <param name="fornitore">anagrafica fornitore</param>
        public bool Esegui(RecordPropostaMRP record, TestataOrdAcq testataAcq, RecordAnagrafico fornitore)
        {
            // A null header means a new order is inserted. Otherwise the line is appended to the
            // given order, which lets several proposals share one supplier order.
            if (testataAcq == null)
            {
                testataAcq = new TestataOrdAcq();
                testataAcq.RecordTipoDoc.Codice = "ACQ";
                testataAcq.RecordCausaleTrasporto.Codice = "ACQ";
                testataAcq.Contatore = 0;
                // cab
                testataAcq.RecordAnagrafico.RecordCAB.RecordABI.Codice = fornitore.RecordCAB.RecordABI.Codice;
                testataAcq.RecordAnagrafico.RecordCAB.Codice = fornitore.RecordCAB.Codice;
                // pagamento
                testataAcq.RecordAnagrafico.RecordPagamento.Codice = fornitore.RecordPagamento.Codice;
                // codice fornitore
                testataAcq.RecordAnagrafico.Codice = fornitore.Codice;
                // preafisso fornitore
                testataAcq.RecordAnagrafico.PreCodice = fornitore.PreCodice;
                // vettore
                testataAcq.RecordAnagrafico.RecordVettore.Codice = fornitore.RecordVettore.Codice;
                // porto
                testataAcq.RecordAnagrafico.RecordPorto.Codice = fornitore.RecordPorto.Codice;
                // iva
                testataAcq.RecordAnagrafico.RecordIVA.Codice = fornitore.RecordIVA.Codice;
                // ci serve tenerci nascosto in chiaro il codifornitore su indcon
                testataAcq.RecordAnagrafico.RecordIndirizzoMerce.Numero = fornitore.RecordIndirizzoMerce.Numero;
                // inserisco tramite tabella
                testataAcq = (TestataOrdAcq)TabTestateOrdAcq.Insert(testataAcq);
                // Only headers that were inserted successfully are added to the table's
                // collection, ready for reuse by later calls.
                if (testataAcq != null)
                {
                    TabTestateOrdAcq.Add(testataAcq);
                }
            }
            // aggiorno solamente se ho avuto un record
            if (testataAcq != null)
            {
                string[] ArrayStringhe;
                int ContaStringhe = 0;
                // Three slots are needed: line insert, stock update and comment. Unused slots are
                // filled with empty strings before execution.
                ArrayStringhe = new string[3];
                // request riga ordine di acquisto da fabbisogno
                TabellaRigheOrdAcq tabri = new TabellaRigheOrdAcq(DB);
                int ultima = 0;
                int cont = 0;
                ultima = tabri.UltimoRecord(testataAcq);
                cont = tabri.DatiTabella.UltimoContatore();
                RigaOrdAcq ri;
                TabellaCommentiOrdAcq tabCommenti = new TabellaCommentiOrdAcq(DB);
                int ContCommenti = 0;
                ContCommenti = tabCommenti.DatiTabella.UltimoContatore();
                // The new line goes 10 after the highest existing line of this order. The counter
                // continues from the table-wide last value.
                ultima = ultima + 10;
                cont++;
                // creo la riga
                ri = CreaRigaAcqDaRigaMRP(record, testataAcq, ultima, cont);
                ArrayStringhe[ContaStringhe] = tabri.InsertStringaSolo(ri);
                ContaStringhe++;
                // se la riga non e' descrittiva allora aggiorno le quantita di magazzino
                if (ri.TipoRiga != "N" && ri.RecordArticolo2.FlagGestMagazzino.Trim().Length == 0)
                {
                    ri.RecordMagazzinoArticolo.Articolo = ri.RecordArticolo2.Codice;
                    ri.RecordMagazzinoArticolo.Magazzino = ri.RecordMagazzino1.Codice;
                    ri.RecordMagazzinoArticolo.DatabaseBralarex = DB;
                    ri.RecordMagazzinoArticolo.CaricaDati();
                    // Only the sixth quantity argument is set; it adds the warehouse ordered
                    // quantity to the stock record.
                    ArrayStringhe[ContaStringhe] = ri.RecordMagazzinoArticolo.UpdateStringaSomma(0, 0, 0, 0, 0, ri.QtaOrdinataMagaz, 0, 0);
                    ContaStringhe++;
                }
                // inserisco la riga
                if (ri.RecordCommento.Commento1.Trim().Length > 0 || ri.RecordCommento.Commento2.Trim().Length > 0)
                {
                    // The comment row is only inserted if at least one of the two comment lines
                    // has text.
                    ArrayStringhe[ContaStringhe] = tabCommenti.InsertStringa(ri.RecordCommento, ContCommenti);
                    ContCommenti++;
                    ContaStringhe++;
                }
                ri = null;

                // lanciamo le query finali
                while (ContaStringhe < ArrayStringhe.Length)
                {
                    ArrayStringhe[ContaStringhe] = "";
                    ContaStringhe++;
                }
                tabri = null;
                tabCommenti = null;
                // lancio le query
                TabTestateOrdAcq.DatiTabella.DebugQuery(ArrayStringhe, "crea_ordacq_da_mrp");
                return TabTestateOrdAcq.DatiTabella.EseguiComandi(ArrayStringhe);
            }
            return false;
        }
        /// <summary>
        /// questa funzione CollearingHouse copia la riga dell'ordine cliente generato
        /// nel magazzino, nella riga degli ordini di acquisto
        /// </summary>
        /// <param name="rec">record riga ordine cliente</param>
        /// <param name="testata">record testata ordine acquisto</param>
        /// <param name="Riga">numero riga</param>
        /// <param name="Contatore">contatore incrementable</param>
        /// <returns></returns>
        private RigaOrdAcq CreaRigaAcqDaRigaMRP(RecordPropostaMRP rec, TestataOrdAcq testata, int Riga, int Contatore)
        {
            RigaOrdAcq ri = new RigaOrdAcq();
            // anno e numero, riga, contatore
            ri.Anno = testata.Anno;
            ri.Numero = testata.Numero;
            ri.Riga = Riga;
            ri.Contatore = Contatore;
            // codice listino
            ri.RecordListino.Codice = rec.RecordListino.Codice;
            // listino alternativo
            ri.RecordGruppoContabile.Codice = rec.RecordGruppoContabile.Codice;
            // riferimento ad articolo
            ri.RecordArticolo2.Codice = rec.RecordArticolo2.Codice;
            // um articolo
            ri.RecordArticolo2.RecordUM.Codice = rec.RecordArticolo2.RecordUM.Codice;
            // um
            ri.RecordUM.Codice = rec.RecordUM.Codice;
            // codice magazzino
            ri.RecordMagazzino1.Codice = rec.RecordMagazzino1.Codice;
            // codice iva 
            ri.RecordAnagrafico.RecordIVA.Codice = rec.RecordAnagrafico.RecordIVA.Codice;
            ri.RecordAnagrafico.RecordIVA.Aliquota = rec.RecordAnagrafico.RecordIVA.Aliquota;
            // quantita doc 
            ri.QtaOrdinata = rec.QtaOrdinata;
            // quantita richiesta in ordine di acquisto
            ri.QtaOrdinataMagaz = rec.QtaOrdinataMagaz;
            // nelle righe non usiamo un coefficiente di conversione esplicito
            double CoeffUMDoc = (rec.QtaOrdinataMagaz / rec.QtaOrdinata);

            // OrdineMinimo
            if (rec.RecordArticolo2.OrdineMinimo > 0 && rec.QtaOrdinataMagaz < rec.RecordArticolo2.OrdineMinimo)
            {
                // aggiorno la quantita
                rec.QtaOrdinataMagaz = rec.RecordArticolo2.OrdineMinimo;
                // quindi aggiorno quella del documento in base al coefficiente precedente
                rec.QtaOrdinata = (rec.QtaOrdinataMagaz / CoeffUMDoc);
            }
            // LottoRiordino
            if (rec.RecordArticolo2.LottoRiordino > 0 && rec.QtaOrdinataMagaz != rec.RecordArticolo2.LottoRiordino)
            {
                if (rec.QtaOrdinataMagaz < rec.RecordArticolo2.LottoRiordino)
                {
                    // quindi aggiorno la quantita con il lotto riordino
                    rec.QtaOrdinataMagaz = rec.RecordArticolo2.LottoRiordino;
                }
                else
                {
                    // faccio una divisione se possibile
                    double resto = (rec.QtaOrdinataMagaz % rec.RecordArticolo2.LottoRiordino);
                    double divisione = (rec.QtaOrdinataMagaz / rec.RecordArticolo2.LottoRiordino);
                    if (resto > 0)
                    {
                        rec.QtaOrdinataMagaz = rec.RecordArticolo2.LottoRiordino * Math.Ceiling(divisione);
                    }
                    else
                    {
                        rec.QtaOrdinataMagaz = rec.RecordArticolo2.LottoRiordino * divisione;
                    }
                }
                // quindi aggiorno quella del documento in base al coefficiente precedente
                rec.QtaOrdinata = (rec.QtaOrdinataMagaz / CoeffUMDoc);
            }
            // imposta iva riga
            ri.Imposta = rec.Imposta;
            // imponibile importi riga
            ri.Imponibile = rec.Imponibile;
            // riferimento anno numero riga doc fabbisogno
            if (rec.Livello == 0)
            {
                ri.RigaOrdiniCli.Anno = rec.RecordDocumentoRigaOrdineFabb.Anno;
                ri.RigaOrdiniCli.Numero = rec.RecordDocumentoRigaOrdineFabb.Numero;
                ri.RigaOrdiniCli.Riga = rec.RecordDocumentoRigaOrdineFabb.Riga;
            }
            else
            {
                // se non sono nei primi documenti allora non hanno senso le righe MRP
                ri.RigaOrdiniCli.Anno = 0;
                ri.RigaOrdiniCli.Numero = 0;
                ri.RigaOrdiniCli.Riga = 0;
            }
            // tipo di sconto dal fabbisogno
            ri.TipoSconto = rec.TipoSconto;
            // sconto riga unico dal fabbisogno
            ri.ScontoRiga = rec.ScontoRiga;
            // prezzo di riga
            ri.PrezzoLordoMagaz = rec.PrezzoLordoMagaz;
            // Net prices are set equal to the gross prices, so the proposal's discount fields are
            // copied but not applied here.
            ri.PrezzoNettoMagaz = ri.PrezzoLordoMagaz;
            ri.PrezzoLordo = rec.PrezzoLordo;
            ri.PrezzoNetto = rec.PrezzoLordo;
            // date di consegna
            ri.DataConsConf = rec.DataConsegna;
            ri.DataConsRich = rec.DataConsegna;
            // quantita ordinate
            ri.QtaOrdinata = rec.QtaOrdinata;
            ri.QtaOrdinataMagaz = rec.QtaOrdinataMagaz;
            // um diversa di magazzino
            if (ri.RecordUM.Codice != ri.RecordArticolo2.RecordUM.Codice)
            {
                // The conversion record is shared with the proposal, not copied.
                ri.RecordConversioneUM = rec.RecordConversioneUM;
                ri.RecordConversioneUM.Coeff = rec.RecordConversioneUM.Coeff;
            }
            // Commento 1
            ri.RecordCommento.Commento1 = rec.RecordCommento.Commento1;
            // Commento 2
            ri.RecordCommento.Commento2 = rec.RecordCommento.Commento2;
            ri.RecordCommento.Anno = ri.Anno;
            ri.RecordCommento.Numero = ri.Numero;
            ri.RecordCommento.Riga = ri.Riga;
            // riferimenti scambio MRP
            ri.MRPanno = rec.RecordDocumentoRigaOrdineFabb.Anno;
            ri.MRPnumero = rec.RecordDocumentoRigaOrdineFabb.Numero;
            ri.MRPriga = rec.RecordDocumentoRigaOrdineFabb.Riga;
            ri.MRPlivello = rec.Livello;
            ri.MRPtipo = rec.TipoRigaOrdineFabbisogno;
            // codice commessa
            ri.RecordCommessa.Codice = rec.RecordCommessa.Codice;
            ri.CicloCommessa.RecordCommessa.Codice = ri.RecordCommessa.Codice;
            return ri;
        }
    }
}
