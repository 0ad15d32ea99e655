/*
 * Loads one quotation record from a database row, can reload or save its material and
 * machining-cycle costs through the table classes, and exports the whole quotation to an indented
 * XML file with a .p22 extension. The DataRow constructor fills the fields that WriteXmlBralarex
 * later reads, so an export reflects whatever was loaded or set beforehand. Reload and every
 * database-backed section of the export need DatabaseBralarex. When DatabaseBralarex is null, the
 * export still writes the header, the costs, the coefficients and the surcharges, skips materials
 * and dimensional features, and marks processes as NONE. The signature block in the export comes
 * either from the Firma string or from the environment table, depending on whether Firma is blank.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

using ValtaVio.Funzioni;


namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Descrizione di riepilogo per P22_Preventivo.
    /// </summary>
    public class P22_Preventivo : RecordRigaPrevCli
    {
        #region Membri

        /// <summary>
        /// Price-list record created in the parameterless constructor. WriteXmlBralarex reads this
        /// field directly for the LISTCOST element, so it must not be null when exporting.
        /// </summary>
        private P22_Listino listino = null;
        /// <summary>
        /// Bill-of-materials holder created in the parameterless constructor. The DataRow
        /// constructor fills its weights, area, own area and volume when those columns are not
        /// null.
        /// </summary>
        private P22_Distinta unCodiceInDistinta = null;
        /// <summary>
        /// The four output totals start at 0 and keep that value when the matching OUTPUT column of
        /// the row is DBNull.
        /// </summary>
        private double dOutput1 = 0;
        private double dOutput2 = 0;
        private double dOutput3 = 0;
        private double dOutput4 = 0;
        /// <summary>
        /// The four difficulty coefficients start at 1, not 0, and keep 1 when the matching
        /// COEFFDIFF column is DBNull. The export writes them as they are under TROUBLE.
        /// </summary>
        private double dcoeffDifficolta1 = 1;
        private double dcoeffDifficolta2 = 1;
        private double dcoeffDifficolta3 = 1;
        private double dcoeffDifficolta4 = 1;
        /// <summary>
        /// ERP code. It starts empty and is also the key for the dimensional-feature lookup at the
        /// end of WriteXmlBralarex.
        /// </summary>
        private String sCodiceERP = "";
        #endregion

        #region Proprietà
        /// <summary>
        /// Propiretà Codice ERP
        /// </summary>
        public string CodiceERP
        {
            // Returns the stored code unchanged. The getter does not trim it and does not replace
            // a blank value.
            get { return sCodiceERP; }
            set
            {
                // An empty string is stored as a single space, so after a set the getter never
                // returns "". Only the setter applies this rule. The DataRow constructor writes
                // the field directly, so a row can still leave the code empty.
                if (value.Length == 0)
                    value = " ";

                sCodiceERP = value;
            }
        }

        /// <summary>
        /// Plain access to the bill-of-materials holder. Replacing it with null makes the DataRow
        /// constructor's weight and area assignments fail if they run afterwards.
        /// </summary>
        public P22_Distinta UnCodiceInDistinta
        {
            get { return unCodiceInDistinta; }
            set { unCodiceInDistinta = value; }
        }

        /// <summary>
        /// Plain access to the price list. Setting null here makes the LISTCOST section of the
        /// export throw, because the export reads listino.Codice without a check.
        /// </summary>
        public P22_Listino Listino
        {
            get { return listino; }
            set { listino = value; }
        }

        /// <summary>
        /// Output1 to Output4 are plain stored values. This class only fills them from the row.
        /// Reload sums the per-cycle outputs into locals and does not write them back here.
        /// </summary>
        public double Output1
        {
            get { return dOutput1; }
            set { dOutput1 = value; }
        }
        public double Output2
        {
            get { return dOutput2; }
            set { dOutput2 = value; }
        }
        public double Output3
        {
            get { return dOutput3; }
            set { dOutput3 = value; }
        }
        public double Output4
        {
            get { return dOutput4; }
            set { dOutput4 = value; }
        }

        /// <summary>
        /// CoeffDifficolta1 to CoeffDifficolta4 hold the values loaded from COEFFDIFF1 to
        /// COEFFDIFF4, or the default 1 when those are null.
        /// </summary>
        public double CoeffDifficolta1
        {
            get { return dcoeffDifficolta1; }
            set { dcoeffDifficolta1 = value; }
        }
        public double CoeffDifficolta2
        {
            get { return dcoeffDifficolta2; }
            set { dcoeffDifficolta2 = value; }
        }
        public double CoeffDifficolta3
        {
            get { return dcoeffDifficolta3; }
            set { dcoeffDifficolta3 = value; }
        }
        public double CoeffDifficolta4
        {
            get { return dcoeffDifficolta4; }
            set { dcoeffDifficolta4 = value; }
        }

        #endregion

        #region Metodi

        /// <summary>
        /// Costruttore
        /// </summary>
        public P22_Preventivo() : base()
        {
            // Both helper objects are created before any row is read, because the DataRow
            // constructor, which chains here through this(), assigns straight into their members.
            this.Listino = new P22_Listino();
            this.UnCodiceInDistinta = new P22_Distinta();
        }
        /// <summary>
        /// Costruttore: inizializza variabili d'istanza a partire da DataRow della collezione
        /// </summary>
        /// <param name="riga">DataRow</param>
        public P22_Preventivo(DataRow riga) : this()
        {
            // Every record built from a row gets Segno 1, whatever the row holds.
            this.Segno = 1;

            this.Numero = Convert.ToInt32(riga["IDPREVENTIVO"]);
            // ToString on a DBNull column yields an empty string, so a null CODICE or DESCRIZIONE
            // becomes "" here instead of throwing.
            this.RecordArticolo2.Codice = riga["CODICE"].ToString();
            this.RecordArticolo2.Descrizione = riga["DESCRIZIONE"].ToString().Trim();
            // Only trailing blanks are removed from the note, so leading indentation is kept and
            // reaches the Note element of the export.
            this.Note = riga["NOTEPREVENTIVO"].ToString().TrimEnd();

            // Descriptions longer than 40 characters are split. For example, a trimmed
            // 55-character description keeps its first 40 characters in Descrizione and moves the
            // remaining 15 into Descrizione2. At 40 characters or fewer, Descrizione2 keeps
            // whatever value it already had.
            if (this.RecordArticolo2.Descrizione.Length > 40)
            {
                string V_devo = this.RecordArticolo2.Descrizione;

                this.RecordArticolo2.Descrizione = V_devo.Substring(0, 40);
                // The second argument is the remaining length, so Descrizione2 gets everything
                // from index 40 to the end with no upper limit.
                this.RecordArticolo2.Descrizione2 = V_devo.Substring(40, V_devo.Length - 40);
            }

            // The trimmed ERP code is assigned to the field, not through the CodiceERP setter. A
            // column holding only spaces therefore leaves the code as "" rather than " ", and that
            // empty string is then used as the feature lookup key during export.
            if (!(riga["ERPCODE"] == DBNull.Value))
            {
                sCodiceERP = riga["ERPCODE"].ToString().Trim();
            }

            this.Contatore = Convert.ToInt32(riga["CONTA"]);
            // The creation date is kept as an integer exactly as the column supplies it. No date
            // conversion happens here.
            this.DataCreazione = Convert.ToInt32(riga["DATACREAZIONE"]);
            this.QtaOrdinata = Convert.ToDouble(riga["QTALOTTO"]);

            // These are the four base cost components. The export writes them under COSTS as
            // Materials, Machines, Operators and External, and the last three decide whether the
            // PROCESSES section is read from the database.
            this.CostoMatPreventivo = Convert.ToDouble(riga["COSTOMATERIALE"]);
            this.CostoTempiCDLPreventivo = Convert.ToDouble(riga["COSTOCDL"]);
            this.CostoOperatoriPreventivo = Convert.ToDouble(riga["COSTOOPERATORI"]);
            this.CostoLavEsternePreventivo = Convert.ToDouble(riga["COSTOESTERNO"]);

            // The surcharge for each of the four cost components, written under SURCHARGE with the
            // same four attribute names as COSTS.
            this.RicaricaCostoMatPreventivo = Convert.ToDouble(riga["RIC_COSTOMATERIALE"]);
            this.RicaricaCostoTempiCDLPreventivo = Convert.ToDouble(riga["RIC_COSTOCDL"]);
            this.RicaricaCostoOperatoriPreventivo = Convert.ToDouble(riga["RIC_COSTOOPERATORI"]);
            this.RicaricaCostoLavEsternePreventivo = Convert.ToDouble(riga["RIC_COSTOESTERNO"]);

            // Three further surcharges, exported as Surcharge1 to Surcharge3.
            this.Ricarica1 = Convert.ToDouble(riga["RIC_1"]);
            this.Ricarica2 = Convert.ToDouble(riga["RIC_2"]);
            this.Ricarica3 = Convert.ToDouble(riga["RIC_3"]);

            // Each output column is optional. A DBNull leaves the field at its initial 0.
            if (!(riga["OUTPUT1"] == DBNull.Value))
            {
                this.Output1 = Convert.ToDouble(riga["OUTPUT1"]);
            }
            if (!(riga["OUTPUT2"] == DBNull.Value))
            {
                this.Output2 = Convert.ToDouble(riga["OUTPUT2"]);
            }
            if (!(riga["OUTPUT3"] == DBNull.Value))
            {
                this.Output3 = Convert.ToDouble(riga["OUTPUT3"]);
            }
            if (!(riga["OUTPUT4"] == DBNull.Value))
            {
                this.Output4 = Convert.ToDouble(riga["OUTPUT4"]);
            }
            // The price-list id is required. The price-list description is copied only when
            // present, otherwise it keeps the value P22_Listino gives it.
            this.Listino.Codice = Convert.ToInt32(riga["IDLISTINOP22"]);
            if (!(riga["DESCRLISTINO"] == DBNull.Value))
            {
                this.Listino.Descrizione = Convert.ToString(riga["DESCRLISTINO"]);
            }
            // The row's unit cost is stored as the consolidated cost (CostoConsuntivo), not as one
            // of the quotation cost fields.
            this.CostoConsuntivo = Convert.ToDouble(riga["COSTOUNITARIO"]);

            // The anagraphic record is identified by two integers, a pre-code and a code, both
            // required.
            this.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICEANAGR"]);
            this.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICEANAGR"]);

            // Weights, area, own area and volume are optional and land in the UnCodiceInDistinta
            // holder rather than on this record.
            if (!(riga["PESOLORDO"] == DBNull.Value))
                this.UnCodiceInDistinta.PesoLordo = Convert.ToDouble(riga["PESOLORDO"]);

            if (!(riga["PESONETTO"] == DBNull.Value))
                this.UnCodiceInDistinta.PesoNetto = Convert.ToDouble(riga["PESONETTO"]);

            if (!(riga["AREA"] == DBNull.Value))
                this.UnCodiceInDistinta.Area = Convert.ToDouble(riga["AREA"]);

            if (!(riga["MIAAREA"] == DBNull.Value))
                this.UnCodiceInDistinta.AreaMia = Convert.ToDouble(riga["MIAAREA"]);

            if (!(riga["VOLUME"] == DBNull.Value))
                this.UnCodiceInDistinta.Volume = Convert.ToDouble(riga["VOLUME"]);

            // A null coefficient leaves the default 1 in place, so a row without difficulty data
            // exports Coeff1 to Coeff4 as 1.
            if (!(riga["COEFFDIFF1"] == DBNull.Value))
                this.CoeffDifficolta1 = Convert.ToDouble(riga["COEFFDIFF1"]);

            if (!(riga["COEFFDIFF2"] == DBNull.Value))
                this.CoeffDifficolta2 = Convert.ToDouble(riga["COEFFDIFF2"]);

            if (!(riga["COEFFDIFF3"] == DBNull.Value))
                this.CoeffDifficolta3 = Convert.ToDouble(riga["COEFFDIFF3"]);

            if (!(riga["COEFFDIFF4"] == DBNull.Value))
                this.CoeffDifficolta4 = Convert.ToDouble(riga["COEFFDIFF4"]);

            // Firma stays at the base-class value when the column is null. A non-blank Firma later
            // switches the export's signature source from the environment table to this string.
            if (!(riga["FIRMA"] == DBNull.Value))
                this.Firma = Convert.ToString(riga["FIRMA"]);

            // The import date is also integer-coded and optional.
            if (!(riga["DATAIMPORT"] == DBNull.Value))
                this.DataImport = Convert.ToInt32(riga["DATAIMPORT"]);

        }
        /// <summary>
        /// This overload always reloads cycle and material, saving them when salva is true, and
        /// returns false in read-only mode.
        /// </summary>
        public Boolean Reload(Boolean salva)
        {
            // The testata flag is passed as true as well, so this overload always requests all
            // three parts.
            return this.Reload(true, true, true, salva);
        }
        /// <summary>
        /// Materials are processed first, then cycles. With salva true, each part is written
        /// through TabellaP22Preventivi and the call returns the result of UpdateCostoUnitario.
        /// That final update runs after both part updates, so anything they stored is already in
        /// place when it runs. With salva false, the collections are only loaded and walked, and
        /// the method returns false.
        /// </summary>
        public Boolean Reload(Boolean ciclo, Boolean materiale, Boolean testata, Boolean salva)
        {
            // Local accumulators for the read-only cycle walk. They start at 0 on every call, so
            // nothing carries over between reloads.
            double totCiclo = 0;
            double totInv = 0;
            double V_OutPut1 = 0;
            double V_OutPut2 = 0;
            double V_OutPut3 = 0;
            double V_OutPut4 = 0;

            // A single table object serves both save branches and the final unit-cost update, so
            // it is created before either part is handled.
            TabellaP22Preventivi tb2 = new TabellaP22Preventivi(this.DatabaseBralarex);
            if (materiale)
            {
                // CreaCollezione(this) fills the bill-of-materials collection for this quotation.
                // It needs DatabaseBralarex to be set.
                ValtaVio.Tabelle.TabellaP22Distinta tabD = new TabellaP22Distinta(this.DatabaseBralarex);
                tabD.CreaCollezione(this);

                // Without salva, the material collection is only built and counted. With salva,
                // UpdateMaterialePreventivo receives this record and the freshly loaded
                // collection.
                if (!salva)
                {
                    if (tabD.Count > 0)
                    {
                    }

                }
                else
                    tb2.UpdateMaterialePreventivo(this, tabD);

                // Dropping the reference lets the collection be collected before the cycle part
                // loads its own data.
                tabD = null;
            }

            if (ciclo)
            {
                // Cycles are loaded for this quotation in the same way as materials, through a
                // dedicated table class constructed on the same database.
                ValtaVio.Tabelle.TabellaP22Cicli tCicli = new TabellaP22Cicli(this.DatabaseBralarex);
                tCicli.CreaCollezione(this);

                // Only the read-only path walks the cycles itself. With salva, the loaded
                // collection goes straight to UpdateCostiCicloPreventivo.
                if (!salva)
                {

                    if (tCicli.Count > 0)
                    {
                        // Each cycle may carry a parametric processing (Value) and a morphological
                        // one (Morfo). The code above zero selects which kind is present.
                        foreach (P22_Ciclo V_Ciclo in tCicli)
                        {
                            /*Valorizzazione*/
                            if (V_Ciclo.RecordP22_Lavorazione_Value.Codice > 0)
                            {
                                // Outputs are summed only over cycles with a parametric
                                // processing. For example, two such cycles with Output1 values of
                                // 2.5 and 1.5 give V_OutPut1 = 4, and a purely morphological cycle
                                // adds nothing.
                                V_OutPut1 = V_OutPut1 + V_Ciclo.Output1;
                                V_OutPut2 = V_OutPut2 + V_Ciclo.Output2;
                                V_OutPut3 = V_OutPut3 + V_Ciclo.Output3;
                                V_OutPut4 = V_OutPut4 + V_Ciclo.Output4;
                            }
                            /* Morfologico*/
                            if (V_Ciclo.RecordP22_Lavorazione_Morfo.Codice > 0)
                            {

                                /* Non c'è il costo */
                            }
                            // The proportional cost and the proportional investment cost are
                            // summed over every cycle, whatever its processing type.
                            totCiclo = totCiclo + V_Ciclo.CostoProporzionale;
                            totInv = totInv + V_Ciclo.CostoInvProporzionale;

                        }
                    }
                    else
                    {
                    }
                }
                else
                    tb2.UpdateCostiCicloPreventivo((P22_Preventivo)this, tCicli);

                // Releases the cycle collection before the final step.
                tCicli = null;
            }
            // Only the saving path reports a real result. The read-only path always returns false,
            // whatever was loaded.
            if (salva)
                return tb2.UpdateCostoUnitario(this);
            else
                return false;

        }
        /// <summary>
        /// Splits the signature on underscores. For example, "a_b_c_d" gives four parts, and a
        /// string with no underscore gives a one-element array. The export reads parts 2 and 3, so
        /// a signature used there needs at least four parts, otherwise the indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string[] DatiFirma(string firma)
        {
            string[] ret = firma.Split('_');

            return ret;

        }
        /// <summary>
        /// Creazione file XML indicando il nome del file.
        /// </summary>
        /// SE DOVETE AGGIUNGERE UNA PROPRIETA LO FATE QUI E NEI DUE RIFERIMENTI CORRETTIVI!!!!!!!!!!!!!!!!!

        public override void WriteXmlBralarex()
        {
            // The file goes under the user's Documents\Bralarex\Temp folder. The folder is not
            // created here, so it must already exist or XmlTextWriter throws.
            string pathFiles = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Bralarex\\Temp\\";

            // The file name joins the article code, the quotation number and DataOggi with
            // underscores. Slashes in the code are replaced because "/" would act as a directory
            // separator. For example, code "AB/12" with number 7 gives "AB_12_7_" followed by
            // DataOggi and ".p22".
            string sTmpFile = pathFiles + "\\" +
                this.RecordArticolo2.Codice.Replace("/", "_") + "_" +
                this.Numero.ToString() + "_" +
                this.DataOggi.ToString() + ".p22";

            // Delegates to the overload that takes a file name, so both entry points produce the
            // same content.
            this.WriteXmlBralarex(sTmpFile);
        }
        /// <summary>
        /// L'override è nel caso non ci sia il database per scrivere l'xml
        /// </summary>
        /// <param name="FileName"></param>
        public override void WriteXmlBralarex(string FileName)
        {
            // The signature strings start empty. On the Firma path, V_CodiceFiscale is never
            // assigned, so it stays "".
            string V_RagioneSociale = "";
            string V_VATN = "";
            string V_CodiceFiscale = "";

            // A blank Firma reads the company header from the environment table. Otherwise the
            // header is taken from the underscore-separated signature.
            if (this.Firma.Trim().Length == 0)
            {
                //Prendo l'intestazione da ambiente
                TabellaAmbiente tb = new TabellaAmbiente(this.DatabaseBralarex);

                // CreaCollezione fills MyLista, and the header is then read by the keys
                // RAGSOCIALE, PIVA and CFIS. Convert.ToString turns a missing value into "" rather
                // than null.
                tb.CreaCollezione();
                V_RagioneSociale = Convert.ToString(tb.MyLista["RAGSOCIALE"]);
                V_VATN = Convert.ToString(tb.MyLista["PIVA"]);
                // The stored VAT value may carry its label text. For example, "PIVA 123" becomes "
                // 123" after the replace and "123" after the trim.
                V_VATN = V_VATN.Replace("PIVA", "");

                V_VATN = V_VATN.Trim();

                // The tax code is cleaned the same way. Its "CFIS" label is removed and the rest
                // is trimmed.
                V_CodiceFiscale = Convert.ToString(tb.MyLista["CFIS"]);
                V_CodiceFiscale = V_CodiceFiscale.Replace("CFIS", "");

                V_CodiceFiscale = V_CodiceFiscale.Trim();

                tb = null;
            }
            else
            {
                //Prendo l'intestazione dalla firma
                string[] datiFirma = DatiFirma(this.Firma);
                // Parts 2 and 3 of the signature become the author name and the VAT number. Parts
                // 0 and 1 are not used by the export.
                V_RagioneSociale = datiFirma[2];
                V_VATN = datiFirma[3];
            }

            // A null encoding makes XmlTextWriter write UTF-8 without an encoding declaration. The
            // constructor creates or overwrites the file at FileName, and the directory must
            // already exist.
            XmlTextWriter textWriter = new XmlTextWriter(FileName, null);


            // opzioni di scrittura
            textWriter.Formatting = Formatting.Indented;

            //scrittura del prologo (note: non ci sono metodi specifici come WriteStartElement())
            textWriter.WriteStartDocument(false);

            // The comment holds the current date formatted by the current culture, so its text
            // differs between machines with different regional settings.
            textWriter.WriteComment(DateTime.Now.Date.ToString());



            // Root element. Every section below is nested inside it until the final
            // WriteEndElement.
            textWriter.WriteStartElement("QuotationP22"); // scrittura del tag <QuotationP22>

            // The attributes of the root must all be written here, before SIGNATURE opens. Once a
            // child element starts, the root's start tag is closed and no more attributes can be
            // added to it.
            textWriter.WriteStartAttribute("Item", null);//attributo "Item" di <QuotationP22>
            textWriter.WriteString(this.RecordArticolo2.Codice);
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Id", null);//attributo "Id" di <QuotationP22>
            textWriter.WriteString(this.Numero.ToString());
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Description", null);//attributo "Description" di <QuotationP22>
            textWriter.WriteString(this.RecordArticolo2.Descrizione);
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Description2", null);//attributo "Description2" di <QuotationP22>
            textWriter.WriteString(this.RecordArticolo2.Descrizione2);
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Counter", null);//attributo "Counter" di <QuotationP22>
            textWriter.WriteString(this.Contatore.ToString());
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Amount", null);//attributo "Amount" di <QuotationP22>
            textWriter.WriteString(this.QtaOrdinata.ToString());
            textWriter.WriteEndAttribute();

            // The first child of the root. Moving any root attribute below this line would make
            // the writer throw, because the root tag is already closed.
            textWriter.WriteStartElement("SIGNATURE");

            textWriter.WriteStartAttribute("Author", null);
            textWriter.WriteString(V_RagioneSociale);
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("VATN", null);
            // A non-blank VAT number wins. Otherwise the tax code is used, which on the Firma path
            // is always "", so an empty VAT in the signature gives an empty attribute.
            if (V_VATN.Trim().Length > 0)
                textWriter.WriteString(V_VATN);
            else
                textWriter.WriteString(V_CodiceFiscale);



            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("ExporterImporterVersion", null);// versione del prodotto che ha esportato il preventivo
            // A fixed format version is written, independent of the data.
            textWriter.WriteString("1");
            textWriter.WriteEndAttribute();
            textWriter.WriteEndElement();


            // The ERP element reads the field, not the property, so a code left empty by the
            // constructor is exported as an empty Item attribute.
            textWriter.WriteStartElement("ERP");
            textWriter.WriteStartAttribute("Item", null);//attributo "Codice E.R.P." di <codice
            textWriter.WriteString(this.sCodiceERP);
            textWriter.WriteEndAttribute();
            textWriter.WriteEndElement();

            // Price-list id and description are read straight from the listino field.
            textWriter.WriteStartElement("LISTCOST");
            textWriter.WriteStartAttribute("Id", null);
            textWriter.WriteString(listino.Codice.ToString());
            textWriter.WriteEndAttribute();
            textWriter.WriteStartAttribute("Description", null);
            textWriter.WriteString(listino.Descrizione);
            textWriter.WriteEndAttribute();
            textWriter.WriteEndElement();

            // A null or empty note still produces a Note element.
            textWriter.WriteElementString("Note", this.Note);

            //COSTI
            textWriter.WriteStartElement("COSTS");

            // COSTS carries the four base cost components in a fixed order. The attribute names
            // Materials, Machines, Operators and External are shared with the SURCHARGE element
            // further down.
            textWriter.WriteStartAttribute("Materials", null); //costo materiale
            // All numeric values go through SqlBralarex.DaPuntoAVirgolaCK, so the file uses that
            // helper's decimal-separator convention throughout. The reader must parse with the
            // same convention.
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CostoMatPreventivo));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Machines", null);//costo ciclo
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CostoTempiCDLPreventivo));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Operators", null);//costo operatori
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CostoOperatoriPreventivo));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("External", null);//costo esternalizzato
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CostoLavEsternePreventivo));
            textWriter.WriteEndAttribute();

            textWriter.WriteEndElement();

            //difficolta
            textWriter.WriteStartElement("TROUBLE");

            // TROUBLE holds the four difficulty coefficients. They are 1 when the row had no
            // coefficient data.
            textWriter.WriteStartAttribute("Coeff1", null);
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CoeffDifficolta1));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Coeff2", null);
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CoeffDifficolta2));

            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Coeff3", null);
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CoeffDifficolta3));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Coeff4", null);
            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.CoeffDifficolta4));
            textWriter.WriteEndAttribute();

            textWriter.WriteEndElement();


            //RICARICHE

            textWriter.WriteStartElement("SURCHARGE");

            // SURCHARGE repeats the four cost attribute names for the per-component surcharges and
            // then adds Surcharge1 to Surcharge3.
            textWriter.WriteStartAttribute("Materials", null); //costo materiale

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.RicaricaCostoMatPreventivo));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Machines", null);//costo ciclo

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.RicaricaCostoTempiCDLPreventivo));

            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Operators", null);//costo operatori

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.RicaricaCostoOperatoriPreventivo));

            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("External", null);//costo esternalizzato

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.RicaricaCostoLavEsternePreventivo));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Surcharge1", null);

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.Ricarica1));
            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Surcharge2", null);

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.Ricarica2));

            textWriter.WriteEndAttribute();

            textWriter.WriteStartAttribute("Surcharge3", null);

            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(this.Ricarica3));
            textWriter.WriteEndAttribute();

            textWriter.WriteEndElement();


            // Materials are exported only when a database is attached. Without one, this section
            // is left out entirely, with no placeholder, unlike PROCESSES.
            if (this.DatabaseBralarex != null)
            {
                TabellaP22Distinta tabD = new TabellaP22Distinta(this.DatabaseBralarex);
                tabD.AvviaDebug = true;
                // The bill of materials is reloaded from the database for this quotation, not
                // taken from UnCodiceInDistinta, so unsaved in-memory edits do not appear in the
                // file.
                tabD.CreaCollezione(this);

                // An empty bill of materials writes no MATERIALS element at all.
                if (tabD.Count > 0)
                {
                    textWriter.WriteStartElement("MATERIALS");

                    foreach (P22_Distinta Dista in tabD)
                    {
                        // Each MATERIAL holds, in order, the family, subfamily, geometry,
                        // dimensions, calculated values, personal values, note and time
                        // coefficient. Rows and CostKg are its own attributes.
                        textWriter.WriteStartElement("MATERIAL");

                        textWriter.WriteStartAttribute("Rows", null);
                        textWriter.WriteString(Dista.Riga.ToString());

                        textWriter.WriteEndAttribute();

                        // CostKg comes from the row's own material cost, not from the family or
                        // subfamily cost written below.
                        textWriter.WriteStartAttribute("CostKg", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.CostoMateriale));
                        textWriter.WriteEndAttribute();

                        // The family comes from the nested RecordMateriale of the material
                        // details. The subfamily below comes from the material details themselves,
                        // so both have Id, Description, Specific_Gravity and Cost attributes but
                        // different sources.
                        textWriter.WriteStartElement("MATERIAL_FAMILY");

                        textWriter.WriteStartAttribute("Id", null);
                        textWriter.WriteString(Dista.MaterialeDettagli.RecordMateriale.Codice.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Description", null);
                        textWriter.WriteString(Dista.MaterialeDettagli.RecordMateriale.Descrizione);
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Specific_Gravity", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.MaterialeDettagli.RecordMateriale.PesoSpecifico));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Cost", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.MaterialeDettagli.RecordMateriale.Costo));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteEndElement();

                        // The subfamily's values come from MaterialeDettagli, one level above the
                        // family record.
                        textWriter.WriteStartElement("MATERIAL_SUB_FAMILY");

                        textWriter.WriteStartAttribute("Id", null);
                        textWriter.WriteString(Dista.MaterialeDettagli.Codice.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Description", null);
                        textWriter.WriteString(Dista.MaterialeDettagli.Descrizione.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Specific_Gravity", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.MaterialeDettagli.PesoSpecifico));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Cost", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.MaterialeDettagli.Costo));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteEndElement();

                        // The geometry is written only by id and description.
                        textWriter.WriteStartElement("GEOMETRY");
                        textWriter.WriteStartAttribute("Id", null);
                        textWriter.WriteString(Dista.GeometriaMateriali.Codice.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Description", null);
                        textWriter.WriteString(Dista.GeometriaMateriali.Descrizione.ToString());

                        textWriter.WriteEndAttribute();
                        textWriter.WriteEndElement();

                        // Seven dimensions of the row go through the same decimal conversion:
                        // thickness, both diameters, X, Y, Z and Key.
                        textWriter.WriteStartElement("DIMENSIONS");

                        textWriter.WriteStartAttribute("thickness", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.Spessore));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("DiameterMax", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.DiametroMax));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("DiameterMin", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.DiametroMin));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("X", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.DimX));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Y", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.DimY));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Z", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.DimZ));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Key", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.Chiave));
                        textWriter.WriteEndAttribute();
                        textWriter.WriteEndElement();

                        // CALCULATE exports values stored on the bill-of-materials row. Nothing is
                        // computed during the export.
                        textWriter.WriteStartElement("CALCULATE");

                        textWriter.WriteStartAttribute("Volume", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.Volume));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Area", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.Area));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("GWeight", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.PesoLordo));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("NWeight", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.PesoNetto));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("LateralArea", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.AreaLaterale));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Section", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.Sezione));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("FlatArea", null);
                        // The upper area (AreaSupeiore) is exported under the name FlatArea.
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.AreaSupeiore));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteEndElement();


                        // PERSONAL carries the row's own cost and own area.
                        textWriter.WriteStartElement("PERSONAL");

                        textWriter.WriteStartAttribute("MyCost", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.CostoMio));
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("MyArea", null);
                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Dista.AreaMia));
                        // The MyArea attribute is still open here. XmlTextWriter closes it as part
                        // of ending the element, so the attribute is complete in the output.
                        textWriter.WriteEndElement();

                        textWriter.WriteElementString("Note", Dista.Note);
                        // The material's processing-time coefficient is a child element of
                        // MATERIAL, after the note, not an attribute.
                        textWriter.WriteElementString("Coefficient_processing_time_material", SqlBralarex.DaPuntoAVirgolaCK(Dista.MaterialeDettagli.CoefficienteDiAggiornamentoTempoLav));

                        // Closes MATERIAL. The enclosing MATERIALS element is closed after the
                        // loop.
                        textWriter.WriteEndElement();
                    }

                    textWriter.WriteEndElement();
                }
            }

            // Processes are read only with a database and at least one positive machine, operator
            // or external cost. For example, all three at 0 writes PROCESSES with the text NONE
            // even when a database is attached, and so does a missing database.
            if (this.DatabaseBralarex != null && (this.CostoTempiCDLPreventivo > 0 || this.CostoOperatoriPreventivo > 0 || this.CostoLavEsternePreventivo > 0))
            {
                TabellaP22Cicli tabCicli = new TabellaP22Cicli(this.DatabaseBralarex);
                // Cycles are reloaded from the database for this quotation, as in Reload.
                tabCicli.CreaCollezione(this);

                // If the cost test passes but no cycles are found, no PROCESSES element is written
                // at all, neither the list nor NONE.
                if (tabCicli.Count > 0)
                {
                    textWriter.WriteStartElement("PROCESSES");

                    foreach (P22_Ciclo Cicla in tabCicli)
                    {

                        // One PROCESS per cycle, keyed by its position. A cycle with neither a
                        // parametric code nor a morphological code above zero produces a PROCESS
                        // holding only Rows.
                        textWriter.WriteStartElement("PROCESS");

                        textWriter.WriteStartAttribute("Rows", null);
                        textWriter.WriteString(Cicla.Posizione.ToString());
                        textWriter.WriteEndAttribute();


                        // The parametric block is written when the Value processing code is above
                        // zero. The morphological check below is independent, so a cycle can emit
                        // both blocks.
                        if (Cicla.RecordP22_Lavorazione_Value.Codice > 0)
                        {

                            textWriter.WriteStartElement("PARAMETRIC");

                            textWriter.WriteStartAttribute("Code", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Codice.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("Description", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Descrizione.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("SubRow", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Riga.ToString());
                            textWriter.WriteEndAttribute();

                            /* Costo standard */
                            textWriter.WriteStartAttribute("StandardCost", null);
                            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Cicla.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard));
                            textWriter.WriteEndAttribute();

                            /*1) Valorizzazione 2) Calcolo basi su analisi dati */
                            textWriter.WriteStartAttribute("TypeDataInput", null);
                            // The input type is written as its numeric or string form via
                            // ToString.
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Lavorazione.TipoDatiInput.ToString());
                            textWriter.WriteEndAttribute();

                            // LABELS holds five fixed pairs. Each label name comes from the
                            // processing definition and each value comes from the cycle's matching
                            // input string.
                            textWriter.WriteStartElement("LABELS");

                            textWriter.WriteStartElement("LABEL1");
                            textWriter.WriteStartAttribute("Name", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Lavorazione.Labelinput1.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteStartAttribute("Value", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.InputStringa1.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteEndElement();

                            textWriter.WriteStartElement("LABEL2");
                            textWriter.WriteStartAttribute("Name", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Lavorazione.Labelinput2.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteStartAttribute("Value", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.InputStringa2.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteEndElement();

                            textWriter.WriteStartElement("LABEL3");
                            textWriter.WriteStartAttribute("Name", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Lavorazione.Labelinput3.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteStartAttribute("Value", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.InputStringa3.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteEndElement();

                            textWriter.WriteStartElement("LABEL4");
                            textWriter.WriteStartAttribute("Name", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Lavorazione.Labelinput4.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteStartAttribute("Value", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.InputStringa4.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteEndElement();

                            textWriter.WriteStartElement("LABEL5");
                            textWriter.WriteStartAttribute("Name", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.Lavorazione.Labelinput5.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteStartAttribute("Value", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Value.InputStringa5.ToString());
                            textWriter.WriteEndAttribute();
                            textWriter.WriteEndElement();

                            textWriter.WriteEndElement();
                            //formule
                            textWriter.WriteStartElement("FORMULAS");
                            //f1
                            if (Cicla.NFormulaInUso1 > 0)
                            {
                                Cicla.ValoriFormula1 = new TabellaP22FormuleMathValori(this.DatabaseBralarex);
                                // The loader receives the cycle, the slot number and the formula
                                // id, so the rows belong to this cycle and slot.
                                Cicla.ValoriFormula1.CreaCollezione(Cicla, 1, Cicla.NFormulaInUso1);

                                if (Cicla.ValoriFormula1.Count > 0)
                                {
                                    textWriter.WriteStartElement("FORMULA1");
                                    textWriter.WriteStartAttribute("Idf", null);
                                    textWriter.WriteString(Cicla.NFormulaInUso1.ToString());
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("name", null);
                                    // The formula name and text come from the first row. Every row
                                    // of the collection shares the same formula, and only the
                                    // variables differ.
                                    textWriter.WriteString(Cicla.ValoriFormula1.Item(0).NomeFormula);
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("calc", null);
                                    // The formula text is written through Cript3DES.EncryptData,
                                    // so the calc attribute holds the encrypted text, not the
                                    // readable expression.
                                    textWriter.WriteString(Cript3DES.EncryptData(Cicla.ValoriFormula1.Item(0).TestoFormula));
                                    textWriter.WriteEndAttribute();
                                    foreach (P22_Ciclo_FormulaMathDBVariabile recordFormule in Cicla.ValoriFormula1)
                                    {
                                        // Each variable becomes a child element named after the
                                        // variable itself, with its value and description as
                                        // attributes. The variable names must therefore be usable
                                        // as XML element names.
                                        textWriter.WriteStartElement(recordFormule.Variabile);
                                        textWriter.WriteStartAttribute("Value", null);
                                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(recordFormule.Valore));
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteStartAttribute("Description", null);
                                        textWriter.WriteString(recordFormule.Descrizione.ToString());
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteEndElement();
                                    }
                                    textWriter.WriteEndElement();
                                }

                            }
                            //f2
                            if (Cicla.NFormulaInUso2 > 0)
                            {
                                Cicla.ValoriFormula2 = new TabellaP22FormuleMathValori(this.DatabaseBralarex);
                                Cicla.ValoriFormula2.CreaCollezione(Cicla, 2, Cicla.NFormulaInUso2);

                                if (Cicla.ValoriFormula2.Count > 0)
                                {
                                    textWriter.WriteStartElement("FORMULA2");
                                    textWriter.WriteStartAttribute("Idf", null);
                                    textWriter.WriteString(Cicla.NFormulaInUso2.ToString());
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("name", null);
                                    textWriter.WriteString(Cicla.ValoriFormula2.Item(0).NomeFormula);
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("calc", null);
                                    textWriter.WriteString(Cript3DES.EncryptData(Cicla.ValoriFormula2.Item(0).TestoFormula));
                                    textWriter.WriteEndAttribute();
                                    foreach (P22_Ciclo_FormulaMathDBVariabile recordFormule in Cicla.ValoriFormula2)
                                    {
                                        textWriter.WriteStartElement(recordFormule.Variabile);
                                        textWriter.WriteStartAttribute("Value", null);
                                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(recordFormule.Valore));
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteStartAttribute("Description", null);
                                        textWriter.WriteString(recordFormule.Descrizione.ToString());
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteEndElement();
                                    }
                                    textWriter.WriteEndElement();
                                }
                            }
                            //f3
                            if (Cicla.NFormulaInUso3 > 0)
                            {
                                Cicla.ValoriFormula3 = new TabellaP22FormuleMathValori(this.DatabaseBralarex);
                                Cicla.ValoriFormula3.CreaCollezione(Cicla, 3, Cicla.NFormulaInUso3);

                                if (Cicla.ValoriFormula3.Count > 0)
                                {
                                    textWriter.WriteStartElement("FORMULA3");
                                    textWriter.WriteStartAttribute("Idf", null);
                                    textWriter.WriteString(Cicla.NFormulaInUso3.ToString());
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("name", null);
                                    textWriter.WriteString(Cicla.ValoriFormula3.Item(0).NomeFormula);
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("calc", null);
                                    textWriter.WriteString(Cript3DES.EncryptData(Cicla.ValoriFormula3.Item(0).TestoFormula));
                                    textWriter.WriteEndAttribute();
                                    foreach (P22_Ciclo_FormulaMathDBVariabile recordFormule in Cicla.ValoriFormula3)
                                    {
                                        textWriter.WriteStartElement(recordFormule.Variabile);
                                        textWriter.WriteStartAttribute("Value", null);
                                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(recordFormule.Valore));
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteStartAttribute("Description", null);
                                        textWriter.WriteString(recordFormule.Descrizione.ToString());
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteEndElement();
                                    }
                                    textWriter.WriteEndElement();
                                }

                            }
                            //f4
                            if (Cicla.NFormulaInUso4 > 0)
                            {
                                Cicla.ValoriFormula4 = new TabellaP22FormuleMathValori(this.DatabaseBralarex);
                                Cicla.ValoriFormula4.CreaCollezione(Cicla, 4, Cicla.NFormulaInUso4);

                                if (Cicla.ValoriFormula4.Count > 0)
                                {
                                    textWriter.WriteStartElement("FORMULA4");
                                    textWriter.WriteStartAttribute("Idf", null);
                                    textWriter.WriteString(Cicla.NFormulaInUso4.ToString());
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("name", null);
                                    textWriter.WriteString(Cicla.ValoriFormula4.Item(0).NomeFormula);
                                    textWriter.WriteEndAttribute();
                                    textWriter.WriteStartAttribute("calc", null);
                                    textWriter.WriteString(Cript3DES.EncryptData(Cicla.ValoriFormula4.Item(0).TestoFormula));
                                    textWriter.WriteEndAttribute();
                                    foreach (P22_Ciclo_FormulaMathDBVariabile recordFormule in Cicla.ValoriFormula4)
                                    {
                                        textWriter.WriteStartElement(recordFormule.Variabile);
                                        textWriter.WriteStartAttribute("Value", null);
                                        textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(recordFormule.Valore));
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteStartAttribute("Description", null);
                                        textWriter.WriteString(recordFormule.Descrizione.ToString());
                                        textWriter.WriteEndAttribute();
                                        textWriter.WriteEndElement();
                                    }
                                    textWriter.WriteEndElement();
                                }

                            }

                            // Closes FORMULAS. It is always written for a parametric cycle, even
                            // when no slot is in use, in which case it is empty.
                            textWriter.WriteEndElement();

                            //OUTPUT
                            textWriter.WriteStartElement("OUTPUTS");

                            // OUTPUTS exports the cycle's own four output values, not the
                            // record-level Output1 to Output4 fields.
                            textWriter.WriteStartAttribute("Output1", null); //output1 per la valorizzazione 
                            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Cicla.Output1));
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("Output2", null);//output2 per la valorizzazione

                            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Cicla.Output2));

                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("Output3", null);//output3 per la valorizzazione

                            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Cicla.Output3));
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("Output4", null);//output4 per la valorizzazione

                            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Cicla.Output4));
                            textWriter.WriteEndAttribute();

                            textWriter.WriteEndElement();

                            // Closes PARAMETRIC. The OUTPUTS element above is therefore nested
                            // inside it.
                            textWriter.WriteEndElement();

                        }


                        // The morphological block depends only on its own code, independently of
                        // the parametric block.
                        if (Cicla.RecordP22_Lavorazione_Morfo.Codice > 0)
                        {

                            textWriter.WriteStartElement("MORPHOLOGIC");

                            textWriter.WriteStartAttribute("Code", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Morfo.Codice.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("Description", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Morfo.Descrizione.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("Input", null);
                            // The Input attribute carries the first input label of the
                            // morphological processing, not an entered value.
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Morfo.Labelinput1.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("StandardCost", null);
                            textWriter.WriteString(SqlBralarex.DaPuntoAVirgolaCK(Cicla.RecordP22_Lavorazione_Morfo.CostoStandard));
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("UM", null);
                            // The unit of measure is exported by its code only.
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Morfo.UM.Codice.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("TypeCalcArea", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Morfo.TipoCalcoloArea.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteStartAttribute("TypeCalcWeight", null);
                            textWriter.WriteString(Cicla.RecordP22_Lavorazione_Morfo.TipoCalcoloPeso.ToString());
                            textWriter.WriteEndAttribute();

                            textWriter.WriteEndElement();
                        }

                        // Closes PROCESS for this cycle.
                        textWriter.WriteEndElement();
                    }
                    textWriter.WriteEndElement();
                }
            }
            else
            {
                // Written when there is no database or the three process-related costs are not
                // positive. Readers must handle PROCESSES as either a text value or a list of
                // PROCESS elements.
                textWriter.WriteElementString("PROCESSES", "NONE");
            }

            //caratteristiche dimensionali del codice ERP
            if (this.DatabaseBralarex != null)
            {
                // Dimensional features are looked up by the ERP code field. With no database this
                // section is skipped.
                ValtaVio.Tabelle.Pdm.TabellaDimensioniFeatures tabFeatures = new ValtaVio.Tabelle.Pdm.TabellaDimensioniFeatures(this.DatabaseBralarex);
                tabFeatures.AvviaDebug = true;
                // The key is sCodiceERP as loaded. An empty code is passed as "", not the space
                // the setter would store.
                tabFeatures.CreaCollezione(this.sCodiceERP);

                // With no features found, no P20 element is written.
                if (tabFeatures.Count > 0)
                {
                    textWriter.WriteStartElement("P20");

                    textWriter.WriteStartAttribute("Item", null);
                    textWriter.WriteString(this.sCodiceERP);
                    textWriter.WriteEndAttribute();

                    textWriter.WriteStartAttribute("Description", null);
                    // P20 reuses the article descriptions, including the split into Descrizione
                    // and Descrizione2 made by the constructor.
                    textWriter.WriteString(this.RecordArticolo2.Descrizione);
                    textWriter.WriteEndAttribute();

                    textWriter.WriteStartAttribute("Description2", null);
                    textWriter.WriteString(this.RecordArticolo2.Descrizione2);
                    textWriter.WriteEndAttribute();

                    foreach (ValtaVio.Tabelle.Pdm.RecordDimensioneFeature feature in tabFeatures)
                    {
                        textWriter.WriteStartElement("FEATURE");

                        textWriter.WriteStartAttribute("Id", null);
                        textWriter.WriteString(feature.RecordPosizioneFeature.RecordFeature.Codice.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Description", null);
                        textWriter.WriteString(feature.RecordPosizioneFeature.RecordFeature.Descrizione.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("Position", null);
                        // The placement of the feature is exported as Position.
                        textWriter.WriteString(feature.RecordPosizioneFeature.Piazzamento.ToString());
                        textWriter.WriteEndAttribute();

                        textWriter.WriteStartAttribute("OptionNumber", null);
                        // OptionNumber is written from NumeroOpzioni, separately from the OPTIONS
                        // list, which is driven by the length of VettoreOpzioni.
                        textWriter.WriteString(feature.NumeroOpzioni.ToString());
                        textWriter.WriteEndAttribute();

                        // A null or empty option array skips OPTIONS, so the FEATURE keeps only
                        // its four attributes.
                        if (feature.VettoreOpzioni != null && feature.VettoreOpzioni.Length != 0)
                        {
                            textWriter.WriteStartElement("OPTIONS");

                            // Each option exports its id, its interface type, the id and name of
                            // its source table, and both its numeric value and its table value as
                            // text.
                            for (int i = 0; i < feature.VettoreOpzioni.Length; i++)
                            {
                                textWriter.WriteStartElement("OPTION");

                                textWriter.WriteStartAttribute("IdOption", null);
                                textWriter.WriteString(feature.VettoreOpzioni[i].Codice.ToString());
                                textWriter.WriteEndAttribute();

                                textWriter.WriteStartAttribute("Type", null);
                                textWriter.WriteString(feature.VettoreOpzioni[i].RecordTipoOpzione.TipoInterfaccia.ToString());
                                textWriter.WriteEndAttribute();

                                textWriter.WriteStartAttribute("IdTable", null);
                                textWriter.WriteString(feature.VettoreOpzioni[i].RecordTipoOpzione.IdTabella.ToString());
                                textWriter.WriteEndAttribute();

                                textWriter.WriteStartAttribute("Value", null);
                                textWriter.WriteString(feature.VettoreOpzioni[i].Valore.ToString());
                                textWriter.WriteEndAttribute();

                                textWriter.WriteStartAttribute("TableName", null);
                                textWriter.WriteString(feature.VettoreOpzioni[i].RecordTipoOpzione.NomeTabella.ToString());
                                textWriter.WriteEndAttribute();

                                textWriter.WriteStartAttribute("TableValue", null);
                                textWriter.WriteString(feature.VettoreOpzioni[i].ValoreStringa.ToString());
                                textWriter.WriteEndAttribute();

                                textWriter.WriteEndElement();
                            }

                            textWriter.WriteEndElement();
                        }

                        // Closes FEATURE. P20 and then the root are closed after the loop.
                        textWriter.WriteEndElement();
                    }

                    textWriter.WriteEndElement();
                }
            }

            // Closes the root QuotationP22 element, the last open element at this point.
            textWriter.WriteEndElement();

            // Flush writes buffered output, and Close releases the file so it can be read or
            // overwritten by the next export.
            textWriter.Flush();
            textWriter.Close();
        }


        #endregion
    }
}
