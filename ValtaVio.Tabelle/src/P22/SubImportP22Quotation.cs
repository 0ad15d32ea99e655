/*
 * Reads exported quotation XML files into an in-memory DataSet, then reconciles the imported
 * material families, subfamilies, processes and formula ids with database tables. Import rebuilds
 * the schema through CaricaTabelle. It then walks each file's root element and fills quotation,
 * material, process and formula value rows, but stores a quotation's children only while its
 * version and signature checks pass. ControlloDati must run afterwards. It resolves descriptions
 * through per-run cache tables, inserts missing families, subfamilies and morphologic processes,
 * remaps formula slots with ImpostaFormula, and finally flags unresolved cache entries and rejects
 * quotations. All state lives in the dst DataSet, which Dst exposes.
 */
using System;
using ValtaVio.Database;
using System.Data;
using ValtaVio.Validator;
using ValtaVio.Tabelle.Ambiente;

namespace ValtaVio.Tabelle.P22
{
    /// <summary>
    /// Turns exported quotation XML files into an in-memory DataSet, then matches materials,
    /// processes and formulas against the database. Call Import before ControlloDati, because
    /// Import builds the tables that ControlloDati reads and updates.
    /// </summary>
    public class SubImportP22Quotation
    {

        /// <summary>
        /// Holds the tables built by the last Import call. It is null until Import has run. Each
        /// Import call replaces it with a new DataSet.
        /// </summary>
        public System.Data.DataSet Dst
        {
            // Returns the live DataSet, not a copy, so a caller holding it sees the flags that
            // ControlloDati changes later. A reference taken before a second Import keeps pointing
            // at the previous set, because CaricaTabelle assigns a new object instead of clearing
            // the old one.
            get { return dst; }
        }

        /// <summary>
        /// This connection is shared by every table object created in the constructor. The class
        /// never queries it directly, so every database read and insert in ControlloDati goes
        /// through those objects.
        /// </summary>
        private DatabaseBralarex db = null;

        //Dtatable
        private System.Data.DataSet dst = null;
        //Variabili
        private int VersioneProgrammaImport = 1;

        /// <summary>
        /// These table objects reuse the connection passed to the constructor. ControlloDati
        /// empties and refills them for each lookup.
        /// </summary>
        private TabellaP22Preventivi tabp22 = null;
        /// <summary>
        /// Used for family lookups by description, and for inserting families whose description has
        /// no match. Its Count after CreaCollezione decides which of the two happens for a material
        /// row.
        /// </summary>
        private TabellaMateriali tabmat = null;
        /// <summary>
        /// Subfamily table. It is searched by family code plus subfamily description, and it
        /// receives new subfamilies together with their geometry and time coefficient.
        /// </summary>
        private TabellaMaterialiDettagli tabmatd = null;
        private TabellaP22Distinta tabp22mat = null;
        /// <summary>
        /// Parametric process table. It is only searched by description, never written to by this
        /// class, so an unknown parametric process cannot be created here.
        /// </summary>
        private TabellaP22Lavorazioni tablavp = null;
        /// <summary>
        /// Morphologic process table. It is searched by description and, when nothing matches,
        /// receives a new record built from the MORPHOLOGIC element's attributes.
        /// </summary>
        private TabellaP22LavorazioniMorfo tablavm = null;
        private TabellaP22Cicli tabciclo = null;
        /// <summary>
        /// Loaded with the values of one parametric process code at a time, then asked through
        /// CercaValori for the subrow that matches a process row's five input labels.
        /// </summary>
        private TabellaP22LavorazioniValori tablavpv = null;
        private TabellaP22FormuleMathValori tabformu = null;
        private TabellaMKArticoli tabarticoli = null;
        private TabellaP22Articoli tabP22articoli = null;
        /// <summary>
        /// Maps a formula's name plus its decrypted calculation text to a database formula id.
        /// ControlloDati treats a result of 0 or less as no match.
        /// </summary>
        private TabellaFormuleMatematiche tabformulemat = null;


        /// <summary>
        /// Only stores the connection and creates the table objects. No data is read until Import
        /// is called.
        /// </summary>
        public SubImportP22Quotation(DatabaseBralarex d)
        {

            // The same connection object is handed to every table object below, so all lookups and
            // inserts performed later by ControlloDati run against this one database.
            db = d;

            //Tabelle p22
            tabp22 = new TabellaP22Preventivi(db);
            tabmat = new TabellaMateriali(db);
            tabmatd = new TabellaMaterialiDettagli(db);
            tabp22mat = new TabellaP22Distinta(db);
            tablavp = new TabellaP22Lavorazioni(db);
            tablavm = new TabellaP22LavorazioniMorfo(db);
            tabciclo = new TabellaP22Cicli(db);
            tablavpv = new TabellaP22LavorazioniValori(db);
            tabformu = new TabellaP22FormuleMathValori(db);
            //Tabelle automazione
            tabarticoli = new TabellaMKArticoli(db);
            tabP22articoli = new TabellaP22Articoli(db);
            tabformulemat = new TabellaFormuleMatematiche(db);
        }

        /// <summary>
        /// Rebuilds the whole schema on every call, so tables from a previous import never mix with
        /// the new one. Column defaults matter: numeric 0 means "not resolved yet", and the OK_
        /// flags start in the state the checks expect.
        /// </summary>
        private void CaricaTabelle()
        {
            // Assigning a fresh DataSet drops every table, row and relation from an earlier Import
            // at once. The cache tables used by ControlloDati are rebuilt empty as well, so
            // resolutions are never carried from one run to the next.
            dst = new System.Data.DataSet();

            // The variable t is reused for each table. Every block creates a new DataTable before
            // adding columns, so no column ends up in the wrong table.
            System.Data.DataTable t = new System.Data.DataTable();

            // One row per quotation file whose root Item is not empty. The row is added only after
            // all of the file's children have been read.
            t.TableName = "P22_PREVENTIVI";


            // Filled from the root's Id attribute. Together with ITEM it forms the key that
            // RELAZIONEPM and RELAZIONEPP use to reach materials and processes. The final checks
            // of ControlloDati also use it to find the quotation of a failing process.
            System.Data.DataColumn col = new DataColumn("ID", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Root Item attribute with trailing spaces removed. An empty value means the file
            // produces no quotation row at all.
            col = new DataColumn("ITEM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Item attribute of an ERP child element. It stays empty when that element or
            // attribute is missing.
            col = new DataColumn("ERPITEM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Filled from the root's Description attribute, while DESCRIPTION2 comes from
            // Description2. Both keep the empty default when the attribute is missing.
            col = new DataColumn("DESCRIPTION", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("DESCRIPTION2", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Inner text of a child element named exactly Note, with trailing whitespace removed.
            col = new DataColumn("NOTE", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("AMOUNT", typeof(System.Double));
            // The quantity defaults to 1, not 0, so a quotation without an Amount attribute still
            // has a usable quantity.
            col.DefaultValue = 1;
            t.Columns.Add(col);

            // The four VALUE_ columns come from the Materials, Machines, Operators and External
            // attributes of a COSTS element. A missing or non-numeric attribute leaves 0 in its
            // own column only.
            col = new DataColumn("VALUE_MATERIALS", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("VALUE_MACHINES", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("VALUE_OPERATORS", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("VALUE_EXTERNAL", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // The four TROUBLE columns come from the Coeff1 to Coeff4 attributes of a TROUBLE
            // element.
            col = new DataColumn("TROUBLE1", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("TROUBLE2", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("TROUBLE3", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("TROUBLE4", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // The SURC_ columns read the same four attribute names as COSTS, but from the
            // SURCHARGE element. SURCHARGE1 to SURCHARGE3 come from that element too.
            col = new DataColumn("SURC_MATERIALS", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SURC_MACHINES", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SURC_OPERATORS", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SURC_EXTERNAL", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SURCHARGE1", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SURCHARGE2", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SURCHARGE3", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Id and Description of a LISTCOST element. A non-integer Id keeps 0 but does not
            // prevent the description from being read.
            col = new DataColumn("LISTID", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("LISTDESC", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // A composite key built only when a SIGNATURE element has both Author and VATN. It is
            // compared, ignoring case, with the FIRMA column of database quotations that share
            // this ITEM.
            col = new DataColumn("SIGNATURE", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Stays 0 when the SIGNATURE element or its version attribute is missing. Because 0
            // never equals the expected version, such a file is always rejected.
            col = new DataColumn("PROGRAM_VERSION", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Set to true only by the presence of a P20 child element. Nothing in this class sets
            // it back to false.
            col = new DataColumn("P20", typeof(System.Boolean));
            col.DefaultValue = false;
            t.Columns.Add(col);



            //Chiavi di controllo
            col = new DataColumn("OK_RECORD", typeof(System.Boolean));
            // Starts true, and the version and signature checks can only turn it false.
            col.DefaultValue = true;
            t.Columns.Add(col);

            // The full path as passed to Import, so each quotation row can be traced back to the
            // file that produced it.
            col = new DataColumn("FILE", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Tabella materiali
            t = new System.Data.DataTable();

            // One row per MATERIAL element of a quotation whose OK_RECORD is still true when its
            // MATERIALS element is reached.
            t.TableName = "P22_MATERIALI";


            // ID and ITEM are copied from the parent quotation and form the link to
            // P22_PREVENTIVI.
            col = new DataColumn("ID", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("ITEM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // An ID of 0 means the family has not been resolved to a database code. ControlloDati
            // only works on rows where this is still 0.
            col = new DataColumn("ID_FAMILY", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Description attribute of MATERIAL_FAMILY. This exact string is both the cache key
            // and the search text for the family lookup in ControlloDati.
            col = new DataColumn("MATERIAL_FAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Specific gravity and cost of the family as exported. ControlloDati reads them only
            // when it inserts a new family.
            col = new DataColumn("PESO_SPECIF_FAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("COST_FAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Database subfamily code, which stays 0 until ControlloDati resolves or inserts it.
            // Only rows still at 0 enter the subfamily checks.
            col = new DataColumn("ID_SUBFAMILY", typeof(System.Int32));

            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("MATERIAL_SUBFAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("PESO_SPECIF_SUBFAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("COST_SUBFAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // CostKg attribute of the MATERIAL element itself, not of one of its children.
            col = new DataColumn("COSTKG", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Id attribute of the GEOMETRY child. It is copied into a newly inserted subfamily
            // along with COEFF.
            col = new DataColumn("GEOMETRY", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("GEOMETRY_DESC", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // VOLUME, AREA and the weight and area columns below are read from the CALCULATE
            // child, each from its own attribute.
            col = new DataColumn("VOLUME", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("AREA", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // THICKNESS, the two diameters and DIMX to DIMZ come from the DIMENSIONS child.
            // Attribute names there are mixed: thickness is lowercase, while DiameterMax,
            // DiameterMin, X, Y, Z and Key are not.
            col = new DataColumn("THICKNESS", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DIAMETERMAX", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DIAMETERMIN", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DIMX", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DIMY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DIMZ", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Filled from the Key attribute of DIMENSIONS.
            col = new DataColumn("CHIAVE", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("GWEIGHT", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("NWEIGHT", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("LATERALAREA", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("SECTION", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("FLATAREA", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // MYCOST and MYAREA come from the MyCost and MyArea attributes of a PERSONAL child.
            col = new DataColumn("MYCOST", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("MYAREA", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("NOTE", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("COEFF", typeof(System.Double));
            // The coefficient defaults to 1, so a missing value leaves times unchanged when it is
            // used as a multiplier.
            col.DefaultValue = 1;
            t.Columns.Add(col);

            //Chiavi di controllo
            col = new DataColumn("OK_FAMILY", typeof(System.Boolean));
            // Starts true and is set to false only when the file contains a MATERIAL_FAMILY
            // element. This way, materials without a family are not sent to the family lookup.
            col.DefaultValue = true;
            t.Columns.Add(col);

            // Follows the same pattern as OK_FAMILY. It is true unless a MATERIAL_SUB_FAMILY
            // element is present, so materials without a subfamily never reach the subfamily
            // lookup.
            col = new DataColumn("OK_SUBFAMILY", typeof(System.Boolean));
            col.DefaultValue = true;
            t.Columns.Add(col);

            col = new DataColumn("OK_RECORD", typeof(System.Boolean));
            // Starts false. ControlloDati sets it to true only after the family has been resolved
            // or inserted.
            col.DefaultValue = false;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Tabella materiali delle famglie
            t = new System.Data.DataTable();

            // Acts as a per-run cache of family descriptions already resolved, so each description
            // is looked up or inserted only once. It also records families whose ID_FAMILY stays
            // 0.
            t.TableName = "P22_MATERIALI_USATI";


            // Database family code for the cached description. ControlloDati flags the rows still
            // at 0 with NOT_IMPORT after all materials have been processed.
            col = new DataColumn("ID_FAMILY", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("MATERIAL_FAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Family description from the file, written by both the lookup branch and the insert
            // branch of ControlloDati.
            col = new DataColumn("NEW_MATERIAL_FAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Density and cost are stored only by the insert branch, taken from the material row.
            col = new DataColumn("PESO_SPECIF_FAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("COST_FAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            //Chiave di controllo
            col = new DataColumn("NOT_IMPORT", typeof(System.Boolean));
            // Turned to true at the end of ControlloDati for entries whose ID_FAMILY is still 0.
            // Nothing in this class turns it back to false.
            col.DefaultValue = false;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Tabella materiali dei sotfamiglie
            t = new System.Data.DataTable();

            // This is the same cache, keyed by family and subfamily description together, because
            // the same subfamily name can exist under different families.
            t.TableName = "P22_DETTAGLIO_MATERIALI_USATI";


            // Parent family code. On a database hit it comes from the found subfamily's material
            // record. On insert it is the material row's ID_FAMILY.
            col = new DataColumn("ID_FAMILY", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("MATERIAL_FAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("ID_SUBFAMILY", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // On a lookup hit, both this column and MATERIAL_FAMILY are set. Together they are the
            // key that the subfamily cache compares.
            col = new DataColumn("MATERIAL_SUBFAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("NEW_MATERIAL_SUBFAMILY", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Density, cost, geometry and coefficient below are copied only when a new subfamily
            // is inserted.
            col = new DataColumn("PESO_SPECIF_SUBFAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("COST_SUBFAMILY", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("GEOMETRY", typeof(System.Int32));

            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Defaults to 1, the same as COEFF in P22_MATERIALI, so an entry created without a
            // file value keeps a neutral multiplier.
            col = new DataColumn("COEFF", typeof(System.Double));
            col.DefaultValue = 1;
            t.Columns.Add(col);

            //Chiave di controllo
            col = new DataColumn("NOT_IMPORT", typeof(System.Boolean));
            // Turned to true at the end of ControlloDati when ID_SUBFAMILY is still 0.
            col.DefaultValue = false;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Relazioni
            System.Data.DataColumn[] parentColumns = { dst.Tables["P22_PREVENTIVI"].Columns["ID"],dst.Tables["P22_PREVENTIVI"].Columns["ITEM"]};
            // Must list its columns in the same order and with the same types as parentColumns,
            // Int32 then String, because a DataRelation pairs parent and child columns by
            // position.
            System.Data.DataColumn[] childColumns = { dst.Tables["P22_MATERIALI"].Columns["ID"], dst.Tables["P22_MATERIALI"].Columns["ITEM"] };

            // The last argument, false, means no constraints are created. This lets child rows be
            // added before their parent quotation row, which happens during Import, and lets
            // ID/ITEM pairs repeat.
            System.Data.DataRelation parentChildRelation = new System.Data.DataRelation("RELAZIONEPM", parentColumns, childColumns, false);
            // With this relation, GetChildRows on a quotation row returns the material rows whose
            // ID and ITEM equal its own.
            dst.Relations.Add(parentChildRelation);

            //Tabella Ciclo
            t = new System.Data.DataTable();

            // One row per PROCESS element of an accepted quotation. Its TYPE decides which branch
            // of ControlloDati handles it.
            t.TableName = "P22_CICLO";


            col = new DataColumn("ID", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("ITEM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Taken from the PROCESS element's Rows attribute. It stays 0 when that attribute is
            // missing or not an integer.
            col = new DataColumn("POSITION", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // P for parametric, M for morphologic, and empty when the PROCESS has neither child.
            col = new DataColumn("TYPE", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // This value is not present in the file. It starts at 0 and ControlloDati fills it
            // from the cache or the parametric process table. Formula value rows receive it only
            // after both the process and the slot have been resolved.
            col = new DataColumn("CODEPARAMETRIC", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Database code of a morphologic process. It stays 0 until the process is resolved or
            // inserted.
            col = new DataColumn("CODEMORPHOLOGIC", typeof(System.Int32));

            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DESCRIPTION", typeof(System.String));

            col.DefaultValue = "";
            t.Columns.Add(col);

            // Filled by ControlloDati from the value lookup for resolved parametric processes.
            // Otherwise it stays 0.
            col = new DataColumn("SUBROW", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // In a parametric process, INPUT1 to INPUT5 hold the Value attribute of LABEL1 to
            // LABEL5. A morphologic process writes only INPUT1, from its Input attribute.
            col = new DataColumn("INPUT1", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("INPUT2", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("INPUT3", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("INPUT4", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("INPUT5", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // OUTPUT1 to OUTPUT4 come from the Output1 to Output4 attributes of the OUTPUTS
            // element.
            col = new DataColumn("OUTPUT1", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("OUTPUT2", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("OUTPUT3", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("OUTPUT4", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Holds the exported Idf of formula slot 1 after Import, and the database id once
            // ImpostaFormula succeeds. A value of 0 means the slot is empty, and no formula check
            // applies to it. FORMULA2 to FORMULA4 follow the same rule.
            col = new DataColumn("FORMULA1", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("FORMULA2", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("FORMULA3", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("FORMULA4", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // The formula's name attribute. Together with CALCFORMULA1 it is what ControlloDati
            // sends to the formula id lookup, and both must be non-empty for that lookup to
            // happen.
            col = new DataColumn("NAMEFORMULA1", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("NAMEFORMULA2", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("NAMEFORMULA3", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("NAMEFORMULA4", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // The calc attribute, stored exactly as it appears in the file. It is decrypted only
            // at lookup time, so this column keeps the exported form.
            col = new DataColumn("CALCFORMULA1", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("CALCFORMULA2", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("CALCFORMULA3", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("CALCFORMULA4", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("TYPEDATAINPUT", typeof(System.String));
            // Defaults to "S" when the PARAMETRIC element has no TypeDataInput attribute. The
            // value is passed to CercaValori when SUBROW is resolved.
            col.DefaultValue = "S";
            t.Columns.Add(col);

            // STANDARDCOST, UM and the two TYPECALC columns are filled only by MORPHOLOGIC
            // elements. They are used when a missing morphologic process is inserted.
            col = new DataColumn("STANDARDCOST", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("UM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("TYPECALCAREA", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("TYPECALCWEIGHT", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            //Chiave di controllo
            col = new DataColumn("OK_FORMULA1", typeof(System.Boolean));
            // Each formula starts unresolved. It becomes true only when its exported id has been
            // mapped to a database formula id greater than 0.
            col.DefaultValue = false;
            t.Columns.Add(col);

            col = new DataColumn("OK_FORMULA2", typeof(System.Boolean));
            col.DefaultValue = false;
            t.Columns.Add(col);

            col = new DataColumn("OK_FORMULA3", typeof(System.Boolean));
            col.DefaultValue = false;
            t.Columns.Add(col);

            col = new DataColumn("OK_FORMULA4", typeof(System.Boolean));
            col.DefaultValue = false;
            t.Columns.Add(col);

            col = new DataColumn("OK_PROCESS", typeof(System.Boolean));
            // Starts true, so rows that are neither parametric nor morphologic never block their
            // quotation. Parsing a PARAMETRIC or MORPHOLOGIC element sets it to false until
            // ControlloDati resolves it.
            col.DefaultValue = true;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Relazioni
            System.Data.DataColumn[] parentColumns1 = { dst.Tables["P22_CICLO"].Columns["ID"],dst.Tables["P22_CICLO"].Columns["ITEM"]};

            // This reuses the quotation key columns (parentColumns) as parent, linking each
            // P22_CICLO row to its quotation by ID and ITEM.
            System.Data.DataRelation parentChildRelation1 = new System.Data.DataRelation("RELAZIONEPP", parentColumns, parentColumns1, false);
            dst.Relations.Add(parentChildRelation1);

            //Tabella Formule
            t = new System.Data.DataTable();

            // One row per child element inside a FORMULA1 to FORMULA4 element. Each row holds one
            // labelled numeric value of that formula.
            t.TableName = "P22_FORMULE";


            col = new DataColumn("ID", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("ITEM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Copied from the process row, so ID, ITEM and POSITION tie the value to its process.
            col = new DataColumn("POSITION", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // Set to 0 when the row is created. ControlloDati writes the parametric code into it
            // once the process and the slot are both resolved.
            col = new DataColumn("CODEPARAMETRIC", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // NFORMULA records which of the four formula slots (1 to 4) of the process row this
            // value belongs to.
            col = new DataColumn("NFORMULA", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // The formula id this value belongs to. It starts equal to the slot's exported Idf,
            // and ImpostaFormula keeps it equal to the slot's current FORMULAn. RELAZIONECF1 to
            // RELAZIONECF4 rely on that match.
            col = new DataColumn("FORMULA", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // The value child's element name. For example, a child element named L1 with Value 3
            // gives LABEL L1 and VALUE 3.
            col = new DataColumn("LABEL", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // Value attribute of the child element. It is 0 when the attribute is missing or not
            // numeric in the current culture.
            col = new DataColumn("VALUE", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Tabella formule usate
            t = new System.Data.DataTable();

            // Maps exported formula ids (NEWFORMULA) to database ids (FORMULA). It is a per-run
            // cache, so each exported id is resolved only once. A FORMULA of 0 means no database
            // match was found.
            t.TableName = "P22_FORMULE_USATE";


            // Database formula id returned by the lookup. A value of 0 or less means no match, and
            // the slots that map to this entry stay unresolved.
            col = new DataColumn("FORMULA", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            // The exported Idf this entry was created for. ControlloDati compares each slot's
            // FORMULAn against this column to reuse an earlier result.
            col = new DataColumn("NEWFORMULA", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DESCRIPTION", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // The encrypted calculation text as exported, kept alongside DESCRIPTION.
            col = new DataColumn("CALC", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            //Chiave di controllo
            col = new DataColumn("OK_FORMULA", typeof(System.Boolean));
            // Set to true together with a positive FORMULA.
            col.DefaultValue = false;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Tabella lavorazioni parametriche usate
            t = new System.Data.DataTable();

            // Cache of parametric process descriptions. Rows with CODEPARAMETRIC 0 are
            // descriptions not found in the database, and they end up with NOT_IMPORT = true.
            t.TableName = "P22_FASIP_USATE";


            // Code found for the description, or 0 when the parametric process table has no match
            // for it.
            col = new DataColumn("CODEPARAMETRIC", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DESCRIPTION", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("SUBROW", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("NEW_PROCESS", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            //Chiave di controllo
            col = new DataColumn("NOT_IMPORT", typeof(System.Boolean));
            // Set to true at the end of ControlloDati for entries whose CODEPARAMETRIC is 0.
            col.DefaultValue = false;


            t.Columns.Add(col);

            dst.Tables.Add(t);


            //Tabella lavorazioni morfologiche usate
            t = new System.Data.DataTable();

            // Cache of morphologic process descriptions. It also holds the attributes used to
            // insert the missing ones.
            t.TableName = "P22_FASIM_USATE";


            // Code found or inserted for the description. It is 0 when both the lookup and the
            // insert failed.
            col = new DataColumn("CODEMORPHOLOGIC", typeof(System.Int32));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("DESCRIPTION", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("NEW_PROCESS", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            // INPUT, UM, STANDARDCOST and the TYPECALC columns are copied from the process row
            // only in the insert branch. Lookup hits leave them at their defaults.
            col = new DataColumn("INPUT", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("STANDARDCOST", typeof(System.Double));
            col.DefaultValue = 0;
            t.Columns.Add(col);

            col = new DataColumn("UM", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("TYPECALCAREA", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            col = new DataColumn("TYPECALCWEIGHT", typeof(System.String));
            col.DefaultValue = "";
            t.Columns.Add(col);

            //Chiave di controllo
            col = new DataColumn("NOT_IMPORT", typeof(System.Boolean));
            // Set to true at the end of ControlloDati for entries whose CODEMORPHOLOGIC is 0.
            col.DefaultValue = false;
            t.Columns.Add(col);

            dst.Tables.Add(t);

            //Relazioni

            System.Data.DataColumn[] parentColumnsf = { dst.Tables["P22_CICLO"].Columns["ID"],dst.Tables["P22_CICLO"].Columns["ITEM"],
                                                        dst.Tables["P22_CICLO"].Columns["POSITION"],
                                                        dst.Tables["P22_CICLO"].Columns["FORMULA1"]
                                                      };
            // The key is quotation ID, ITEM, process POSITION and formula id. So formula values
            // are found through the slot's current FORMULAn value. If that value changes after the
            // rows are added, the child lookup follows the new value.
            System.Data.DataColumn[] childColumnsf = { dst.Tables["P22_FORMULE"].Columns["ID"],dst.Tables["P22_FORMULE"].Columns["ITEM"],
                                                       dst.Tables["P22_FORMULE"].Columns["POSITION"],
                                                       dst.Tables["P22_FORMULE"].Columns["FORMULA"]
                                                     };

            // A value row belongs to a slot through NFORMULA, but the relations compare only
            // FORMULA. If two slots of one process share an id, the value rows of both slots
            // appear under each relation. For this reason every reader also filters by NFORMULA.
            System.Data.DataRelation parentChildRelationf = new System.Data.DataRelation("RELAZIONECF1", parentColumnsf, childColumnsf, false);
            dst.Relations.Add(parentChildRelationf);

            // The same arrays are reused. DataRelation keeps its own column references, so
            // changing index 3 afterwards does not alter relations already added.
            parentColumnsf[3] = dst.Tables["P22_CICLO"].Columns["FORMULA2"];

            // Relation for slot 2, whose parent key ends in FORMULA2.
            System.Data.DataRelation parentChildRelationf2 = new System.Data.DataRelation("RELAZIONECF2", parentColumnsf, childColumnsf, false);
            dst.Relations.Add(parentChildRelationf2);

            parentColumnsf[3] = dst.Tables["P22_CICLO"].Columns["FORMULA3"];

            // Relation for slot 3, whose parent key ends in FORMULA3.
            System.Data.DataRelation parentChildRelationf3 = new System.Data.DataRelation("RELAZIONECF3", parentColumnsf, childColumnsf, false);
            dst.Relations.Add(parentChildRelationf3);

            parentColumnsf[3] = dst.Tables["P22_CICLO"].Columns["FORMULA4"];

            // Relation for slot 4. All four relations share the same child columns.
            System.Data.DataRelation parentChildRelationf4 = new System.Data.DataRelation("RELAZIONECF4", parentColumnsf, childColumnsf, false);
            dst.Relations.Add(parentChildRelationf4);
        }


        /// <summary>
        /// Convenience overload that imports a single file.
        /// </summary>
        public bool Import(string filepath)
        {

            // A one-element array makes this overload behave exactly like the array version,
            // including the rebuild of all tables.
            string[] fp =  {filepath};

            // Returns the array overload's result, which is true.
            return Import(fp);
        }


        /// <summary>
        /// Always returns true. The outcome is read from Dst: OK_RECORD per quotation and the
        /// NOT_IMPORT and OK_ flags set later by ControlloDati. Paths that do not exist are skipped
        /// silently.
        /// </summary>
        public bool Import(string[] filepath) {
            // Runs before any file is read, so an empty array still leaves Dst holding empty
            // tables. A null array gets past this call and then throws NullReferenceException at
            // filepath.Length.
            CaricaTabelle();            //Carica le tabelle dataset

            // Only holds the current document. A new XmlDocument is created for each file below.
            System.Xml.XmlDocument doc = null;                  //Documento


            // rP, rM, rC and rF are declared outside the loop, so they keep the last row they
            // referenced when the next file starts.
            System.Data.DataRow rP = null; //Preventivo padre
            System.Data.DataRow rM = null; //materiali
            System.Data.DataRow rC = null; //Cicli
            System.Data.DataRow rF = null; //formule

            System.Xml.XmlElement parentNode = null;            //Nodo documento.padre
            // Files are processed in array order, and all their rows go into the same tables.
            // ControlloDati later sees every file of this call together.
            for (int ii = 0; ii < filepath.Length; ii++)
            {
                //Se il file esiste
                if (System.IO.File.Exists(filepath[ii]))
                {
                    // Each file gets its own document, so nothing from a previous file's tree is
                    // visible while the next one is parsed.
                    doc = new System.Xml.XmlDocument();
                    // A null resolver stops external entities and DTDs from being fetched while
                    // the file loads.
                    doc.XmlResolver = null;

                    //Carica il file XML
                    #region Carica XM
                    try
                    {
                        // Load reads and parses the whole file. Malformed XML throws XmlException,
                        // and I/O problems throw as well; the catch below handles both.
                        doc.Load(filepath[ii]);
                    }
                    catch
                    {

                        // A file that cannot be parsed is skipped, and the files after it in the
                        // array are still read.
                        continue;
                    }
                    #endregion

                    //Tabella P22_PREVENTIVI
                    #region Tabella P22_PREVENTIVI
                    parentNode = doc.DocumentElement;

                    // Any exception in this block, such as a missing Item or Id attribute or a
                    // non-numeric Id, discards the whole file. Quotation rows are only added at
                    // the end of this block.
                    try
                    {

                        // A root with an empty Item is ignored. rP keeps the row from the previous
                        // file but is not added again.
                        if (parentNode.Attributes["Item"].Value.ToString().TrimEnd().Length > 0)
                        {
                            // NewRow fills every column with its default, but the row is not part
                            // of the table until the Rows.Add after the children loop. If an
                            // exception escapes before that point, the row is never added.
                            rP = dst.Tables["P22_PREVENTIVI"].NewRow();

                            // Convert.ToInt32 is applied to the string. The value 12 gives 12,
                            // while 12.5, an empty string or a missing attribute throws, and the
                            // outer catch then skips the whole file.
                            rP["ID"] = System.Convert.ToInt32(parentNode.Attributes["Id"].Value.ToString());

                            // TrimEnd removes only trailing whitespace. An Item of A1 followed by
                            // spaces becomes A1, but leading spaces stay and take part in every
                            // later ITEM comparison.
                            rP["ITEM"] = parentNode.Attributes["Item"].Value.ToString().TrimEnd();

                            // The path exactly as it appears in the array.
                            rP["FILE"] = filepath[ii];

                            // When the attribute is missing, the indexer returns null and .Value
                            // throws NullReferenceException. The empty catch keeps the default,
                            // and every optional attribute below relies on the same pattern.
                            try
                            {
                                rP["DESCRIPTION"] = parentNode.Attributes["Description"].Value.ToString().TrimEnd();
                            }
                            catch
                            { }

                            try
                            {
                                rP["DESCRIPTION2"] = parentNode.Attributes["Description2"].Value.ToString().TrimEnd();
                            }
                            catch
                            { }

                            try
                            {
                                rP["AMOUNT"] = System.Convert.ToDouble(parentNode.Attributes["Amount"].Value);
                            }
                            catch
                            { }



                            // Children are handled in document order. The version check below runs
                            // after each child, so SIGNATURE must come before MATERIALS and
                            // PROCESSES. If it does not, PROGRAM_VERSION is still 0 when they are
                            // reached, and they are skipped.
                            foreach (System.Xml.XmlNode childNode in parentNode.ChildNodes)
                            {

                                #region Signature
                                // Only the direct children of the root are examined here. Each
                                // child is tested against every element name in turn, so an
                                // unknown name falls through to the version and signature checks
                                // after these blocks.
                                if (childNode.Name == "SIGNATURE")
                                {
                                    try
                                    {
                                        // Composite key used to detect a quotation that was
                                        // already imported. Example: Item "A1", Id 7, Author "X",
                                        // VATN "9" gives "A1_7_X_9". If either attribute is
                                        // missing, the signature stays empty and the duplicate
                                        // check is skipped.
                                        rP["SIGNATURE"] = rP["ITEM"].ToString() + "_" + rP["ID"].ToString() +
                                                         "_" + childNode.Attributes["Author"].Value.ToString().TrimEnd() + "_" + childNode.Attributes["VATN"].Value.ToString().TrimEnd();
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        // A value of 1 matches VersioneProgrammaImport. A value of
                                        // 2, or a non-integer, leads to OK_RECORD false at the
                                        // check that follows this child.
                                        rP["PROGRAM_VERSION"] = System.Convert.ToInt32(childNode.Attributes["ExporterImporterVersion"].Value);
                                    }
                                    catch
                                    {
                                        // Resetting to 0 means that a later SIGNATURE with a
                                        // broken version overrides a valid version read from an
                                        // earlier one.
                                        rP["PROGRAM_VERSION"] = 0;
                                    }
                                }
                                #endregion

                                #region ERP
                                if (childNode.Name == "ERP")
                                {
                                    try
                                    {
                                        rP["ERPITEM"] = childNode.Attributes["Item"].Value.ToString().TrimEnd();
                                    }
                                    catch
                                    { }
                                }
                                #endregion

                                #region LISTCOST
                                if (childNode.Name == "LISTCOST")
                                {
                                    try
                                    {
                                        // A missing or non-integer Id keeps LISTID at 0, but
                                        // LISTDESC is still read because it has its own try.
                                        rP["LISTID"] = System.Convert.ToInt32(childNode.Attributes["Id"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["LISTDESC"] = childNode.Attributes["Description"].Value.ToString().TrimEnd();
                                    }
                                    catch
                                    { }
                                }
                                #endregion

                                #region NOTE
                                // The name comparison is case-sensitive. Only an element named
                                // exactly Note matches, while most other element names here are
                                // uppercase.
                                if (childNode.Name == "Note")
                                {
                                    try
                                    {
                                        // InnerText joins the text of all descendants of the
                                        // element, and then trailing whitespace is removed.
                                        rP["NOTE"] = childNode.InnerText.TrimEnd();
                                    }
                                    catch
                                    { }
                                }
                                #endregion

                                #region COSTS
                                if (childNode.Name == "COSTS")
                                {
                                    try
                                    {
                                        // Each attribute has its own try, so one bad value does
                                        // not stop the others. A failed attribute keeps 0.
                                        rP["VALUE_MATERIALS"] = System.Convert.ToDouble(childNode.Attributes["Materials"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["VALUE_MACHINES"] = System.Convert.ToDouble(childNode.Attributes["Machines"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["VALUE_OPERATORS"] = System.Convert.ToDouble(childNode.Attributes["Operators"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["VALUE_EXTERNAL"] = System.Convert.ToDouble(childNode.Attributes["External"].Value);
                                    }
                                    catch
                                    { }
                                }
                                #endregion

                                #region SURCHARGE
                                if (childNode.Name == "SURCHARGE")
                                {
                                    try
                                    {
                                        rP["SURC_MATERIALS"] = System.Convert.ToDouble(childNode.Attributes["Materials"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["SURC_MACHINES"] = System.Convert.ToDouble(childNode.Attributes["Machines"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["SURC_OPERATORS"] = System.Convert.ToDouble(childNode.Attributes["Operators"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["SURC_EXTERNAL"] = System.Convert.ToDouble(childNode.Attributes["External"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["SURCHARGE1"] = System.Convert.ToDouble(childNode.Attributes["Surcharge1"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["SURCHARGE2"] = System.Convert.ToDouble(childNode.Attributes["Surcharge2"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["SURCHARGE3"] = System.Convert.ToDouble(childNode.Attributes["Surcharge3"].Value);
                                    }
                                    catch
                                    { }
                                }
                                #endregion

                                #region TROUBLE
                                if (childNode.Name == "TROUBLE")
                                {
                                    try
                                    {
                                        rP["TROUBLE1"] = System.Convert.ToDouble(childNode.Attributes["Coeff1"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["TROUBLE2"] = System.Convert.ToDouble(childNode.Attributes["Coeff2"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["TROUBLE3"] = System.Convert.ToDouble(childNode.Attributes["Coeff3"].Value);
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        rP["TROUBLE4"] = System.Convert.ToDouble(childNode.Attributes["Coeff4"].Value);
                                    }
                                    catch
                                    { }
                                }
                                #endregion

                                #region CONTROLLO p20
                                if (childNode.Name == "P20")
                                {
                                    // Only the presence of the element matters; its content is not
                                    // read.
                                    rP["P20"] = true;
                                }
                                #endregion

                                #region IMPOSTAZIONE CON IL CONTROLLO VERSIONE A FALSE SE DIVERSA
                                // This is evaluated after every child, so once the record is false
                                // it stays false for the rest of the file.
                                if (!(System.Convert.ToInt32(rP["PROGRAM_VERSION"]) == VersioneProgrammaImport))
                                {
                                    // Nothing later in this loop restores true. The signature
                                    // check runs only while OK_RECORD is already true, so a
                                    // rejection by version is final for this file.
                                    rP["OK_RECORD"] = false;
                                }
                                #endregion

                                #region CONTROLLO FIRMA

                                // Quotations whose signature is empty are never checked against
                                // the database.
                                if (System.Convert.ToBoolean(rP["OK_RECORD"]) && rP["SIGNATURE"].ToString().Trim().Length >0)
                                {
                                    // Single quotes are doubled so that an item code containing
                                    // them stays inside the SQL literal.
                                    string[] filtro = {"P22_PREVENTIVI.CODICE = '" + rP["ITEM"].ToString().TrimEnd().Replace("'", "''") + "'"
                                                       };
                                    // The search runs after each child once OK_RECORD is true and
                                    // a signature exists. So a file with SIGNATURE, MATERIALS and
                                    // PROCESSES queries the database after SIGNATURE and again
                                    // after each later child, each time with the same filter.
                                    System.Data.DataTable t = tabp22.RicercaDatatable(filtro);

                                    // A null or empty result means no database quotation has this
                                    // code, so the record keeps OK_RECORD true.
                                    if (t != null && t.Rows.Count > 0)
                                    {
                                        foreach (System.Data.DataRow r in t.Rows)
                                        {
                                            // A database quotation with the same code and the same
                                            // signature, compared case-insensitively, means this
                                            // file was already imported. In that case the record
                                            // becomes false and the loop stops. A matching code
                                            // with a different signature leaves the record valid.
                                            rP["OK_RECORD"] = !String.Equals(rP["SIGNATURE"].ToString().ToUpper(), r["FIRMA"].ToString().ToUpper());

                                            // Stopping at the first match keeps the false result.
                                            // Without the break, a later database row with a
                                            // different signature would overwrite it with true.
                                            if (!System.Convert.ToBoolean(rP["OK_RECORD"]))
                                                break;
                                        }
                                    }
                                }
                                #endregion

                                //Se il record è valido memorizza i dati
                                if (System.Convert.ToBoolean(rP["OK_RECORD"]))
                                {
                                    //Tabella MATERIALS
                                    #region Tabella MATERIALS
                                    if (childNode.Name == "MATERIALS")
                                    {
                                        // Only MATERIAL children become rows. Any other element
                                        // inside MATERIALS is ignored.
                                        foreach (System.Xml.XmlNode childNode1 in childNode.ChildNodes)
                                        {

                                            #region MATERIALI
                                            if (childNode1.Name == "MATERIAL")
                                            {
                                                // Each MATERIAL yields exactly one row, even if it
                                                // has no children. In that case all its values keep
                                                // their defaults and both OK_ flags stay true.
                                                rM = dst.Tables["P22_MATERIALI"].NewRow();

                                                // The quotation key is copied so the row can be
                                                // found through RELAZIONEPM.
                                                rM["ID"] = rP["ID"];

                                                rM["ITEM"] = rP["ITEM"];

                                                try
                                                {
                                                    // A missing or non-numeric CostKg keeps 0.
                                                    rM["COSTKG"] = System.Convert.ToDouble(childNode1.Attributes["CostKg"].Value);
                                                }
                                                catch
                                                { }

                                                // Children are read in document order. If the same
                                                // child element appears twice, the later one
                                                // overwrites the values of the earlier one.
                                                foreach (System.Xml.XmlNode childNode2 in childNode1.ChildNodes)
                                                {
                                                    if (childNode2.Name == "MATERIAL_FAMILY")
                                                    {
                                                        try
                                                        {
                                                            // Convert.ToString on a string returns it unchanged.
                                                            // Unlike ITEM, the family description is not
                                                            // trimmed, so trailing spaces take part in the exact
                                                            // comparisons of ControlloDati.
                                                            rM["MATERIAL_FAMILY"] = System.Convert.ToString(childNode2.Attributes["Description"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // The attribute is Specific_Gravity, with an
                                                            // underscore. It is parsed with the current culture,
                                                            // like every numeric attribute in this method.
                                                            rM["PESO_SPECIF_FAMILY"] = System.Convert.ToDouble(childNode2.Attributes["Specific_Gravity"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["COST_FAMILY"] = System.Convert.ToDouble(childNode2.Attributes["Cost"].Value);
                                                        }
                                                        catch
                                                        { }

                                                       // Marks that a family was supplied and needs
                                                       // resolving. Materials without this element keep
                                                       // OK_FAMILY = true.
                                                       rM["OK_FAMILY"] = false;
                                                    }

                                                    if (childNode2.Name == "MATERIAL_SUB_FAMILY")
                                                    {
                                                        try
                                                        {
                                                            // Stored untrimmed, like the family description.
                                                            rM["MATERIAL_SUBFAMILY"] = System.Convert.ToString(childNode2.Attributes["Description"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["PESO_SPECIF_SUBFAMILY"] = System.Convert.ToDouble(childNode2.Attributes["Specific_Gravity"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["COST_SUBFAMILY"] = System.Convert.ToDouble(childNode2.Attributes["Cost"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        // Marks that a subfamily was supplied and needs
                                                        // resolving. ControlloDati only tries it after the
                                                        // family itself resolves.
                                                        rM["OK_SUBFAMILY"] = false;
                                                    }

                                                    if (childNode2.Name == "GEOMETRY")
                                                    {
                                                        try
                                                        {
                                                            // The geometry Id must be an integer string. A
                                                            // decimal value throws and keeps 0.
                                                            rM["GEOMETRY"] = System.Convert.ToInt32(childNode2.Attributes["Id"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["GEOMETRY_DESC"] = System.Convert.ToString(childNode2.Attributes["Description"].Value);
                                                        }
                                                        catch
                                                        { }
                                                    }

                                                    if (childNode2.Name == "DIMENSIONS")
                                                    {
                                                        try
                                                        {
                                                            // Attribute names are case-sensitive in
                                                            // XmlAttributeCollection, so only a lowercase
                                                            // thickness attribute fills this column.
                                                            rM["THICKNESS"] = System.Convert.ToDouble(childNode2.Attributes["thickness"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["DIAMETERMAX"] = System.Convert.ToDouble(childNode2.Attributes["DiameterMax"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["DIAMETERMIN"] = System.Convert.ToDouble(childNode2.Attributes["DiameterMin"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // X, Y and Z map to DIMX, DIMY and DIMZ.
                                                            rM["DIMX"] = System.Convert.ToDouble(childNode2.Attributes["X"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["DIMY"] = System.Convert.ToDouble(childNode2.Attributes["Y"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["DIMZ"] = System.Convert.ToDouble(childNode2.Attributes["Z"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // The Key attribute fills CHIAVE.
                                                            rM["CHIAVE"] = System.Convert.ToDouble(childNode2.Attributes["Key"].Value);
                                                        }
                                                        catch
                                                        { }
                                                    }

                                                    if (childNode2.Name == "CALCULATE")
                                                    {
                                                        try
                                                        {
                                                            // Volume, Area, GWeight, NWeight, LateralArea,
                                                            // Section and FlatArea each have their own try, so
                                                            // one bad value leaves only its own column at 0.
                                                            rM["VOLUME"] = System.Convert.ToDouble(childNode2.Attributes["Volume"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["AREA"] = System.Convert.ToDouble(childNode2.Attributes["Area"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["GWEIGHT"] = System.Convert.ToDouble(childNode2.Attributes["GWeight"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["NWEIGHT"] = System.Convert.ToDouble(childNode2.Attributes["NWeight"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["LATERALAREA"] = System.Convert.ToDouble(childNode2.Attributes["LateralArea"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["SECTION"] = System.Convert.ToDouble(childNode2.Attributes["Section"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["FLATAREA"] = System.Convert.ToDouble(childNode2.Attributes["FlatArea"].Value);
                                                        }
                                                        catch
                                                        { }
                                                    }

                                                    if (childNode2.Name == "PERSONAL")
                                                    {
                                                        try
                                                        {
                                                            rM["MYCOST"] = System.Convert.ToDouble(childNode2.Attributes["MyCost"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rM["MYAREA"] = System.Convert.ToDouble(childNode2.Attributes["MyArea"].Value);
                                                        }
                                                        catch
                                                        { }                                                                                               
                                                    }

                                                    if (childNode2.Name == "Note")
                                                    {
                                                        try
                                                        {
                                                            // Inner text of the material's own Note child, with
                                                            // trailing whitespace removed. It is stored in the
                                                            // material row, not in the quotation row.
                                                            rM["NOTE"] = childNode2.InnerText.TrimEnd();
                                                        }
                                                        catch
                                                        { }
                                                    }

                                                    if (childNode2.Name == "Coefficient_processing_time_material")
                                                    {
                                                        try
                                                        {
                                                            // This value comes from the element text, not an
                                                            // attribute. If it is not numeric, the default of 1
                                                            // is kept.
                                                            rM["COEFF"] = System.Convert.ToDouble(childNode2.InnerText);
                                                        }
                                                        catch
                                                        { }
                                                    }
                                                }

                                                // The row is added although the quotation row is not
                                                // in its table yet. The relations were created
                                                // without constraints, so no parent is required at
                                                // this point.
                                                dst.Tables["P22_MATERIALI"].Rows.Add(rM);
                                            }
                                            #endregion
                                        }
                                    }
                                    #endregion

                                    //Tabella PROCESSES
                                    #region Tabella PROCESSES
                                    if (childNode.Name == "PROCESSES")
                                    {
                                        // Only PROCESS children become rows. Any other element
                                        // under PROCESSES is ignored.
                                        foreach (System.Xml.XmlNode childNode1 in childNode.ChildNodes)
                                        {
                                            #region Ciclo artcolo
                                            if (childNode1.Name == "PROCESS")
                                            {
                                                // Every PROCESS yields one row. Its children below
                                                // decide whether it is parametric or morphologic.
                                                rC = dst.Tables["P22_CICLO"].NewRow();

                                                rC["ID"] = rP["ID"];

                                                // ID and ITEM are copied from the quotation, so
                                                // RELAZIONEPP and the final checks of ControlloDati
                                                // can find the parent.
                                                rC["ITEM"] = rP["ITEM"];

                                                try
                                                {
                                                    // The exported "Rows" attribute becomes POSITION.
                                                    // Together with ID and ITEM it is the key the
                                                    // formula relations use, so two processes with the
                                                    // same Rows value share formula child rows.
                                                    rC["POSITION"] = System.Convert.ToInt32(childNode1.Attributes["Rows"].Value);
                                                }
                                                catch
                                                { }



                                                foreach (System.Xml.XmlNode childNode2 in childNode1.ChildNodes)
                                                {
                                                    if (childNode2.Name == "PARAMETRIC")
                                                    {
                                                        // TYPE "P" or "M" selects the matching branch in
                                                        // ControlloDati. If a PROCESS has both elements, the
                                                        // one that comes later sets the final type.
                                                        rC["TYPE"] = "P";

                                                        try
                                                        {
                                                            // The description is stored untrimmed. It is the
                                                            // exact key for the parametric cache and the lookup.
                                                            rC["DESCRIPTION"] = childNode2.Attributes["Description"].Value.ToString();
                                                        }
                                                        catch
                                                        { }

                                                        // Setting false here marks the row as needing
                                                        // resolution. Without it, the default true would let
                                                        // an unknown process pass every check.
                                                        rC["OK_PROCESS"] = false;

                                                        try
                                                        {
                                                            rC["TYPEDATAINPUT"] = childNode2.Attributes["TypeDataInput"].Value.ToString();
                                                        }
                                                        catch
                                                        { }

                                                        foreach (System.Xml.XmlNode childNode3 in childNode2.ChildNodes)
                                                        {
                                                            // LABELS, OUTPUTS and FORMULAS are the recognised
                                                            // children of PARAMETRIC. Anything else is ignored.
                                                            if (childNode3.Name == "LABELS")
                                                            {
                                                                foreach (System.Xml.XmlNode childNode4 in childNode3.ChildNodes)
                                                                {
                                                                    if (childNode4.Name == "LABEL1")
                                                                    {
                                                                        try
                                                                        {
                                                                            // Value attribute of LABEL1, kept as text. The five
                                                                            // labels are later passed to CercaValori in order.
                                                                            rC["INPUT1"] = childNode4.Attributes["Value"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }
                                                                    }

                                                                    if (childNode4.Name == "LABEL2")
                                                                    {
                                                                        try
                                                                        {
                                                                            rC["INPUT2"] = childNode4.Attributes["Value"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }
                                                                    }

                                                                    if (childNode4.Name == "LABEL3")
                                                                    {
                                                                        try
                                                                        {
                                                                            rC["INPUT3"] = childNode4.Attributes["Value"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }
                                                                    }

                                                                    if (childNode4.Name == "LABEL4")
                                                                    {
                                                                        try
                                                                        {
                                                                            rC["INPUT4"] = childNode4.Attributes["Value"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }
                                                                    }

                                                                    if (childNode4.Name == "LABEL5")
                                                                    {
                                                                        try
                                                                        {
                                                                            rC["INPUT5"] = childNode4.Attributes["Value"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }
                                                                    }
                                                                }
                                                            }

                                                            if (childNode3.Name == "OUTPUTS")
                                                            {
                                                                try
                                                                {
                                                                    // Each output has its own try, so a missing Output2
                                                                    // does not prevent Output3 and Output4 from being
                                                                    // read.
                                                                    rC["OUTPUT1"] = System.Convert.ToDouble(childNode3.Attributes["Output1"].Value);
                                                                }
                                                                catch
                                                                { }

                                                                try
                                                                {
                                                                    rC["OUTPUT2"] = System.Convert.ToDouble(childNode3.Attributes["Output2"].Value);
                                                                }
                                                                catch
                                                                { }

                                                                try
                                                                {
                                                                    rC["OUTPUT3"] = System.Convert.ToDouble(childNode3.Attributes["Output3"].Value);
                                                                }
                                                                catch
                                                                { }

                                                                try
                                                                {
                                                                    rC["OUTPUT4"] = System.Convert.ToDouble(childNode3.Attributes["Output4"].Value);
                                                                }
                                                                catch
                                                                { }
                                                            }

                                                            if (childNode3.Name == "FORMULAS")
                                                            {
                                                                foreach (System.Xml.XmlNode childNode4 in childNode3.ChildNodes)
                                                                {
                                                                    #region Formule
                                                                    if (childNode4.Name == "FORMULA1")
                                                                    {
                                                                        try
                                                                        {
                                                                            // Idf is parsed before the value rows are created,
                                                                            // and each value row copies the slot's id. A missing
                                                                            // or non-integer Idf leaves 0, so the value rows get
                                                                            // FORMULA 0 and every formula check skips the slot.
                                                                            rC["FORMULA1"] = System.Convert.ToInt32(childNode4.Attributes["Idf"].Value.ToString());
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            // The lowercase name attribute, used as the formula
                                                                            // description in the lookup.
                                                                            rC["NAMEFORMULA1"] = childNode4.Attributes["name"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            // The lowercase calc attribute, holding the exported
                                                                            // calculation text that ControlloDati decrypts.
                                                                            rC["CALCFORMULA1"] = childNode4.Attributes["calc"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        // Each child element of FORMULAn becomes one value
                                                                        // row. The element name is used as the label, and
                                                                        // all rows are tagged with slot n. FORMULAn must
                                                                        // already hold the Idf value so the row matches
                                                                        // RELAZIONECFn.
                                                                        foreach (System.Xml.XmlNode childNode5 in childNode4.ChildNodes)
                                                                        {
                                                                            // One new row per value child. A FORMULA1 element
                                                                            // with three child elements yields three rows with
                                                                            // NFORMULA 1.
                                                                            rF = dst.Tables["P22_FORMULE"].NewRow();

                                                                            rF["ID"] = rP["ID"];

                                                                            rF["ITEM"] = rP["ITEM"];

                                                                            // POSITION is part of the relation key. It is
                                                                            // already set here because the Rows attribute is
                                                                            // read before the PROCESS children are walked.
                                                                            rF["POSITION"] = rC["POSITION"];

                                                                            // This is still 0 at this point, because
                                                                            // CODEPARAMETRIC is not read from the file.
                                                                            // ControlloDati fills it in through the relations
                                                                            // once the process is resolved.
                                                                            rF["CODEPARAMETRIC"] = rC["CODEPARAMETRIC"];

                                                                            rF["NFORMULA"] = 1;

                                                                            // Holds the same value as FORMULA1 at this moment.
                                                                            // ImpostaFormula later changes both together.
                                                                            rF["FORMULA"] = rC["FORMULA1"];

                                                                            // The child's element name becomes the label.
                                                                            rF["LABEL"] = childNode5.Name;

                                                                            try
                                                                            {
                                                                                // A missing or non-numeric Value keeps 0, but the
                                                                                // row is still added.
                                                                                rF["VALUE"] = System.Convert.ToDouble(childNode5.Attributes["Value"].Value);
                                                                            }
                                                                            catch
                                                                            { }

                                                                            dst.Tables["P22_FORMULE"].Rows.Add(rF);
                                                                        }                                                                        
                                                                    }

                                                                    if (childNode4.Name == "FORMULA2")
                                                                    {
                                                                        try
                                                                        {
                                                                            // Slot 2 mirrors slot 1. The Idf, name and calc
                                                                            // attributes fill FORMULA2, NAMEFORMULA2 and
                                                                            // CALCFORMULA2, and each child becomes a value row.
                                                                            rC["FORMULA2"] = System.Convert.ToInt32(childNode4.Attributes["Idf"].Value.ToString());
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            rC["NAMEFORMULA2"] = childNode4.Attributes["name"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            rC["CALCFORMULA2"] = childNode4.Attributes["calc"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        foreach (System.Xml.XmlNode childNode5 in childNode4.ChildNodes)
                                                                        {
                                                                            rF = dst.Tables["P22_FORMULE"].NewRow();

                                                                            rF["ID"] = rP["ID"];

                                                                            rF["ITEM"] = rP["ITEM"];

                                                                            rF["POSITION"] = rC["POSITION"];

                                                                            rF["CODEPARAMETRIC"] = rC["CODEPARAMETRIC"];

                                                                            // This slot number is what ImpostaFormula and the
                                                                            // value-row updates in ControlloDati filter on.
                                                                            rF["NFORMULA"] = 2;

                                                                            rF["FORMULA"] = rC["FORMULA2"];

                                                                            rF["LABEL"] = childNode5.Name;

                                                                            try
                                                                            {
                                                                                rF["VALUE"] = System.Convert.ToDouble(childNode5.Attributes["Value"].Value);
                                                                            }
                                                                            catch
                                                                            { }

                                                                            dst.Tables["P22_FORMULE"].Rows.Add(rF);
                                                                        }
                                                                    }

                                                                    if (childNode4.Name == "FORMULA3")
                                                                    {
                                                                        try
                                                                        {
                                                                            // Slot 3 follows the slot 1 pattern, with NFORMULA
                                                                            // 3.
                                                                            rC["FORMULA3"] = System.Convert.ToInt32(childNode4.Attributes["Idf"].Value.ToString());
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            rC["NAMEFORMULA3"] = childNode4.Attributes["name"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            rC["CALCFORMULA3"] = childNode4.Attributes["calc"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        foreach (System.Xml.XmlNode childNode5 in childNode4.ChildNodes)
                                                                        {
                                                                            rF = dst.Tables["P22_FORMULE"].NewRow();

                                                                            rF["ID"] = rP["ID"];

                                                                            rF["ITEM"] = rP["ITEM"];

                                                                            rF["POSITION"] = rC["POSITION"];

                                                                            rF["CODEPARAMETRIC"] = rC["CODEPARAMETRIC"];

                                                                            rF["NFORMULA"] = 3;

                                                                            rF["FORMULA"] = rC["FORMULA3"];

                                                                            rF["LABEL"] = childNode5.Name;

                                                                            try
                                                                            {
                                                                                rF["VALUE"] = System.Convert.ToDouble(childNode5.Attributes["Value"].Value);
                                                                            }
                                                                            catch
                                                                            { }

                                                                            dst.Tables["P22_FORMULE"].Rows.Add(rF);
                                                                        }                                                                        
                                                                    }

                                                                    if (childNode4.Name == "FORMULA4")
                                                                    {
                                                                        try
                                                                        {
                                                                            // Slot 4 follows the same pattern, with NFORMULA 4.
                                                                            // No slot beyond 4 is read, and any other element
                                                                            // inside FORMULAS is ignored.
                                                                            rC["FORMULA4"] = System.Convert.ToInt32(childNode4.Attributes["Idf"].Value.ToString());
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            rC["NAMEFORMULA4"] = childNode4.Attributes["name"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        try
                                                                        {
                                                                            rC["CALCFORMULA4"] = childNode4.Attributes["calc"].Value.ToString();
                                                                        }
                                                                        catch
                                                                        { }

                                                                        foreach (System.Xml.XmlNode childNode5 in childNode4.ChildNodes)
                                                                        {
                                                                            rF = dst.Tables["P22_FORMULE"].NewRow();

                                                                            rF["ID"] = rP["ID"];

                                                                            rF["ITEM"] = rP["ITEM"];

                                                                            rF["POSITION"] = rC["POSITION"];

                                                                            rF["CODEPARAMETRIC"] = rC["CODEPARAMETRIC"];

                                                                            rF["NFORMULA"] = 4;

                                                                            rF["FORMULA"] = rC["FORMULA4"];

                                                                            rF["LABEL"] = childNode5.Name;

                                                                            try
                                                                            {
                                                                                rF["VALUE"] = System.Convert.ToDouble(childNode5.Attributes["Value"].Value);
                                                                            }
                                                                            catch
                                                                            { }

                                                                            dst.Tables["P22_FORMULE"].Rows.Add(rF);
                                                                        }
                                                                    }
                                                                    #endregion
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // No nested children of a MORPHOLOGIC element are
                                                    // read here. All its data comes from its attributes.
                                                    if (childNode2.Name == "MORPHOLOGIC")
                                                    {
                                                        // Marks the row as needing resolution, as for
                                                        // parametric processes.
                                                        rC["OK_PROCESS"] = false;

                                                        rC["TYPE"] = "M";

                                                        try
                                                        {
                                                            // The untrimmed description, used as the morphologic
                                                            // cache and lookup key.
                                                            rC["DESCRIPTION"] = childNode2.Attributes["Description"].Value.ToString();
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // Morphologic processes have a single input label,
                                                            // stored in INPUT1.
                                                            rC["INPUT1"] = childNode2.Attributes["Input"].Value.ToString();
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // StandardCost is parsed with the current culture.
                                                            // It is used only if the process has to be inserted.
                                                            rC["STANDARDCOST"] = System.Convert.ToDouble(childNode2.Attributes["StandardCost"].Value);
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // UM, TypeCalcArea and TypeCalcWeight are stored as
                                                            // text and passed unchanged to a new morphologic
                                                            // record.
                                                            rC["UM"] = childNode2.Attributes["UM"].Value.ToString();
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rC["TYPECALCAREA"] = childNode2.Attributes["TypeCalcArea"].Value.ToString();
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            rC["TYPECALCWEIGHT"] = childNode2.Attributes["TypeCalcWeight"].Value.ToString();
                                                        }
                                                        catch
                                                        { }
                                                    }
                                                }

                                                // The process row is added even when it is neither
                                                // parametric nor morphologic. Such a row keeps TYPE
                                                // empty and OK_PROCESS true.
                                                dst.Tables["P22_CICLO"].Rows.Add(rC);
                                            }
                                            #endregion
                                        }
                                    }
                                    #endregion

                                                                    
                                }
                            }

                            // The quotation row is added after all its children. A rejected
                            // quotation is still added, with OK_RECORD false and no materials or
                            // processes.
                            if (rP != null)
                            {
                                // Reached only when the children loop completes. If an exception
                                // escapes the child blocks, the outer catch drops this quotation
                                // row, while the material and process rows already added stay in
                                // their tables.
                                dst.Tables["P22_PREVENTIVI"].Rows.Add(rP);
                            }
                        }
                    }
                    catch
                    { }
                    
                    #endregion
                }
            }

            // Writes the dataset through the debug helper under this name.
            ValtaVio.Funzioni.DebugBralarex.DebugUserBralarex(dst, "import_p22_dataset");

            return true;
        }


        /// <summary>
        /// Resolves every imported material, subfamily, process and formula against the database.
        /// Missing families, subfamilies and morphologic processes are inserted. Parametric
        /// processes and formulas are only looked up, never created. Returns false only if Import
        /// has not been called; otherwise it returns true, and the results are left in the flags.
        /// This method writes to the database.
        /// </summary>
        public bool ControlloDati()
        {
            // rd serves the material caches, rd1 the process caches and rd2 the formula cache.
            // Each is reassigned before use.
            System.Data.DataRow rd = null;
            System.Data.DataRow rd1 = null;
            System.Data.DataRow rd2 = null;
            System.Data.DataRow rd3 = null;
            System.Data.DataRow rd4 = null;

            // Holds the child rows returned for one formula relation at a time.
            System.Data.DataRow[] rFormule = null;

            //Controlla se le famiglie sono tutte presenti
            if (dst != null)
            {

                //tabella materiali
                if (dst.Tables["P22_MATERIALI"] != null && dst.Tables["P22_MATERIALI"].Rows.Count > 0)
                {
                    // Materials are handled in row order, so the first row with a given family
                    // description is the one that fills the cache for the rows after it.
                    foreach (System.Data.DataRow r in dst.Tables["P22_MATERIALI"].Rows)
                    {
                        // Reset for each material, so a cache hit on one row does not suppress the
                        // lookup or insert for the next.
                        bool famigliaInCache = false;
                        bool sottoFamigliaInCache = false;

                        #region Tabella materiali
                        //Controlla le famiglie comuni

                        if (System.Convert.ToInt32(r["ID_FAMILY"]) == 0)
                        {

                            //Controlla se le famiglie sono gi√† state verificate
                            if (r["MATERIAL_FAMILY"].ToString().Length > 0)
                            {
                                // The cache is scanned linearly. Its size is the number of cache
                                // rows added so far in this run.
                                if (dst.Tables["P22_MATERIALI_USATI"] != null && dst.Tables["P22_MATERIALI_USATI"].Rows.Count > 0)
                                {
                                    foreach (System.Data.DataRow r1 in dst.Tables["P22_MATERIALI_USATI"].Rows)
                                    {
                                        // The comparison is exact and case-sensitive, so "Steel"
                                        // and "steel " are treated as different families.
                                        if (r["MATERIAL_FAMILY"].ToString() == r1["MATERIAL_FAMILY"].ToString())
                                        {
                                            // A cached ID can be 0 if an earlier insert failed. It
                                            // is copied anyway.
                                            r["ID_FAMILY"] = System.Convert.ToInt32(r1["ID_FAMILY"]);

                                            // Example: a cached ID of 12 gives OK_FAMILY true. A
                                            // cached 0 gives false, which lets the database lookup
                                            // below run again while famigliaInCache still blocks
                                            // the insert.
                                            r["OK_FAMILY"] = System.Convert.ToInt32(r1["ID_FAMILY"]) > 0;

                                            famigliaInCache = true;

                                            break;
                                        }
                                    }
                                }
                            }

                            //Controlla le famiglie comuni
                            if (!System.Convert.ToBoolean(r["OK_FAMILY"]))
                            {
                                // This branch does not test famigliaInCache, so a description
                                // cached with ID 0 is searched again. A hit then adds a further
                                // cache row for that description.
                                if (r["MATERIAL_FAMILY"].ToString().Length > 0)
                                {
                                    // The table object is shared, so it must be cleared before
                                    // each lookup. Otherwise Count could include the results of an
                                    // earlier description.
                                    tabmat.RemoveAll();

                                    // Collects the database families matching this description
                                    // into tabmat. Afterwards only Count and the item keyed by the
                                    // same description are read.
                                    tabmat.CreaCollezione(r["MATERIAL_FAMILY"].ToString());

                                    // Any match counts as found. Zero matches leave OK_FAMILY
                                    // false and hand the row to the insert branch.
                                    if (tabmat.Count > 0)
                                    {
                                        // This assumes the lookup result can be found by the same
                                        // description string used for the search.
                                        r["ID_FAMILY"] = ((RecordCodiceIntero)tabmat.Item(r["MATERIAL_FAMILY"].ToString())).Codice;

                                        // The new cache row stores the same code as the material,
                                        // so later rows with this description reuse it without a
                                        // query.
                                        rd = dst.Tables["P22_MATERIALI_USATI"].NewRow();

                                        rd["ID_FAMILY"] = ((RecordCodiceIntero)tabmat.Item(r["MATERIAL_FAMILY"].ToString())).Codice;

                                        rd["NEW_MATERIAL_FAMILY"] = r["MATERIAL_FAMILY"].ToString();

                                        rd["MATERIAL_FAMILY"] = r["MATERIAL_FAMILY"].ToString();

                                        dst.Tables["P22_MATERIALI_USATI"].Rows.Add(rd);

                                        r["OK_FAMILY"] = true;
                                    }
                                    else
                                    {
                                        r["OK_FAMILY"] = false;
                                    }
                                }
                            }

                            //Inserisce la famiglia
                            #region Inserimento famiglia nuova
                            if (!System.Convert.ToBoolean(r["OK_FAMILY"]) && !famigliaInCache)
                            {
                                // Reached when no cache entry and no database match exists. The
                                // family is inserted using the density and cost from the file.
                                if (r["MATERIAL_FAMILY"].ToString().Length > 0)
                                {
                                    // The cache row is built before the insert, so the description
                                    // is recorded even if the insert fails.
                                    rd = dst.Tables["P22_MATERIALI_USATI"].NewRow();

                                    rd["NEW_MATERIAL_FAMILY"] = r["MATERIAL_FAMILY"].ToString();

                                    // Density and cost come from the MATERIAL_FAMILY attributes.
                                    // If those attributes were missing, the values are 0 and the
                                    // family is created with 0.
                                    rd["PESO_SPECIF_FAMILY"] = System.Convert.ToDouble(r["PESO_SPECIF_FAMILY"]);

                                    rd["COST_FAMILY"] = System.Convert.ToDouble(r["COST_FAMILY"]);


                                    r["OK_FAMILY"] = false;

                                    // The record is filled with description, density and cost
                                    // only. Its code comes back from Insert.
                                    RecordMateriale rm = new RecordMateriale();

                                    rm.Descrizione = rd["NEW_MATERIAL_FAMILY"].ToString();

                                    rm.PesoSpecifico = System.Convert.ToDouble(r["PESO_SPECIF_FAMILY"]);

                                    rm.Costo = System.Convert.ToDouble(r["COST_FAMILY"]);

                                    // The returned record replaces rm, so the code read below is
                                    // the one the insert produced. A null result is treated as a
                                    // failed insert.
                                    rm = tabmat.Insert(rm);

                                    if (rm != null)
                                    {
                                        // The record is cast to RecordCodiceIntero to read its
                                        // integer code.
                                        r["ID_FAMILY"] = ((RecordCodiceIntero)rm).Codice;

                                        r["OK_FAMILY"] = true;

                                        rd["ID_FAMILY"] = ((RecordCodiceIntero)rm).Codice;
                                    }

                                    // The cache row is added even if the insert fails. Its
                                    // ID_FAMILY then stays 0, so later rows with the same
                                    // description reuse that 0, and the row is flagged NOT_IMPORT
                                    // further down.
                                    dst.Tables["P22_MATERIALI_USATI"].Rows.Add(rd);
                                }
                            }
                            #endregion

                            // OK_RECORD for the material follows only the family. Subfamily
                            // failures do not change it.
                            if (System.Convert.ToBoolean(r["OK_FAMILY"]))
                            {
                                // A material whose file had no family keeps OK_FAMILY true and
                                // ID_FAMILY 0. It still reaches this line and gets OK_RECORD true
                                // without any family.
                                r["OK_RECORD"] = true;
                            }
                        }
                        #endregion

                        #region Controlla le sottofamiglie

                        // A subfamily is resolved only after its family, because both the lookup
                        // and the insert need ID_FAMILY.
                        if (System.Convert.ToInt32(r["ID_SUBFAMILY"]) == 0)
                        {

                            //Controlla se le sotto-famiglie sono gi√† state verificate
                            if (r["MATERIAL_SUBFAMILY"].ToString().Length > 0 && r["MATERIAL_FAMILY"].ToString().Length > 0)
                            {
                                // The subfamily cache is matched on family and subfamily
                                // description together.
                                if (dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"] != null && dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].Rows.Count > 0)
                                {
                                    foreach (System.Data.DataRow r2 in dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].Rows)
                                    {
                                        if (r["MATERIAL_FAMILY"].ToString() == r2["MATERIAL_FAMILY"].ToString() &&
                                            r["MATERIAL_SUBFAMILY"].ToString() == r2["MATERIAL_SUBFAMILY"].ToString())
                                        {
                                            // As with families, a cached 0 is copied and leaves
                                            // OK_SUBFAMILY false.
                                            r["ID_SUBFAMILY"] = System.Convert.ToInt32(r2["ID_SUBFAMILY"]);

                                            r["OK_SUBFAMILY"] = System.Convert.ToInt32(r2["ID_SUBFAMILY"]) > 0;

                                            sottoFamigliaInCache = true;

                                            break;
                                        }
                                    }
                                }
                            }

                            //Controlla le sottofamiglie comuni
                            if (!System.Convert.ToBoolean(r["OK_SUBFAMILY"]) && !sottoFamigliaInCache && System.Convert.ToBoolean(r["OK_FAMILY"]))
                            {
                                // Both the lookup and the insert require OK_FAMILY true. A
                                // material with an unresolved family keeps OK_SUBFAMILY false and
                                // ID_SUBFAMILY 0, and leaves no cache row. A material without any
                                // family element has OK_FAMILY true, so its subfamily is searched
                                // with family code 0.
                                if (r["MATERIAL_SUBFAMILY"].ToString().Length > 0)
                                {
                                    tabmatd.RemoveAll();

                                    // AvviaDebug is switched on before this lookup. It stays set
                                    // on the shared object for every later subfamily lookup and
                                    // insert in this instance.
                                    tabmatd.AvviaDebug = true;

                                    // The search is scoped to the family code, so identical
                                    // subfamily names under other families are not matched.
                                    tabmatd.CreaCollezione(System.Convert.ToInt32(r["ID_FAMILY"]), r["MATERIAL_SUBFAMILY"].ToString());

                                    if (tabmatd.Count > 0)
                                    {
                                        // The first result is taken. If there are several matches,
                                        // which one is chosen depends on the order returned by the
                                        // lookup.
                                        r["ID_SUBFAMILY"] = ((RecordCodiceIntero)tabmatd.Item(0)).Codice;

                                        rd = dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].NewRow();

                                        // The family code for the cache row is read from the found
                                        // subfamily's own material record, not from the material
                                        // row, although the search was scoped to that family.
                                        rd["ID_FAMILY"] = ((RecordCodiceIntero)(tabmatd.Item(0)).RecordMateriale).Codice;

                                        rd["ID_SUBFAMILY"] = ((RecordCodiceIntero)tabmatd.Item(0)).Codice;

                                        rd["NEW_MATERIAL_SUBFAMILY"] = r["MATERIAL_SUBFAMILY"].ToString();

                                        rd["MATERIAL_SUBFAMILY"] = r["MATERIAL_SUBFAMILY"].ToString();

                                        // The family description in the cache key comes from the
                                        // database record. Later rows hit this entry only if their
                                        // file description equals the stored description exactly,
                                        // character for character.
                                        rd["MATERIAL_FAMILY"] = ((RecordDescrizione)(tabmatd.Item(0)).RecordMateriale).Descrizione;

                                        dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].Rows.Add(rd);

                                        r["OK_SUBFAMILY"] = true;
                                    }
                                    else
                                    {
                                        r["OK_SUBFAMILY"] = false;
                                    }
                                }
                            }

                            //Inserisce la sotto-famiglia
                            #region Inserimento subfamiglia nuova
                            if (!System.Convert.ToBoolean(r["OK_SUBFAMILY"]) && !sottoFamigliaInCache && System.Convert.ToBoolean(r["OK_FAMILY"]))
                            {
                                // A new subfamily carries geometry and time coefficient from the
                                // file as well as density and cost.
                                if (r["MATERIAL_SUBFAMILY"].ToString().Length > 0)
                                {
                                    // The cache row is built before the insert, so the description
                                    // is recorded even on failure.
                                    rd = dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].NewRow();

                                    rd["ID_FAMILY"] = System.Convert.ToInt32(r["ID_FAMILY"]);

                                    rd["NEW_MATERIAL_SUBFAMILY"] = r["MATERIAL_SUBFAMILY"].ToString();

                                    rd["MATERIAL_FAMILY"] = r["MATERIAL_FAMILY"].ToString();

                                    rd["PESO_SPECIF_SUBFAMILY"] = System.Convert.ToDouble(r["PESO_SPECIF_SUBFAMILY"]);

                                    rd["COST_SUBFAMILY"] = System.Convert.ToDouble(r["COST_SUBFAMILY"]);

                                    // GEOMETRY is the exported geometry Id, and COEFF is the time
                                    // coefficient, which is 1 when the file had none.
                                    rd["GEOMETRY"] = System.Convert.ToInt32(r["GEOMETRY"]);

                                    rd["COEFF"] = System.Convert.ToDouble(r["COEFF"]);




                                    r["OK_SUBFAMILY"] = false;

                                    // The new record carries the family code in its
                                    // RecordMateriale and the geometry code in its
                                    // GeometriaMateriali, both set through RecordCodiceIntero
                                    // casts.
                                    RecordMaterialeDettagli rmd = new RecordMaterialeDettagli();

                                    ((RecordCodiceIntero)rmd.RecordMateriale).Codice = System.Convert.ToInt32(r["ID_FAMILY"]);

                                    ((RecordDescrizione)rmd).Descrizione = rd["NEW_MATERIAL_SUBFAMILY"].ToString();

                                    rmd.PesoSpecifico = System.Convert.ToDouble(r["PESO_SPECIF_SUBFAMILY"]);

                                    rmd.Costo = System.Convert.ToDouble(r["COST_SUBFAMILY"]);

                                    ((RecordCodiceIntero)rmd.GeometriaMateriali).Codice = System.Convert.ToInt32(r["GEOMETRY"]);

                                    // COEFF from the file becomes the record's
                                    // CoefficienteDiAggiornamentoTempoLav.
                                    rmd.CoefficienteDiAggiornamentoTempoLav = System.Convert.ToDouble(r["COEFF"]);

                                    // A null result is treated as a failed insert. The material
                                    // then keeps ID_SUBFAMILY 0 and OK_SUBFAMILY false.
                                    rmd = tabmatd.Insert(rmd);

                                    if (rmd != null)
                                    {
                                        r["ID_SUBFAMILY"] = ((RecordCodiceIntero)rmd).Codice;

                                        r["OK_SUBFAMILY"] = true;

                                        rd["ID_SUBFAMILY"] = ((RecordCodiceIntero)rmd).Codice;
                                    }

                                    // The cache row is added even when the insert fails, with
                                    // ID_SUBFAMILY 0, and is later flagged NOT_IMPORT.
                                    dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].Rows.Add(rd);
                                }
                            }
                            #endregion

                        }
                        #endregion
                    }
                }

                //Controllo Ciclo
                if (dst.Tables["P22_CICLO"] != null && dst.Tables["P22_CICLO"].Rows.Count > 0)
                {
                    // Process rows are visited in table order, which is file order, so the first
                    // occurrence of a description fills the cache.
                    foreach (System.Data.DataRow r in dst.Tables["P22_CICLO"].Rows)
                    {
                        bool processoInCache = false;
                        // Sized 5 so that slot numbers 1 to 4 index it directly. Index 0 is never
                        // touched.
                        bool[] formulaInCache = new bool[5];
                        #region ciclo parametrico
                        // Rows with any other TYPE are skipped here and keep their OK_PROCESS
                        // value.
                        if (r["TYPE"].ToString() == "P")
                        {
                            //Controlla lavorazioni 
                            #region Lavorazioni
                            if (System.Convert.ToInt32(r["CODEPARAMETRIC"]) == 0)
                            {
                                //Controlla se le lavorazioni sono gi√† state verificate
                                if (r["DESCRIPTION"].ToString().Length > 0)
                                {
                                    if (dst.Tables["P22_FASIP_USATE"] != null && dst.Tables["P22_FASIP_USATE"].Rows.Count > 0)
                                    {
                                        foreach (System.Data.DataRow r1 in dst.Tables["P22_FASIP_USATE"].Rows)
                                        {
                                            // An exact, case-sensitive comparison of the untrimmed
                                            // descriptions.
                                            if (r["DESCRIPTION"].ToString() == r1["DESCRIPTION"].ToString())
                                            {
                                                r["CODEPARAMETRIC"] = System.Convert.ToInt32(r1["CODEPARAMETRIC"]);

                                                // A cached 0 gives OK_PROCESS false. processoInCache
                                                // then blocks both the database lookup and the cache
                                                // insert for this row.
                                                r["OK_PROCESS"] = System.Convert.ToInt32(r1["CODEPARAMETRIC"]) > 0;

                                                processoInCache = true;

                                                break;
                                            }
                                        }
                                    }
                                }

                                //Controlla le lavorazioni comuni
                                if (!System.Convert.ToBoolean(r["OK_PROCESS"]) && !processoInCache)
                                {
                                    if (r["DESCRIPTION"].ToString().Length > 0)
                                    {
                                        // Clears the shared parametric table before each search,
                                        // so Count reflects only this description.
                                        tablavp.RemoveAll();

                                        tablavp.CreaCollezioneDescrizione(r["DESCRIPTION"].ToString());

                                        if (tablavp.Count > 0)
                                        {
                                            // ItemDescrizione retrieves the matching record by the
                                            // same description used in the search, and its Codice
                                            // becomes the process code.
                                            r["CODEPARAMETRIC"] = tablavp.ItemDescrizione(r["DESCRIPTION"].ToString()).Codice;

                                            rd1 = dst.Tables["P22_FASIP_USATE"].NewRow();

                                            rd1["CODEPARAMETRIC"] = System.Convert.ToInt32(r["CODEPARAMETRIC"]);

                                            rd1["DESCRIPTION"] = r["DESCRIPTION"].ToString();

                                            dst.Tables["P22_FASIP_USATE"].Rows.Add(rd1);

                                            r["OK_PROCESS"] = true;
                                        }
                                        else
                                        {
                                            r["OK_PROCESS"] = false;
                                        }
                                    }
                                }                                

                                //Inserisce le lavorazioni
                                #region Inserimento lavorazioni parametriche nuove
                                if (!System.Convert.ToBoolean(r["OK_PROCESS"]) && !processoInCache)
                                {
                                    // Parametric processes are never created. An unknown
                                    // description is cached with CODEPARAMETRIC 0, so the row
                                    // stays unresolved and its quotation is rejected below.
                                    if (r["DESCRIPTION"].ToString().Length > 0)
                                    {
                                        // The cache row keeps CODEPARAMETRIC at its default 0.
                                        // Every later process with the same description is
                                        // therefore resolved from the cache as unresolved, without
                                        // another query.
                                        rd1 = dst.Tables["P22_FASIP_USATE"].NewRow();

                                        rd1["DESCRIPTION"] = r["DESCRIPTION"].ToString();

                                        dst.Tables["P22_FASIP_USATE"].Rows.Add(rd1);

                                        r["OK_PROCESS"] = false;
                                    }
                                }
                                #endregion


                                //Controllo formule
                                if (System.Convert.ToBoolean(r["OK_PROCESS"]))
                                {

                                    
                                    //Controllo formula1
                                    #region Formula1
                                    if (System.Convert.ToInt32(r["FORMULA1"]) > 0)
                                    {
                                        // The cache is consulted only for a slot that has not been
                                        // resolved yet.
                                        if (!System.Convert.ToBoolean(r["OK_FORMULA1"]))
                                        {
                                            if (dst.Tables["P22_FORMULE_USATE"] != null && dst.Tables["P22_FORMULE_USATE"].Rows.Count > 0)
                                            {
                                                foreach (System.Data.DataRow r1 in dst.Tables["P22_FORMULE_USATE"].Rows)
                                                {
                                                    // The cache is keyed by the exported id. When a
                                                    // match is found, the slot is replaced by the
                                                    // database id. A cached 0 means the earlier lookup
                                                    // failed, and the slot then keeps the exported id
                                                    // and stays unresolved.
                                                    if (System.Convert.ToInt32(r["FORMULA1"]) == System.Convert.ToInt32(r1["NEWFORMULA"]))
                                                    {
                                                        if (System.Convert.ToInt32(r1["FORMULA"]) > 0)
                                                        {
                                                            // ImpostaFormula moves the slot and its value rows
                                                            // to the cached database id.
                                                            ImpostaFormula(r, 1, System.Convert.ToInt32(r1["FORMULA"]));

                                                            r["OK_FORMULA1"] = true;
                                                        }

                                                        // Set even when the cached id is 0, so a failed
                                                        // exported id is not sent to the lookup again.
                                                        formulaInCache[1] = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (!System.Convert.ToBoolean(r["OK_FORMULA1"]) && !formulaInCache[1])
                                        {
                                            // A formula without a name or calculation text is not
                                            // looked up, so the slot stays unresolved and rejects
                                            // its quotation.
                                            if (r["NAMEFORMULA1"].ToString().Length > 0 && r["CALCFORMULA1"].ToString().Length > 0)
                                            {

                                                // A new cache entry, keyed by the exported id
                                                // currently in FORMULA1.
                                                rd2 = dst.Tables["P22_FORMULE_USATE"].NewRow();

                                                rd2["NEWFORMULA"] = System.Convert.ToInt32(r["FORMULA1"]);

                                                rd2["DESCRIPTION"] = r["NAMEFORMULA1"].ToString();

                                                rd2["CALC"] = r["CALCFORMULA1"].ToString();

                                                // The calculation text is stored encrypted in the
                                                // export. It is decrypted before being compared
                                                // against the database together with the
                                                // description.
                                                rd2["FORMULA"] = tabformulemat.DammiIDFormula(rd2["DESCRIPTION"].ToString(),
                                                                                              ValtaVio.Funzioni.Cript3DES.DecryptString(rd2["CALC"].ToString()));

                                                // Worked example: slot 1 holds exported id 15 and
                                                // the lookup returns 42. ImpostaFormula rewrites
                                                // FORMULA1 and its value rows from 15 to 42, and the
                                                // cache row maps 15 to 42. A later process exporting
                                                // id 15 in any slot then resolves to 42 from the
                                                // cache.
                                                if (System.Convert.ToInt32(rd2["FORMULA"]) > 0)
                                                {
                                                    ImpostaFormula(r, 1, System.Convert.ToInt32(rd2["FORMULA"]));

                                                    r["OK_FORMULA1"] = true;

                                                    rd2["OK_FORMULA"] = true;
                                                }

                                                // The cache entry is stored whether or not a match
                                                // was found, so a failed id is not looked up again
                                                // in this run.
                                                dst.Tables["P22_FORMULE_USATE"].Rows.Add(rd2);

                                            }
                                        }
                                    }
                                    #endregion

                                    //Controllo formula 2
                                    #region Formula2
                                    if (System.Convert.ToInt32(r["FORMULA2"]) > 0)
                                    {
                                        // Slot 2 repeats the slot 1 procedure with its own columns
                                        // and formulaInCache[2]. Because the cache is shared, an
                                        // id resolved in slot 1 of any process is found here too.
                                        if (!System.Convert.ToBoolean(r["OK_FORMULA2"]))
                                        {
                                            if (dst.Tables["P22_FORMULE_USATE"] != null && dst.Tables["P22_FORMULE_USATE"].Rows.Count > 0)
                                            {
                                                foreach (System.Data.DataRow r1 in dst.Tables["P22_FORMULE_USATE"].Rows)
                                                {
                                                    if (System.Convert.ToInt32(r["FORMULA2"]) == System.Convert.ToInt32(r1["NEWFORMULA"]))
                                                    {
                                                        if (System.Convert.ToInt32(r1["FORMULA"]) > 0)
                                                        {
                                                            ImpostaFormula(r, 2, System.Convert.ToInt32(r1["FORMULA"]));

                                                            r["OK_FORMULA2"] = true;
                                                        }

                                                        formulaInCache[2] = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (!System.Convert.ToBoolean(r["OK_FORMULA2"]) && !formulaInCache[2])
                                        {
                                            if (r["NAMEFORMULA2"].ToString().Length > 0 && r["CALCFORMULA2"].ToString().Length > 0)
                                            {

                                                rd2 = dst.Tables["P22_FORMULE_USATE"].NewRow();

                                                rd2["NEWFORMULA"] = System.Convert.ToInt32(r["FORMULA2"]);

                                                rd2["DESCRIPTION"] = r["NAMEFORMULA2"].ToString();

                                                rd2["CALC"] = r["CALCFORMULA2"].ToString();

                                                rd2["FORMULA"] = tabformulemat.DammiIDFormula(rd2["DESCRIPTION"].ToString(),
                                                                                              ValtaVio.Funzioni.Cript3DES.DecryptString(rd2["CALC"].ToString()));

                                                if (System.Convert.ToInt32(rd2["FORMULA"]) > 0)
                                                {
                                                    ImpostaFormula(r, 2, System.Convert.ToInt32(rd2["FORMULA"]));

                                                    r["OK_FORMULA2"] = true;

                                                    rd2["OK_FORMULA"] = true;
                                                }

                                                dst.Tables["P22_FORMULE_USATE"].Rows.Add(rd2);

                                            }
                                        }
                                    }
                                    #endregion

                                    //Controllo formula 3
                                    #region Formula3
                                    if (System.Convert.ToInt32(r["FORMULA3"]) > 0)
                                    {
                                        // Slot 3 follows the same steps as slot 1, using its own
                                        // columns and formulaInCache[3].
                                        if (!System.Convert.ToBoolean(r["OK_FORMULA3"]))
                                        {
                                            if (dst.Tables["P22_FORMULE_USATE"] != null && dst.Tables["P22_FORMULE_USATE"].Rows.Count > 0)
                                            {
                                                foreach (System.Data.DataRow r1 in dst.Tables["P22_FORMULE_USATE"].Rows)
                                                {
                                                    if (System.Convert.ToInt32(r["FORMULA3"]) == System.Convert.ToInt32(r1["NEWFORMULA"]))
                                                    {
                                                        if (System.Convert.ToInt32(r1["FORMULA"]) > 0)
                                                        {
                                                            ImpostaFormula(r, 3, System.Convert.ToInt32(r1["FORMULA"]));

                                                            r["OK_FORMULA3"] = true;
                                                        }
                                                        formulaInCache[3] = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (!System.Convert.ToBoolean(r["OK_FORMULA3"]) && !formulaInCache[3])
                                        {
                                            if (r["NAMEFORMULA3"].ToString().Length > 0 && r["CALCFORMULA3"].ToString().Length > 0)
                                            {

                                                rd2 = dst.Tables["P22_FORMULE_USATE"].NewRow();

                                                rd2["NEWFORMULA"] = System.Convert.ToInt32(r["FORMULA3"]);

                                                rd2["DESCRIPTION"] = r["NAMEFORMULA3"].ToString();

                                                rd2["CALC"] = r["CALCFORMULA3"].ToString();

                                                rd2["FORMULA"] = tabformulemat.DammiIDFormula(rd2["DESCRIPTION"].ToString(),
                                                                                              ValtaVio.Funzioni.Cript3DES.DecryptString(rd2["CALC"].ToString()));

                                                if (System.Convert.ToInt32(rd2["FORMULA"]) > 0)
                                                {
                                                    ImpostaFormula(r, 3, System.Convert.ToInt32(rd2["FORMULA"]));

                                                    r["OK_FORMULA3"] = true;

                                                    rd2["OK_FORMULA"] = true;
                                                }

                                                dst.Tables["P22_FORMULE_USATE"].Rows.Add(rd2);

                                            }
                                        }
                                    }
                                    #endregion  
  
                                    //Controllo formula 4
                                    #region Formula4
                                    if (System.Convert.ToInt32(r["FORMULA4"]) > 0)
                                    {
                                        // Slot 4 follows the same steps as slot 1, using its own
                                        // columns and formulaInCache[4].
                                        if (!System.Convert.ToBoolean(r["OK_FORMULA4"]))
                                        {
                                            if (dst.Tables["P22_FORMULE_USATE"] != null && dst.Tables["P22_FORMULE_USATE"].Rows.Count > 0)
                                            {
                                                foreach (System.Data.DataRow r1 in dst.Tables["P22_FORMULE_USATE"].Rows)
                                                {
                                                    if (System.Convert.ToInt32(r["FORMULA4"]) == System.Convert.ToInt32(r1["NEWFORMULA"]))
                                                    {
                                                        if (System.Convert.ToInt32(r1["FORMULA"]) > 0)
                                                        {
                                                            ImpostaFormula(r, 4, System.Convert.ToInt32(r1["FORMULA"]));

                                                            r["OK_FORMULA4"] = true;
                                                        }

                                                        formulaInCache[4] = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (!System.Convert.ToBoolean(r["OK_FORMULA4"]) && !formulaInCache[4])
                                        {
                                            if (r["NAMEFORMULA4"].ToString().Length > 0 && r["CALCFORMULA4"].ToString().Length > 0)
                                            {

                                                rd2 = dst.Tables["P22_FORMULE_USATE"].NewRow();

                                                rd2["NEWFORMULA"] = System.Convert.ToInt32(r["FORMULA4"]);

                                                rd2["DESCRIPTION"] = r["NAMEFORMULA4"].ToString();

                                                rd2["CALC"] = r["CALCFORMULA4"].ToString();

                                                rd2["FORMULA"] = tabformulemat.DammiIDFormula(rd2["DESCRIPTION"].ToString(),
                                                                                              ValtaVio.Funzioni.Cript3DES.DecryptString(rd2["CALC"].ToString()));

                                                if (System.Convert.ToInt32(rd2["FORMULA"]) > 0)
                                                {
                                                    ImpostaFormula(r, 4, System.Convert.ToInt32(rd2["FORMULA"]));

                                                    r["OK_FORMULA4"] = true;

                                                    rd2["OK_FORMULA"] = true;
                                                }

                                                dst.Tables["P22_FORMULE_USATE"].Rows.Add(rd2);

                                            }
                                        }
                                    }
                                    #endregion        

                                }

                                //Aggiorna le tabelle delle formule
                                //Tabelle formule
                                if (System.Convert.ToBoolean(r["OK_PROCESS"]))
                                {
                                    // The process code is pushed into each formula value row.
                                    // Those rows were created with CODEPARAMETRIC 0 during Import.
                                    if (System.Convert.ToInt32(r["FORMULA1"]) > 0 && System.Convert.ToBoolean(r["OK_FORMULA1"]))
                                    {
                                        // FORMULA1 now holds the database id, and ImpostaFormula
                                        // moved the value rows to the same id, so this relation
                                        // returns them.
                                        rFormule = r.GetChildRows("RELAZIONECF1");

                                        if (rFormule != null && rFormule.Length > 0)
                                        {
                                            foreach (System.Data.DataRow r1 in rFormule)
                                            {
                                                // The related rows are filtered by slot number,
                                                // because the same formula id can occupy more than
                                                // one slot of a process.
                                                if (System.Convert.ToInt32(r1["NFORMULA"]) == 1)
                                                {
                                                    // The value rows were created with CODEPARAMETRIC 0.
                                                    // They receive the resolved process code here.
                                                    r1["CODEPARAMETRIC"] = System.Convert.ToInt32(r["CODEPARAMETRIC"]);
                                                }
                                            }
                                        }
                                    }

                                    if (System.Convert.ToInt32(r["FORMULA2"]) > 0 && System.Convert.ToBoolean(r["OK_FORMULA2"]))
                                    {
                                        // The same update for slot 2, again limited to rows whose
                                        // NFORMULA is 2.
                                        rFormule = r.GetChildRows("RELAZIONECF2");

                                        if (rFormule != null && rFormule.Length > 0)
                                        {
                                            foreach (System.Data.DataRow r1 in rFormule)
                                            {
                                                if (System.Convert.ToInt32(r1["NFORMULA"]) == 2)
                                                {
                                                    r1["CODEPARAMETRIC"] = System.Convert.ToInt32(r["CODEPARAMETRIC"]);
                                                }
                                            }
                                        }
                                    }

                                    if (System.Convert.ToInt32(r["FORMULA3"]) > 0 && System.Convert.ToBoolean(r["OK_FORMULA3"]))
                                    {
                                        rFormule = r.GetChildRows("RELAZIONECF3");

                                        if (rFormule != null && rFormule.Length > 0)
                                        {
                                            foreach (System.Data.DataRow r1 in rFormule)
                                            {
                                                if (System.Convert.ToInt32(r1["NFORMULA"]) == 3)
                                                {
                                                    r1["CODEPARAMETRIC"] = System.Convert.ToInt32(r["CODEPARAMETRIC"]);
                                                }
                                            }
                                        }
                                    }

                                    if (System.Convert.ToInt32(r["FORMULA4"]) > 0 && System.Convert.ToBoolean(r["OK_FORMULA4"]))
                                    {
                                        rFormule = r.GetChildRows("RELAZIONECF4");

                                        if (rFormule != null && rFormule.Length > 0)
                                        {
                                            foreach (System.Data.DataRow r1 in rFormule)
                                            {
                                                if (System.Convert.ToInt32(r1["NFORMULA"]) == 4)
                                                {
                                                    r1["CODEPARAMETRIC"] = System.Convert.ToInt32(r["CODEPARAMETRIC"]);
                                                }
                                            }
                                        }
                                    }
                                }

                                #region Riga sottofase
                                // The subrow is looked up only for resolved processes, because the
                                // value table is loaded by process code.
                                if (System.Convert.ToBoolean(r["OK_PROCESS"]))
                                {
                                    // The five input labels are passed in the order INPUT1 to
                                    // INPUT5.
                                    string[] vet = new string[5];

                                    vet[0] = r["INPUT1"].ToString();

                                    vet[1] = r["INPUT2"].ToString();

                                    vet[2] = r["INPUT3"].ToString();

                                    vet[3] = r["INPUT4"].ToString();

                                    vet[4] = r["INPUT5"].ToString();


                                    // Loads the value rows of this process code into the shared
                                    // value table before the search.
                                    tablavpv.CreaCollezione(System.Convert.ToInt32(r["CODEPARAMETRIC"]));

                                    // Element 4 of the returned array is taken as the subrow
                                    // number and truncated to an integer.
                                    double[] valori = tablavpv.CercaValori(vet, r["TYPEDATAINPUT"].ToString());

                                    // Convert.ToInt32 on a double rounds to the nearest integer,
                                    // with halves going to the even neighbour: 2.7 gives 3, 2.5
                                    // gives 2 and 3.5 gives 4. An array with fewer than five
                                    // elements makes the index throw IndexOutOfRangeException.
                                    r["SUBROW"] = System.Convert.ToInt32(valori[4]);
                                }
                                #endregion
                            }
                            #endregion
                        }
                        #endregion

                        #region Ciclo morfologico
                        // Only rows marked M enter this branch. Morphologic rows have no formulas
                        // or subrow to resolve.
                        if (r["TYPE"].ToString() == "M")
                        {
                            //Controlla lavorazioni 
                            #region Lavorazioni
                            if (System.Convert.ToInt32(r["CODEMORPHOLOGIC"]) == 0)
                            {
                                //Controlla se le lavorazioni sono gi√† state verificate
                                if (r["DESCRIPTION"].ToString().Length > 0)
                                {
                                    if (dst.Tables["P22_FASIM_USATE"] != null && dst.Tables["P22_FASIM_USATE"].Rows.Count > 0)
                                    {
                                        foreach (System.Data.DataRow r1 in dst.Tables["P22_FASIM_USATE"].Rows)
                                        {
                                            if (r["DESCRIPTION"].ToString() == r1["DESCRIPTION"].ToString())
                                            {
                                                // A cached 0 is copied, and because processoInCache
                                                // is set, neither the lookup nor the insert runs for
                                                // this row.
                                                r["CODEMORPHOLOGIC"] = System.Convert.ToInt32(r1["CODEMORPHOLOGIC"]);

                                                r["OK_PROCESS"] = System.Convert.ToInt32(r1["CODEMORPHOLOGIC"]) > 0;

                                                processoInCache = true;

                                                break;
                                            }
                                        }
                                    }
                                }

                                //Controlla le lavorazioni comuni
                                if (!System.Convert.ToBoolean(r["OK_PROCESS"]) && !processoInCache)
                                {
                                    if (r["DESCRIPTION"].ToString().Length > 0)
                                    {
                                        // AvviaDebug is turned on for the shared morphologic table
                                        // before each lookup, and it stays on for the insert.
                                        tablavm.AvviaDebug = true;

                                        tablavm.RemoveAll();

                                        tablavm.CreaCollezioneDescrizione(r["DESCRIPTION"].ToString());

                                        if (tablavm.Count > 0)
                                        {
                                            // The Codice of the record retrieved by the same
                                            // description.
                                            r["CODEMORPHOLOGIC"] = tablavm.ItemDescrizione(r["DESCRIPTION"].ToString()).Codice;

                                            rd1 = dst.Tables["P22_FASIM_USATE"].NewRow();

                                            rd1["CODEMORPHOLOGIC"] = System.Convert.ToInt32(r["CODEMORPHOLOGIC"]);

                                            rd1["DESCRIPTION"] = r["DESCRIPTION"].ToString();

                                            dst.Tables["P22_FASIM_USATE"].Rows.Add(rd1);

                                            r["OK_PROCESS"] = true;
                                        }
                                        else
                                        {
                                            r["OK_PROCESS"] = false;
                                        }
                                    }
                                }

                                //Inserisce le lavorazioni
                                #region Inserimento lavorazione morfologica
                                if (!System.Convert.ToBoolean(r["OK_PROCESS"]) && !processoInCache)
                                {
                                    // Unlike parametric processes, a missing morphologic process
                                    // is inserted using the cost, unit and calculation types from
                                    // the file.
                                    if (r["DESCRIPTION"].ToString().Length > 0)
                                    {
                                        // The cache row is built before the insert, so the
                                        // description is recorded even if the insert fails.
                                        rd1 = dst.Tables["P22_FASIM_USATE"].NewRow();

                                        rd1["DESCRIPTION"] = r["DESCRIPTION"].ToString();

                                        // INPUT1 holds the morphologic Input attribute read during
                                        // Import.
                                        rd1["INPUT"] = r["INPUT1"].ToString();

                                        rd1["UM"] = r["UM"].ToString();

                                        rd1["TYPECALCAREA"] = r["TYPECALCAREA"].ToString();

                                        rd1["TYPECALCWEIGHT"] = r["TYPECALCWEIGHT"].ToString();                                        

                                        rd1["STANDARDCOST"] = System.Convert.ToDouble(r["STANDARDCOST"]);

                                        r["OK_PROCESS"] = false;


                                        // A new morphologic record built from the row:
                                        // description, input label, unit code, standard cost and
                                        // the two calculation types.
                                        P22_Lavorazione_Morfo lm = new P22_Lavorazione_Morfo();

                                        ((RecordDescrizione)lm).Descrizione = r["DESCRIPTION"].ToString();

                                        lm.Labelinput1 = r["INPUT1"].ToString();

                                        // The unit is stored as the Codice of the record's UM
                                        // object, as a string.
                                        lm.UM.Codice      = r["UM"].ToString();

                                        lm.CostoStandard  = System.Convert.ToDouble(r["STANDARDCOST"]);

                                        lm.TipoCalcoloArea  = r["TYPECALCAREA"].ToString();

                                        lm.TipoCalcoloPeso = r["TYPECALCWEIGHT"].ToString();                                        

                                        // A null result is treated as a failed insert. The row
                                        // then keeps CODEMORPHOLOGIC 0 and OK_PROCESS false.
                                        lm = tablavm.Insert(lm);



                                        if (lm != null)
                                        {
                                            // The code produced by the insert, stored both in the
                                            // process row and in the cache row.
                                            r["CODEMORPHOLOGIC"] = lm.Codice;

                                            r["OK_PROCESS"] = true;

                                            rd1["CODEMORPHOLOGIC"] = lm.Codice;
                                        }

                                        // This cache row is also added when the insert fails,
                                        // leaving CODEMORPHOLOGIC at 0, and it is flagged
                                        // NOT_IMPORT below.
                                        dst.Tables["P22_FASIM_USATE"].Rows.Add(rd1);
                                    }
                                }
                                #endregion
                            }
                            #endregion                      
                        }
                        #endregion
                    }
                }


                //CONTROLLO RECORD
                #region CONTROLLO RECORD

                //Controllo fasi parametriche usate
                foreach (System.Data.DataRow r in dst.Tables["P22_FASIP_USATE"].Rows)
                {
                    // CaricaTabelle always creates these cache tables, so these loops have no null
                    // check. NOT_IMPORT only moves from false to true.
                    if (!System.Convert.ToBoolean(r["NOT_IMPORT"]))
                    {
                        if (System.Convert.ToInt32(r["CODEPARAMETRIC"]) == 0)
                        {
                            r["NOT_IMPORT"] = true;
                        }
                    }
                }

                //Controllo fasi morfologiche usate
                foreach (System.Data.DataRow r in dst.Tables["P22_FASIM_USATE"].Rows)
                {
                    // The same rule for morphologic entries: a code of 0 marks the description as
                    // not imported.
                    if (!System.Convert.ToBoolean(r["NOT_IMPORT"]))
                    {
                        if (System.Convert.ToInt32(r["CODEMORPHOLOGIC"]) == 0)
                        {
                            r["NOT_IMPORT"] = true;
                        }
                    }
                }

                //Controllo importazione materai famiglie
                foreach (System.Data.DataRow r in dst.Tables["P22_MATERIALI_USATI"].Rows)
                {
                    // Families with ID_FAMILY 0 are flagged, including entries whose database
                    // insert returned null.
                    if (!System.Convert.ToBoolean(r["NOT_IMPORT"]))
                    {
                        if (System.Convert.ToInt32(r["ID_FAMILY"]) == 0)
                        {
                            r["NOT_IMPORT"] = true;
                        }
                    }
                }

                //Controllo importazione materiali sottofamiglie
                foreach (System.Data.DataRow r in dst.Tables["P22_DETTAGLIO_MATERIALI_USATI"].Rows)
                {
                    // Subfamilies with ID_SUBFAMILY 0 are flagged in the same way.
                    if (!System.Convert.ToBoolean(r["NOT_IMPORT"]))
                    {
                        if (System.Convert.ToInt32(r["ID_SUBFAMILY"]) == 0)
                        {
                            r["NOT_IMPORT"] = true;
                        }
                    }
                }

                //Controllo importazione fasi parametriche
                if (dst.Tables["P22_CICLO"] != null && dst.Tables["P22_CICLO"].Rows.Count > 0)
                {
                    // The quotation is rejected when at least one of its parametric processes is
                    // unresolved. It is found by matching both ITEM and ID. Unresolved morphologic
                    // processes and materials do not reject it here.
                    foreach (System.Data.DataRow r in dst.Tables["P22_CICLO"].Rows)
                    {
                        // Example: a parametric process with an unknown description keeps
                        // OK_PROCESS false. The quotation with the same ITEM and ID then gets
                        // OK_RECORD false, even if all its other processes resolved.
                        if (r["TYPE"].ToString() == "P")
                        {
                            if (!System.Convert.ToBoolean(r["OK_PROCESS"]))
                            {
                                // A linear search over all quotations, repeated for each failing
                                // process row.
                                foreach (System.Data.DataRow r1 in dst.Tables["P22_PREVENTIVI"].Rows)
                                {
                                    // ID is compared as an integer and ITEM as a string, both
                                    // exactly. Both are needed because the same ITEM can appear in
                                    // quotations with different IDs.
                                    if (System.Convert.ToString(r["ITEM"]) == System.Convert.ToString(r1["ITEM"]) &&
                                        System.Convert.ToInt32(r["ID"]) == System.Convert.ToInt32(r1["ID"]))
                                    {
                                        // One matching quotation is enough, so the search stops
                                        // there.
                                        r1["OK_RECORD"] = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                //Controllo importazione formule
                if (dst.Tables["P22_CICLO"] != null && dst.Tables["P22_CICLO"].Rows.Count > 0)
                {
                    // A slot with an id but OK_FORMULAn false rejects the quotation. This applies
                    // whether the formula lookup failed or was never tried because the process was
                    // unresolved or the name or calc text was empty.
                    foreach (System.Data.DataRow r in dst.Tables["P22_CICLO"].Rows)
                    {
                        // Only slots with an id greater than 0 are checked. A slot at 0 has no
                        // exported formula.
                        if (r["TYPE"].ToString() == "P" && System.Convert.ToInt32(r["FORMULA1"]) > 0)
                        {
                            if (!System.Convert.ToBoolean(r["OK_FORMULA1"]))
                            {
                                foreach (System.Data.DataRow r1 in dst.Tables["P22_PREVENTIVI"].Rows)
                                {
                                    if (System.Convert.ToString(r["ITEM"]) == System.Convert.ToString(r1["ITEM"]) &&
                                        System.Convert.ToInt32(r["ID"]) == System.Convert.ToInt32(r1["ID"]))
                                    {
                                        r1["OK_RECORD"] = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (r["TYPE"].ToString() == "P" && System.Convert.ToInt32(r["FORMULA2"]) > 0)
                        {
                            // Slot 2 applies the same rule as slot 1.
                            if (!System.Convert.ToBoolean(r["OK_FORMULA2"]))
                            {
                                foreach (System.Data.DataRow r1 in dst.Tables["P22_PREVENTIVI"].Rows)
                                {
                                    if (System.Convert.ToString(r["ITEM"]) == System.Convert.ToString(r1["ITEM"]) &&
                                        System.Convert.ToInt32(r["ID"]) == System.Convert.ToInt32(r1["ID"]))
                                    {
                                        r1["OK_RECORD"] = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (r["TYPE"].ToString() == "P" && System.Convert.ToInt32(r["FORMULA3"]) > 0)
                        {
                            // Slot 3 applies the same rule as slot 1.
                            if (!System.Convert.ToBoolean(r["OK_FORMULA3"]))
                            {
                                foreach (System.Data.DataRow r1 in dst.Tables["P22_PREVENTIVI"].Rows)
                                {
                                    if (System.Convert.ToString(r["ITEM"]) == System.Convert.ToString(r1["ITEM"]) &&
                                        System.Convert.ToInt32(r["ID"]) == System.Convert.ToInt32(r1["ID"]))
                                    {
                                        r1["OK_RECORD"] = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (r["TYPE"].ToString() == "P" && System.Convert.ToInt32(r["FORMULA4"]) > 0)
                        {
                            // Slot 4 applies the same rule as slot 1.
                            if (!System.Convert.ToBoolean(r["OK_FORMULA4"]))
                            {
                                foreach (System.Data.DataRow r1 in dst.Tables["P22_PREVENTIVI"].Rows)
                                {
                                    if (System.Convert.ToString(r["ITEM"]) == System.Convert.ToString(r1["ITEM"]) &&
                                        System.Convert.ToInt32(r["ID"]) == System.Convert.ToInt32(r1["ID"]))
                                    {
                                        r1["OK_RECORD"] = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion

                // True only means the checks ran. The result of each quotation is in its OK_RECORD
                // flag.
                return true;
            }

            // Reached only when dst is null, which is the case until Import has run once.
            return false;
        }

        /// <summary>
        /// Sets formula slot n of a process row to a database id and moves its value rows along,
        /// so RELAZIONECFn keeps finding them.
        /// </summary>
        private void ImpostaFormula(System.Data.DataRow r, int n, int formula)
        {
            // The child rows are fetched through RELAZIONECFn while FORMULAn still holds the old
            // id. If the slot were written first, the relation would look for the new id and miss
            // the rows. Example: moving slot 2 from 15 to 42 finds the rows with FORMULA 15 and
            // NFORMULA 2, sets them to 42, and then FORMULA2 becomes 42. Only n from 1 to 4 names
            // an existing relation and column.
            foreach (System.Data.DataRow rf in r.GetChildRows("RELAZIONECF" + n))
            {
                // The relation also returns value rows of other slots that share the same id, so
                // only the rows of slot n are changed.
                if (System.Convert.ToInt32(rf["NFORMULA"]) == n)
                {
                    rf["FORMULA"] = formula;
                }
            }

            // Written last. After this, RELAZIONECFn finds the moved rows under the new id.
            r["FORMULA" + n] = formula;
        }
 
    }
}
