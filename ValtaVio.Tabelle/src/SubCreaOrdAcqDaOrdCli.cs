using System;
using System.Data.Odbc;
// LIBRERIE CONNESSIONE AL DATABASE
using System.Data.OleDb;
using System.Data.SqlClient;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// a partire da una lista di righe ordine cliente
    /// si genera un ordine di acquisto in base al raggruppamento scelto
    /// </summary>
    public class SubCreaOrdAcqDaOrdCli
    {
        /// <summary>
        /// database
        /// </summary>
        private DatabaseBralarex DB = null;
        /// <summary>
        /// tabella testate ordini di acquisto
        /// </summary>
        private TabellaTestateOrdAcq TabTestateOrdAcq = null;
        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="db"></param>
        public SubCreaOrdAcqDaOrdCli(DatabaseBralarex db)
        {
            DB = db;
        }
        /// <summary>
        /// esegue prima una verifica
        /// e' necessario inserire un nuovo record in ordaca
        /// oppure dobbiamo aggiornare uno appena inserito
        /// serve per poter generare ordini fornitore in base ad un raggruppamento
        /// che creaimo nel programma
        /// </summary>
        /// <param name="codiceFornitore">codice fornitore</param>
        /// <param name="tab">righe ordine cliente</param>
        /// <param name="testataAcq">testata ordine di acquisto</param>
        public bool Esegui(Int32 codiceFornitore, TabellaRigheOrdCli tab, TestataOrdAcq testataAcq)
        {
            // With zero values, price, date and quantity all come from each customer line.
            return Esegui(codiceFornitore, tab, testataAcq, 0, 0, 0);
        }
        /// <summary>
        /// esegue prima una verifica
        /// e' necessario inserire un nuovo record in ordaca
        /// oppure dobbiamo aggiornare uno appena inserito
        /// serve per poter generare ordini fornitore in base ad un raggruppamento
        /// che creaimo nel programma
        /// </summary>
        /// <param name="codiceFornitore">codice fornitore</param>
        /// <param name="tab">righe ordine cliente</param>
        /// <param name="testataAcq">testata ordine di acquisto</param>
        public bool Esegui(Int32 codiceFornitore, TabellaRigheOrdCli tab, TestataOrdAcq testataAcq, double prezzoAcquisto, int dataConsegna, double qtaAcquisto)
        {
            if (tab.Count > 0)
            {
                if (testataAcq == null)
                {
                    RecordAnagrafico fornitore;
                    if (codiceFornitore > 0)
                    {
                        // Prefix 2 is used for the supplier; with code 0 the supplier record is
                        // left unloaded and its fields are copied as they stand.
                        fornitore = new RecordAnagrafico(2,codiceFornitore);
                        fornitore.DatabaseBralarex = DB;
                        fornitore.RecuperaDati();
                    }
                    else
                    {
                        fornitore = new RecordAnagrafico(2, 0);
                    }
                    // id riga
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
                    TabTestateOrdAcq = new TabellaTestateOrdAcq(DB);
                    // The table is created only when a new header is inserted. With a header
                    // passed in it stays null, and nothing below uses it.
                    testataAcq = (TestataOrdAcq)TabTestateOrdAcq.Insert(testataAcq);
                }
                // aggiorno solamente se ho avuto un record
                if (testataAcq != null)
                {
                    string[] ArrayStringhe;
                    int ContaStringhe = 0;
                    // Each customer line can add two commands: a line insert and a comment. Unused
                    // slots are filled with empty strings.
                    ArrayStringhe = new string[tab.Count * 2];
                    // request riga ordine di acquisto
                    TabellaRigheOrdAcq tabri = new TabellaRigheOrdAcq(DB);
                    int ultima = 0;
                    int cont = 0;
                    ultima = tabri.UltimoRecord(testataAcq);
                    cont = tabri.DatiTabella.UltimoContatore();
                    RigaOrdAcq ri;
                    TabellaCommentiOrdAcq tabCommenti = new TabellaCommentiOrdAcq(DB);
                    int ContCommenti = 0;
                    ContCommenti = tabCommenti.DatiTabella.UltimoContatore();
                    // scorro tutti i settaggi
                    foreach (RigaOrdiniCli2 rec in tab)
                    {
                        // Descriptive lines (type N) are skipped, so they take neither a line
                        // number nor a counter.
                        if (rec.TipoRiga != "N")
                        {
                            ultima = ultima + 10;
                            cont++;
                            // creo la riga
                            ri = CreaRigaAcqDaRigaOrdCli(rec, testataAcq, ultima, cont, prezzoAcquisto, dataConsegna, qtaAcquisto);
                            ArrayStringhe[ContaStringhe] = tabri.InsertStringaSolo(ri);
                            ContaStringhe++;
                            // inserisco la riga
                            if (ri.RecordCommento.Commento1.Trim().Length > 0 || ri.RecordCommento.Commento2.Trim().Length > 0)
                            {
                                ArrayStringhe[ContaStringhe] = tabCommenti.InsertStringa(ri.RecordCommento, ContCommenti);
                                ContCommenti++;
                                ContaStringhe++;
                            }
                            ri = null;
                        }
                    }
                    // lanciamo le query finali
                    while (ContaStringhe < ArrayStringhe.Length)
                    {
                        ArrayStringhe[ContaStringhe] = "";
                        ContaStringhe++;
                    }
                    tabri = null;
                    tabCommenti = null;
                    // lancio le query
                    tab.DatiTabella.DebugQuery(ArrayStringhe, "crea_ordacq_da_ordcli");
                    // The batch is executed through the customer-line table's data access object.
                    return tab.DatiTabella.EseguiComandi(ArrayStringhe);                    
                }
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
        private RigaOrdAcq CreaRigaAcqDaRigaOrdCli(RigaOrdiniCli2 rec, TestataOrdAcq testata, int Riga, int Contatore)
        {
            return CreaRigaAcqDaRigaOrdCli(rec, testata, Riga, Contatore, 0, 0, 0);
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
        private RigaOrdAcq CreaRigaAcqDaRigaOrdCli(RigaOrdiniCli2 rec, TestataOrdAcq testata, int Riga, int Contatore, double prezzoAcquisto, int dataConsegna, double qtaAcquisto)
        {
            RigaOrdAcq ri = new RigaOrdAcq();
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
            // imposta iva riga
            ri.Imposta = ri.Imposta;
            // imponibile importi riga
            ri.Imponibile = ri.Imponibile;
            // riferimento anno numero riga che abbiamo gia aggiornato correttamente
            ri.RigaOrdiniCli.Anno = rec.Anno;
            ri.RigaOrdiniCli.Numero = rec.Numero;
            ri.RigaOrdiniCli.Riga = rec.Riga;
            // tipo di sconto dall'ordine cliente
            ri.TipoSconto = rec.TipoSconto;
            // sconto riga unico dall'ordine cliente
            ri.ScontoRiga = rec.ScontoRiga;
            // Zero or negative overrides keep the customer line's value. For prices, though,
            // nothing is copied from the customer line, so the purchase prices stay at the line's
            // defaults.
            if (prezzoAcquisto > 0)
            {
                ri.PrezzoNetto = prezzoAcquisto;
                ri.PrezzoLordo = prezzoAcquisto;
                ri.PrezzoLordoMagaz = prezzoAcquisto;
                ri.PrezzoNettoMagaz = prezzoAcquisto;
            }
            if (dataConsegna > 0)
            {
                ri.DataConsConf = dataConsegna;
                ri.DataConsRich = dataConsegna;
            }else{
                ri.DataConsConf = rec.DataConsConf;
                ri.DataConsRich = rec.DataConsRich;
            }
            // The override quantity goes into both the document and warehouse quantities, with no
            // unit conversion.
            if (qtaAcquisto > 0)
            {
                ri.QtaOrdinata = qtaAcquisto;
                ri.QtaOrdinataMagaz = qtaAcquisto;
            }else{
                ri.QtaOrdinata = rec.QtaOrdinata;
                ri.QtaOrdinataMagaz = rec.QtaOrdinataMagaz;
            }
            // um diversa di magazzino
            if (ri.RecordUM.Codice != ri.RecordArticolo2.RecordUM.Codice)
            {
                // The conversion record is shared with the customer line, not copied.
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
            // codice commessa
            ri.RecordCommessa.Codice = rec.RecordCommessa.Codice;
            return ri;
        }
    }
}
