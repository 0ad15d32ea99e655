using System;

using System.Data.SqlClient;

using System.Windows.Forms;

using ValtaVio.Funzioni;


namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Brings the database schema up to date. Each row of matrice_comandi_sql is one version step:
    /// column 0 holds the version label and columns 1 to 10 hold up to ten SQL statements for that
    /// step. A step is applied only when VM.IsToUpdate says its label comes after the version
    /// reached so far. After each applied step, the version is written back to AMBIENTE under
    /// DBVERSION.
    /// </summary>
    public class AggiornaDatabaseBralarex
    {
        string versione = "1.8.0.0";
        /// <summary>
        /// This is the label of the last step in the matrix. It is set at the end of the version
        /// list in CreaMatrice, so it changes by itself when rows are added there.
        /// </summary>
        string ultimaVersioneDB = "";

        public string UltimaVersioneDB
        {
            get { return ultimaVersioneDB; }
        }

        /// <summary>
        /// Rows are versions and columns are statements. Rows must stay in ascending version order,
        /// because the update loop walks them top to bottom and carries the reached version
        /// forward.
        /// </summary>
        string[,] matrice_comandi_sql = null;

        VersioneBralarex VM = null;

        DatabaseBralarex DB = null;

        Tabelle.TabellaAmbiente Ambiente = null;



        /// <summary>
        /// Order matters here. CercaVersione creates Ambiente, which AggiornaDatabase later uses
        /// both to run the statements and to store DBVERSION, and it fixes the starting version
        /// before the matrix is built.
        /// </summary>
        public AggiornaDatabaseBralarex(DatabaseBralarex d)
        {
            DB = d;
            VM = new VersioneBralarex();
            CercaVersione();

            CreaMatrice();

        }
        private string CercaVersione()
        {
            Ambiente = new TabellaAmbiente(DB);
            Ambiente.CreaCollezione();
            try
            {
                // Trim removes padding stored with the value, so the string given to IsToUpdate
                // carries no surrounding spaces.
                versione = Ambiente.MyLista["DBVERSION"].ToString().Trim();
            }
            catch
            {

                versione = "1.8.0.0";
            }
            finally
            {
                
            }
            string risultato = "";

            risultato = versione;

            return risultato;
        }

        /// <summary>
        /// Fills the step matrix. To add a step, first grow the first dimension of the array, then
        /// give the new row a label higher than the last one. Keep each row at ten statements or
        /// fewer; a larger change continues on the next row, as LOTTI (rows 30 and 31) and
        /// VOTIANAGRAFICI (rows 59 to 61) do.
        /// </summary>
        private void CreaMatrice()
        {
            // 97 steps, each with 1 label column and 10 statement columns. A step numbered beyond
            // 96 would throw IndexOutOfRangeException here.
            matrice_comandi_sql = new string[97, 11];

            // Every cell starts as an empty string, so unused statement slots in a step hold ""
            // and never null when they are copied into the command batch.
            for (int j = 0; j < matrice_comandi_sql.GetLength(0); j++)
            {
                for (int k = 0; k < matrice_comandi_sql.GetLength(1); k++)
                {
                    matrice_comandi_sql[j, k] = "";
                }
            }
            matrice_comandi_sql[0, 0] = "1.8.20.0"; matrice_comandi_sql[1, 0] = "1.8.20.1"; matrice_comandi_sql[2, 0] = "1.8.21.0"; matrice_comandi_sql[3, 0] = "1.8.21.1"; matrice_comandi_sql[4, 0] = "1.8.21.2"; matrice_comandi_sql[5, 0] = "1.8.21.3"; matrice_comandi_sql[6, 0] = "1.8.21.4"; matrice_comandi_sql[7, 0] = "1.8.21.5"; matrice_comandi_sql[8, 0] = "1.8.21.6"; matrice_comandi_sql[9, 0] = "1.8.21.7"; matrice_comandi_sql[10, 0] = "1.8.21.8"; matrice_comandi_sql[11, 0] = "1.8.21.9";
            matrice_comandi_sql[12, 0] = "1.8.22.0"; matrice_comandi_sql[13, 0] = "1.8.22.1"; matrice_comandi_sql[14, 0] = "1.8.22.2"; matrice_comandi_sql[15, 0] = "1.8.22.3"; matrice_comandi_sql[16, 0] = "1.8.22.5";
            matrice_comandi_sql[17, 0] = "1.8.22.6"; matrice_comandi_sql[18, 0] = "1.8.22.7"; matrice_comandi_sql[19, 0] = "1.8.22.8"; matrice_comandi_sql[20, 0] = "1.8.22.9"; matrice_comandi_sql[21, 0] = "1.8.22.10"; matrice_comandi_sql[22, 0] = "1.8.22.11"; matrice_comandi_sql[23, 0] = "1.8.22.12";
            matrice_comandi_sql[24, 0] = "1.8.22.13"; matrice_comandi_sql[25, 0] = "1.8.22.14"; matrice_comandi_sql[26, 0] = "1.8.22.15"; matrice_comandi_sql[27, 0] = "1.8.22.16"; matrice_comandi_sql[28, 0] = "1.8.22.17";
            matrice_comandi_sql[29, 0] = "1.8.22.18"; matrice_comandi_sql[30, 0] = "1.8.22.19"; matrice_comandi_sql[31, 0] = "1.8.22.20"; matrice_comandi_sql[32, 0] = "1.8.22.21"; matrice_comandi_sql[33, 0] = "1.8.22.22"; matrice_comandi_sql[34, 0] = "1.8.22.23"; matrice_comandi_sql[35, 0] = "1.8.22.24";
            matrice_comandi_sql[36, 0] = "1.8.22.25"; matrice_comandi_sql[37, 0] = "1.8.22.26"; matrice_comandi_sql[38, 0] = "1.8.22.27"; matrice_comandi_sql[39, 0] = "1.8.22.28"; matrice_comandi_sql[40, 0] = "1.8.22.29";
            matrice_comandi_sql[41, 0] = "1.8.22.30"; matrice_comandi_sql[42, 0] = "1.8.22.31"; matrice_comandi_sql[43, 0] = "1.8.22.32"; matrice_comandi_sql[44, 0] = "1.8.22.33"; matrice_comandi_sql[45, 0] = "1.8.22.34"; matrice_comandi_sql[46, 0] = "1.8.22.35"; matrice_comandi_sql[47, 0] = "1.8.22.36";
            matrice_comandi_sql[48, 0] = "1.8.22.37";
            matrice_comandi_sql[49, 0] = "1.8.23.0";
            matrice_comandi_sql[50, 0] = "1.8.23.1";
            matrice_comandi_sql[51, 0] = "1.8.23.2";
            matrice_comandi_sql[52, 0] = "1.8.24.0";
            matrice_comandi_sql[53, 0] = "1.8.24.1";
            matrice_comandi_sql[54, 0] = "1.8.24.2";
            matrice_comandi_sql[55, 0] = "1.8.24.3";
            matrice_comandi_sql[56, 0] = "1.8.24.4";
            matrice_comandi_sql[57, 0] = "1.8.24.5";
            matrice_comandi_sql[58, 0] = "1.8.24.6";
            matrice_comandi_sql[59, 0] = "1.8.24.7";
            matrice_comandi_sql[60, 0] = "1.8.24.8";
            matrice_comandi_sql[61, 0] = "1.8.24.9";
            matrice_comandi_sql[62, 0] = "1.8.25.0";
            matrice_comandi_sql[63, 0] = "1.8.25.1";
            matrice_comandi_sql[64, 0] = "1.8.25.2";
            matrice_comandi_sql[65, 0] = "1.8.25.3";
            matrice_comandi_sql[66, 0] = "1.8.25.4";
            matrice_comandi_sql[67, 0] = "1.8.25.5";
            matrice_comandi_sql[68, 0] = "1.8.25.6";
            matrice_comandi_sql[69, 0] = "1.8.25.7";
            matrice_comandi_sql[70, 0] = "1.8.25.8";
            matrice_comandi_sql[71, 0] = "1.8.25.9";
            matrice_comandi_sql[72, 0] = "1.8.25.10";
            matrice_comandi_sql[73, 0] = "1.8.25.11";
            matrice_comandi_sql[74, 0] = "1.8.25.12";
            matrice_comandi_sql[75, 0] = "1.8.25.13";
            matrice_comandi_sql[76, 0] = "1.8.25.14";
            matrice_comandi_sql[77, 0] = "1.8.25.15";
            matrice_comandi_sql[78, 0] = "1.8.25.16";
            matrice_comandi_sql[79, 0] = "1.8.25.17";
            matrice_comandi_sql[80, 0] = "1.8.25.18";
            matrice_comandi_sql[81, 0] = "1.8.25.19";
            matrice_comandi_sql[82, 0] = "1.8.25.20";
            matrice_comandi_sql[83, 0] = "1.8.25.21";
            matrice_comandi_sql[84, 0] = "1.8.25.22";
            // This label is written with two digits in the last part. How it compares with its
            // neighbours depends entirely on VM.IsToUpdate.
            matrice_comandi_sql[85, 0] = "1.8.26.00";
            matrice_comandi_sql[86, 0] = "1.8.26.1";
            matrice_comandi_sql[87, 0] = "1.8.26.2";
            matrice_comandi_sql[88, 0] = "1.8.26.3";
            matrice_comandi_sql[89, 0] = "1.8.26.4";
            matrice_comandi_sql[90, 0] = "1.8.26.5";
            matrice_comandi_sql[91, 0] = "1.8.26.6";
            matrice_comandi_sql[92, 0] = "1.8.26.7";
            matrice_comandi_sql[93, 0] = "1.8.26.8";
            matrice_comandi_sql[94, 0] = "1.8.26.9";
            matrice_comandi_sql[95, 0] = "1.8.26.10";
            matrice_comandi_sql[96, 0] = "1.8.26.11";
            // Taken from the last row, so it must stay as the last assignment after the label
            // list.
            ultimaVersioneDB = matrice_comandi_sql[96, 0];

            // This is the usual three-statement pattern for a new column: add the column, attach a
            // default constraint, then set the value on existing rows. The update is needed
            // because existing rows get NULL in the new column, and the default applies only to
            // future inserts.
            matrice_comandi_sql[0, 1] = SqlBralarex.AlterTableCharSqlServer("P22_LAVORAZIONI","PATHIMAGE",500);
            matrice_comandi_sql[0, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_LAVORAZIONI", "PATHIMAGE", "");
            matrice_comandi_sql[0, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_LAVORAZIONI", "PATHIMAGE","");

            matrice_comandi_sql[1, 1] = SqlBralarex.AlterTableCharSqlServer("P22_ARTICOLI", "ERPCODE", 25);
            matrice_comandi_sql[1, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_ARTICOLI", "ERPCODE", "");
            matrice_comandi_sql[1, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_ARTICOLI", "ERPCODE", "");

            // The table is created without keys. The primary key, the unique CONTA index and the
            // UTENTE default are added in the next step (row 3), so that step depends on this one
            // having run.
            matrice_comandi_sql[2, 1] = "CREATE TABLE P22_CDL "
                +" ("
                +" CODICE [varchar] (5) COLLATE Latin1_General_CI_AS NOT NULL ,"
                +" DESCRIZIONE [varchar] (50) COLLATE Latin1_General_CI_AS NULL ,"
                +" UTENTE [int] NOT NULL , "
                +" CONTA [int] NOT NULL ,"
                +" CODICEERPS [varchar] (20) COLLATE Latin1_General_CI_AS NULL,"
                +" CODICEERPI [int] NULL "
                +" ) ON [PRIMARY] ";
            matrice_comandi_sql[3, 1] = SqlBralarex.AlterTablePrimaryKey1("P22_CDL", "CODICE");

            matrice_comandi_sql[3, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("P22_CDL");
            matrice_comandi_sql[3, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("P22_CDL");

            matrice_comandi_sql[4, 1] = SqlBralarex.AlterTableCharSqlServer("P22_LAVORAZIONI", "CDL", 5);
            matrice_comandi_sql[4, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_LAVORAZIONI", "CDL", "");
            matrice_comandi_sql[4, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_LAVORAZIONI", "CDL", "");

            // This recomputes RFPVG3 on every row of RIGFA00F from RFPZLC multiplied by RFCOEF. It
            // has no WHERE clause.
            matrice_comandi_sql[5 , 1] = "UPDATE RIGFA00F SET RFPVG3 = (RFPZLC * RFCOEF)";

            matrice_comandi_sql[6, 1] = SqlBralarex.AlterTableCharSqlServer("ORDPROTEST", "PEZZOFUORI", 1);
            matrice_comandi_sql[6, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("ORDPROTEST", "PEZZOFUORI", "");
            matrice_comandi_sql[6, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("ORDPROTEST", "PEZZOFUORI", "");

            // These views count how many P22_CICLO phases use each CODICELAV, and each
            // CODICELAV/RIGAVAL pair. Zero and NULL codes are left out.
            matrice_comandi_sql[7, 1] = "CREATE VIEW P22_LAVINUSO "
                +" AS "
                +" ( "
                +" SELECT CODICELAV, COUNT(CODICELAV) AS C FROM P22_CICLO "
                +" WHERE CODICELAV > 0 AND CODICELAV IS NOT NULL "
                +" GROUP BY CODICELAV "
                +" )";

            matrice_comandi_sql[7, 2] = "CREATE VIEW P22_LAVVALUEINUSO "
                + " AS "
                + " ( "
                + " SELECT CODICELAV, RIGAVAL, COUNT(CODICELAV) AS C FROM P22_CICLO "
				+ " WHERE " 
                + " CODICELAV > 0 AND CODICELAV IS NOT NULL AND "
				+ " RIGAVAL > 0 AND RIGAVAL IS NOT NULL "
                + " GROUP BY CODICELAV,RIGAVAL "
                + " )";


            matrice_comandi_sql[8, 1] = SqlBralarex.AlterTableCharSqlServer("LISTINI", "NOTE", 200);
            matrice_comandi_sql[8, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("LISTINI", "NOTE", "");
            matrice_comandi_sql[8, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("LISTINI", "NOTE", "");


            // Counts P22_MATERIALI_M20 rows per family and subclass pair, only where both values
            // are positive.
            matrice_comandi_sql[9, 1] = "CREATE VIEW P22_MATERIALIINUSO "
                +" AS "
                +" ( "
                + " SELECT IDFAMIGLIA, IDSOTTOCLASSE, COUNT(CONTA) AS C FROM P22_MATERIALI_M20 "
                + " WHERE "
                + " IDFAMIGLIA > 0 AND IDFAMIGLIA IS NOT NULL AND "
                + " IDSOTTOCLASSE > 0 AND IDSOTTOCLASSE IS NOT NULL "
                + " GROUP BY IDFAMIGLIA,IDSOTTOCLASSE "
                + " )";

            matrice_comandi_sql[9, 2] = SqlBralarex.AlterTableINTSqlServer("MK02_MATERIALIDETTAGLI", "IDGEOMETRIA");
            matrice_comandi_sql[9, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("MK02_MATERIALIDETTAGLI", "IDGEOMETRIA",0);
            matrice_comandi_sql[9, 4] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK02_MATERIALIDETTAGLI", "IDGEOMETRIA",0);

            matrice_comandi_sql[9, 5] = SqlBralarex.AlterTableFloatSqlServer("MK02_MATERIALIDETTAGLI", "COSTOAREA");
            matrice_comandi_sql[9, 6] = SqlBralarex.AlterTableConstraintFloatSqlServer("MK02_MATERIALIDETTAGLI", "COSTOAREA",0);
            matrice_comandi_sql[9, 7] = SqlBralarex.UpdateTableConstraintFloatSqlServer("MK02_MATERIALIDETTAGLI", "COSTOAREA",0);

            matrice_comandi_sql[9, 8] = SqlBralarex.AlterTableFloatSqlServer("MK02_MATERIALIDETTAGLI", "COSTOLUNGH");
            matrice_comandi_sql[9, 9] = SqlBralarex.AlterTableConstraintFloatSqlServer("MK02_MATERIALIDETTAGLI", "COSTOLUNGH", 0);
            matrice_comandi_sql[9, 10] = SqlBralarex.UpdateTableConstraintFloatSqlServer("MK02_MATERIALIDETTAGLI", "COSTOLUNGH", 0);

            matrice_comandi_sql[10, 1] = SqlBralarex.AlterTableFloatSqlServer("MK01_MATERIALI", "COSTOAREA");
            matrice_comandi_sql[10, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("MK01_MATERIALI", "COSTOAREA", 0);
            matrice_comandi_sql[10, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("MK01_MATERIALI", "COSTOAREA", 0);

            matrice_comandi_sql[10, 4] = SqlBralarex.AlterTableFloatSqlServer("MK01_MATERIALI", "COSTOLUNGH");
            matrice_comandi_sql[10, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("MK01_MATERIALI", "COSTOLUNGH", 0);
            matrice_comandi_sql[10, 6] = SqlBralarex.UpdateTableConstraintFloatSqlServer("MK01_MATERIALI", "COSTOLUNGH", 0);

            matrice_comandi_sql[11, 1] = "CREATE VIEW P22_LAVMORFOINUSO "
                +" AS "
                +" ( "
                +" SELECT CODICELAVMORFO, COUNT(CODICELAVMORFO) AS C FROM P22_CICLO "
                +" WHERE CODICELAVMORFO > 0 AND CODICELAVMORFO IS NOT NULL "
                +" GROUP BY CODICELAVMORFO "
                +" )";

            // Seed row for the material type list, inserted with ID 5 and CONTA 5.
            matrice_comandi_sql[11, 2] = "INSERT INTO P22_TIPOMATERIALI_M20 "
                +" (ID,TIPO,DATACREAZIONE,CONTA) "
                +" VALUES " 
                +" (5,'HEXAGON',20120616,5)";

            // These statements only add CODICECONTO to seven document tables. No default or
            // fill-in follows, so existing rows keep NULL there.
            matrice_comandi_sql[12, 1] = SqlBralarex.AlterTableCharSqlServer("RIGFA00F", "CODICECONTO", 20);
            matrice_comandi_sql[12, 2] = SqlBralarex.AlterTableCharSqlServer("RIGCL00F", "CODICECONTO", 20);
            matrice_comandi_sql[12, 3] = SqlBralarex.AlterTableCharSqlServer("PREVCLIRIGHE", "CODICECONTO", 20);
            matrice_comandi_sql[12, 4] = SqlBralarex.AlterTableCharSqlServer("PREVACQRIGHE", "CODICECONTO", 20);
            matrice_comandi_sql[12, 5] = SqlBralarex.AlterTableCharSqlServer("ORDACQRIGHE", "CODICECONTO", 20);
            matrice_comandi_sql[12, 6] = SqlBralarex.AlterTableCharSqlServer("ORDPRORIGHE", "CODICECONTO", 20);
            matrice_comandi_sql[12, 7] = SqlBralarex.AlterTableCharSqlServer("MGMOV00F", "CODICECONTO", 20);



            matrice_comandi_sql[13, 1] = SqlBralarex.AlterTableINTSqlServer("PRIMANOTA", "DATAEXPORT");
            matrice_comandi_sql[13, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("PRIMANOTA", "DATAEXPORT", 0);
            matrice_comandi_sql[13, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("PRIMANOTA", "DATAEXPORT", 0);
            matrice_comandi_sql[13, 4] = SqlBralarex.AlterTableINTSqlServer("PRIMANOTAIVA", "DATAEXPORT");
            matrice_comandi_sql[13, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("PRIMANOTAIVA", "DATAEXPORT", 0);
            matrice_comandi_sql[13, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("PRIMANOTAIVA", "DATAEXPORT", 0);


            matrice_comandi_sql[14, 1] = SqlBralarex.AlterTableINTSqlServer("PDCMEK", "INDDAAV");
            matrice_comandi_sql[14, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("PDCMEK", "INDDAAV", 0);
            matrice_comandi_sql[14, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("PDCMEK", "INDDAAV", 0);

            matrice_comandi_sql[14, 4] = SqlBralarex.AlterTableINTSqlServer("PDCMEK", "INDCOSVEND");
            matrice_comandi_sql[14, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("PDCMEK", "INDCOSVEND", 0);
            matrice_comandi_sql[14, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("PDCMEK", "INDCOSVEND", 0);

            matrice_comandi_sql[14, 7] = SqlBralarex.AlterTableFloatSqlServer("PDCMEK", "PERCINDETRA");
            matrice_comandi_sql[14, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("PDCMEK", "PERCINDETRA", 0);
            matrice_comandi_sql[14, 9] = SqlBralarex.UpdateTableConstraintFloatSqlServer("PDCMEK", "PERCINDETRA", 0);

            matrice_comandi_sql[15, 1] = SqlBralarex.AlterTableINTSqlServer("PDCMEK", "FLGVALUTAEST");
            matrice_comandi_sql[15, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("PDCMEK", "FLGVALUTAEST", 0);
            matrice_comandi_sql[15, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("PDCMEK", "FLGVALUTAEST", 0);

            matrice_comandi_sql[15, 4] = SqlBralarex.AlterTableINTSqlServer("PDCMEK", "FLGRARP");
            matrice_comandi_sql[15, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("PDCMEK", "FLGRARP", 0);
            matrice_comandi_sql[15, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("PDCMEK", "FLGRARP", 0);

            matrice_comandi_sql[15, 7] = SqlBralarex.AlterTableFloatSqlServer("PDCMEK", "PERCINDEDUC");
            matrice_comandi_sql[15, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("PDCMEK", "PERCINDEDUC", 0);
            matrice_comandi_sql[15, 9] = SqlBralarex.UpdateTableConstraintFloatSqlServer("PDCMEK", "PERCINDEDUC", 0);

            matrice_comandi_sql[16, 1] = SqlBralarex.AlterTableINTSqlServer("PDCMEK", "FLGGESEC");
            matrice_comandi_sql[16, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("PDCMEK", "FLGGESEC", 0);
            matrice_comandi_sql[16, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("PDCMEK", "FLGGESEC", 0);

            matrice_comandi_sql[16, 4] = SqlBralarex.AlterTableINTSqlServer("PDCMEK", "FLGGESPOR");
            matrice_comandi_sql[16, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("PDCMEK", "FLGGESPOR", 0);
            matrice_comandi_sql[16, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("PDCMEK", "FLGGESPOR", 0);


            // The three columns get non-empty defaults (C, N and T). The update step copies these
            // letters into every existing row.
            matrice_comandi_sql[17, 1] = SqlBralarex.AlterTableCharSqlServer("P22_LAVORAZIONI", "TIPODATIINPUT", 1);
            matrice_comandi_sql[17, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_LAVORAZIONI", "TIPODATIINPUT", "C");
            matrice_comandi_sql[17, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_LAVORAZIONI", "TIPODATIINPUT", "C");


            matrice_comandi_sql[17, 4] = SqlBralarex.AlterTableCharSqlServer("P22_LAVORAZIONI_MORFO1", "TIPOPESO", 2);
            matrice_comandi_sql[17, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_LAVORAZIONI_MORFO1", "TIPOPESO", "N");
            matrice_comandi_sql[17, 6] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_LAVORAZIONI_MORFO1", "TIPOPESO", "N");

            matrice_comandi_sql[17, 7] = SqlBralarex.AlterTableCharSqlServer("P22_LAVORAZIONI_MORFO1", "TIPOAREA", 2);
            matrice_comandi_sql[17, 8] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_LAVORAZIONI_MORFO1", "TIPOAREA", "T");
            matrice_comandi_sql[17, 9] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_LAVORAZIONI_MORFO1", "TIPOAREA", "T");

            matrice_comandi_sql[18, 1] = SqlBralarex.AlterTableINTSqlServer("ANART00F", "DATAEXPORT");
            matrice_comandi_sql[18, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ANART00F", "DATAEXPORT", 0);
            matrice_comandi_sql[18, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANART00F", "DATAEXPORT", 0);

            matrice_comandi_sql[18, 4] = SqlBralarex.AlterTableINTSqlServer("MK07_ARTICOLI", "DATAEXPORT");
            matrice_comandi_sql[18, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MK07_ARTICOLI", "DATAEXPORT", 0);
            matrice_comandi_sql[18, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK07_ARTICOLI", "DATAEXPORT", 0);


            matrice_comandi_sql[18, 7] = SqlBralarex.AlterTableINTSqlServer("ANART00F", "DATAIMPORT");
            matrice_comandi_sql[18, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("ANART00F", "DATAIMPORT", 0);
            matrice_comandi_sql[18, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANART00F", "DATAIMPORT", 0);

            // DITTA on ARTICOLI2 is set up across three steps: the column is added here, its
            // default (1) comes in row 19, and existing rows are set to 1 in row 20. The steps
            // only work in this order.
            matrice_comandi_sql[18, 10] = SqlBralarex.AlterTableINTSqlServer("ARTICOLI2", "DITTA");

            matrice_comandi_sql[19, 1] = SqlBralarex.AlterTableINTSqlServer("ARTICOLI2", "DATAEXPORT");
            matrice_comandi_sql[19, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ARTICOLI2", "DATAEXPORT", 0);
            matrice_comandi_sql[19, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ARTICOLI2", "DATAEXPORT", 0);

            matrice_comandi_sql[19, 4] = SqlBralarex.AlterTableINTSqlServer("MAGAZ00F", "DATAEXPORT");
            matrice_comandi_sql[19, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MAGAZ00F", "DATAEXPORT", 0);
            matrice_comandi_sql[19, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MAGAZ00F", "DATAEXPORT", 0);


            matrice_comandi_sql[19, 7] = SqlBralarex.AlterTableINTSqlServer("MK07_ARTICOLI", "DATAIMPORT");
            matrice_comandi_sql[19, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("MK07_ARTICOLI", "DATAIMPORT", 0);
            matrice_comandi_sql[19, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK07_ARTICOLI", "DATAIMPORT", 0);
            matrice_comandi_sql[19, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("ARTICOLI2", "DITTA", 1);

            matrice_comandi_sql[20, 1] = SqlBralarex.AlterTableINTSqlServer("CONVERSIONEUM", "DATAEXPORT");
            matrice_comandi_sql[20, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("CONVERSIONEUM", "DATAEXPORT", 0);
            matrice_comandi_sql[20, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("CONVERSIONEUM", "DATAEXPORT", 0);

            matrice_comandi_sql[20, 4] = SqlBralarex.AlterTableINTSqlServer("MAGAZ00F", "DATAIMPORT");
            matrice_comandi_sql[20, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MAGAZ00F", "DATAIMPORT", 0);
            matrice_comandi_sql[20, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MAGAZ00F", "DATAIMPORT", 0);

            matrice_comandi_sql[20, 7] = SqlBralarex.AlterTableINTSqlServer("ARTICOLI2", "DATAIMPORT");
            matrice_comandi_sql[20, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("ARTICOLI2", "DATAIMPORT", 0);
            matrice_comandi_sql[20, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("ARTICOLI2", "DATAIMPORT", 0);
            matrice_comandi_sql[20, 10] = SqlBralarex.UpdateTableConstraintINTSqlServer("ARTICOLI2", "DITTA", 1);

            matrice_comandi_sql[21, 1] = SqlBralarex.AlterTableINTSqlServer("CONVERSIONEUM", "DATAIMPORT");
            matrice_comandi_sql[21, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("CONVERSIONEUM", "DATAIMPORT", 0);
            matrice_comandi_sql[21, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("CONVERSIONEUM", "DATAIMPORT", 0);

            matrice_comandi_sql[21, 4] = SqlBralarex.AlterTableINTSqlServer("MAGAZ00F", "DATACREAZIONE");
            matrice_comandi_sql[21, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MAGAZ00F", "DATACREAZIONE", 0);
            matrice_comandi_sql[21, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MAGAZ00F", "DATACREAZIONE", 0);

            matrice_comandi_sql[21, 7] = SqlBralarex.AlterTableINTSqlServer("CONVERSIONEUM", "DATACREAZIONE");
            matrice_comandi_sql[21, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("CONVERSIONEUM", "DATACREAZIONE", 0);
            matrice_comandi_sql[21, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("CONVERSIONEUM", "DATACREAZIONE", 0);

            matrice_comandi_sql[22, 1] = SqlBralarex.AlterTableINTSqlServer("ANART00F", "DITTA");
            matrice_comandi_sql[22, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ANART00F", "DITTA",1);
            matrice_comandi_sql[22, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANART00F", "DITTA", 1);

            matrice_comandi_sql[22, 4] = SqlBralarex.AlterTableINTSqlServer("MAGAZ00F", "DATAMODIFICA");
            matrice_comandi_sql[22, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MAGAZ00F", "DATAMODIFICA", 0);
            matrice_comandi_sql[22, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MAGAZ00F", "DATAMODIFICA", 0);

            matrice_comandi_sql[22, 7] = SqlBralarex.AlterTableINTSqlServer("CONVERSIONEUM", "DATAMODIFICA");
            matrice_comandi_sql[22, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("CONVERSIONEUM", "DATAMODIFICA", 0);
            matrice_comandi_sql[22, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("CONVERSIONEUM", "DATAMODIFICA", 0);

            matrice_comandi_sql[23, 1] = SqlBralarex.AlterTableINTSqlServer("MK07_ARTICOLI", "DITTA");
            matrice_comandi_sql[23, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("MK07_ARTICOLI", "DITTA", 1);
            matrice_comandi_sql[23, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK07_ARTICOLI", "DITTA", 1);

            matrice_comandi_sql[23, 4] = SqlBralarex.AlterTableINTSqlServer("MAGAZ00F", "DITTA");
            matrice_comandi_sql[23, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MAGAZ00F", "DITTA", 1);
            matrice_comandi_sql[23, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MAGAZ00F", "DITTA", 1);

            matrice_comandi_sql[23, 7] = SqlBralarex.AlterTableINTSqlServer("CONVERSIONEUM", "DITTA");
            matrice_comandi_sql[23, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("CONVERSIONEUM", "DITTA", 1);
            matrice_comandi_sql[23, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("CONVERSIONEUM", "DITTA", 1);

            matrice_comandi_sql[24, 1] = SqlBralarex.AlterTableINTSqlServer("ANAGR00J", "DATAEXPORT");
            matrice_comandi_sql[24, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ANAGR00J", "DATAEXPORT", 0);
            matrice_comandi_sql[24, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANAGR00J", "DATAEXPORT", 0);

            matrice_comandi_sql[24, 4] = SqlBralarex.AlterTableINTSqlServer("MK01_ANAGRAFICI", "DATAEXPORT");
            matrice_comandi_sql[24, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MK01_ANAGRAFICI", "DATAEXPORT", 0);
            matrice_comandi_sql[24, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK01_ANAGRAFICI", "DATAEXPORT", 0);


            matrice_comandi_sql[24, 7] = SqlBralarex.AlterTableINTSqlServer("ANAGR00J", "DATAIMPORT");
            matrice_comandi_sql[24, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("ANAGR00J", "DATAIMPORT", 0);
            matrice_comandi_sql[24, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANAGR00J", "DATAIMPORT", 0);

            // DITTA on ANAGRAFICI2 follows the same split: the column is added here, the default
            // comes in row 25, and existing rows are filled in row 26.
            matrice_comandi_sql[24, 10] = SqlBralarex.AlterTableINTSqlServer("ANAGRAFICI2", "DITTA");

            matrice_comandi_sql[25, 1] = SqlBralarex.AlterTableINTSqlServer("ANAGRAFICI2", "DATAEXPORT");
            matrice_comandi_sql[25, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ANAGRAFICI2", "DATAEXPORT", 0);
            matrice_comandi_sql[25, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANAGRAFICI2", "DATAEXPORT", 0);

            matrice_comandi_sql[25, 4] = SqlBralarex.AlterTableINTSqlServer("MK01_ANAGRAFICI", "DITTA");
            matrice_comandi_sql[25, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MK01_ANAGRAFICI", "DITTA", 1);
            matrice_comandi_sql[25, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK01_ANAGRAFICI", "DITTA", 1);

            matrice_comandi_sql[25, 7] = SqlBralarex.AlterTableINTSqlServer("MK01_ANAGRAFICI", "DATAIMPORT");
            matrice_comandi_sql[25, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("MK01_ANAGRAFICI", "DATAIMPORT", 0);
            matrice_comandi_sql[25, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("MK01_ANAGRAFICI", "DATAIMPORT", 0);

            matrice_comandi_sql[25, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("ANAGRAFICI2", "DITTA", 1);

            matrice_comandi_sql[26, 1] = SqlBralarex.AlterTableINTSqlServer("ANAGR00J", "DITTA");
            matrice_comandi_sql[26, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ANAGR00J", "DITTA", 1);
            matrice_comandi_sql[26, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANAGR00J", "DITTA", 1);

            matrice_comandi_sql[26, 4] = SqlBralarex.AlterTableINTSqlServer("ANAGRAFICI2", "DATAIMPORT");
            matrice_comandi_sql[26, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("ANAGRAFICI2", "DATAIMPORT", 0);
            matrice_comandi_sql[26, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANAGRAFICI2", "DATAIMPORT", 0);

            matrice_comandi_sql[26, 7] = SqlBralarex.UpdateTableConstraintINTSqlServer("ANAGRAFICI2", "DITTA", 1);

            matrice_comandi_sql[27, 1] = SqlBralarex.AlterTableINTSqlServer("MGTES00F", "DATAEXPORT");
            matrice_comandi_sql[27, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("MGTES00F", "DATAEXPORT", 0);
            matrice_comandi_sql[27, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGTES00F", "DATAEXPORT", 0);

            matrice_comandi_sql[27, 4] = SqlBralarex.AlterTableINTSqlServer("MGMOV00F", "DATAEXPORT");
            matrice_comandi_sql[27, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MGMOV00F", "DATAEXPORT", 0);
            matrice_comandi_sql[27, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGMOV00F", "DATAEXPORT", 0);

            matrice_comandi_sql[27, 7] = SqlBralarex.AlterTableINTSqlServer("MGTES00F", "DATAIMPORT");
            matrice_comandi_sql[27, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("MGTES00F", "DATAIMPORT", 0);
            matrice_comandi_sql[27, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGTES00F", "DATAIMPORT", 0);
            // DITTA on AMBIENTE follows the same split: the column is added here, the default
            // comes in row 28, and existing rows are filled in row 29. AMBIENTE also holds
            // DBVERSION itself.
            matrice_comandi_sql[27, 10] = SqlBralarex.AlterTableINTSqlServer("AMBIENTE", "DITTA");

            matrice_comandi_sql[28, 1] = SqlBralarex.AlterTableINTSqlServer("AMBIENTE", "DATAEXPORT");
            matrice_comandi_sql[28, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("AMBIENTE", "DATAEXPORT", 0);
            matrice_comandi_sql[28, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("AMBIENTE", "DATAEXPORT", 0);

            matrice_comandi_sql[28, 4] = SqlBralarex.AlterTableINTSqlServer("MGMOV00F", "DITTA");
            matrice_comandi_sql[28, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MGMOV00F", "DITTA", 1);
            matrice_comandi_sql[28, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGMOV00F", "DITTA", 1);

            matrice_comandi_sql[28, 7] = SqlBralarex.AlterTableINTSqlServer("MGMOV00F", "DATAIMPORT");
            matrice_comandi_sql[28, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("MGMOV00F", "DATAIMPORT", 0);
            matrice_comandi_sql[28, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGMOV00F", "DATAIMPORT", 0);
            matrice_comandi_sql[28, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("AMBIENTE", "DITTA", 1);

            matrice_comandi_sql[29, 1] = SqlBralarex.AlterTableINTSqlServer("MGTES00F", "DITTA");
            matrice_comandi_sql[29, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("MGTES00F", "DITTA", 1);
            matrice_comandi_sql[29, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGTES00F", "DITTA", 1);

            matrice_comandi_sql[29, 4] = SqlBralarex.AlterTableINTSqlServer("AMBIENTE", "DATAIMPORT");
            matrice_comandi_sql[29, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("AMBIENTE", "DATAIMPORT", 0);
            matrice_comandi_sql[29, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("AMBIENTE", "DATAIMPORT", 0);
            
            matrice_comandi_sql[29, 7] = SqlBralarex.UpdateTableConstraintINTSqlServer("AMBIENTE", "DITTA", 1);


            matrice_comandi_sql[29, 8] = SqlBralarex.AlterTableINTSqlServer("AMBIENTEDECIMALI", "DITTA");
            matrice_comandi_sql[29, 9] = SqlBralarex.AlterTableConstraintINTSqlServer("AMBIENTEDECIMALI", "DITTA", 1);
            matrice_comandi_sql[29, 10] = SqlBralarex.UpdateTableConstraintINTSqlServer("AMBIENTEDECIMALI", "DITTA", 1);




            // LOTTI needs more than ten statements, so its setup spills into row 31. The starting
            // cell is the empty string from initialisation, so the concatenation yields just the
            // CREATE text.
            matrice_comandi_sql[30, 1] = matrice_comandi_sql[30, 1] + "  CREATE TABLE [LOTTI] ("
                    + "  	[ID] [int] NOT NULL , "
                    + "  [ARTICOLO] [varchar] (18) COLLATE Latin1_General_CI_AS NOT NULL , "
                    + "  [NOMELOTTO] [varchar] (40) COLLATE Latin1_General_CI_AS NOT NULL , "
                    + "  [CODICEAGGIUNTIVO1] [varchar] (100) COLLATE Latin1_General_CI_AS NULL , "
                    + "  [CODICEAGGIUNTIVO2] [varchar] (100) COLLATE Latin1_General_CI_AS NULL , "
                    + "  [MOVINANNO] [int] NOT NULL , "
                    + "  [MOVINNUMR] [int] NOT NULL , "
                    + "  [MOVINRIGA] [int] NOT NULL , "
                    + "  [DATACREAZIONE] [int] NOT NULL , "
                    + "  [DATAMODIFICA] [int] NOT NULL , "
                    + "  [UTENTE] [int] NOT NULL , "
                    + "  [CONTA] [int] NOT NULL , "
                    + "  [MOVOUTANNO] [int] NOT NULL , "
                    + "  [MOVOUTNUMR] [int] NOT NULL , "
                    + "  [MOVOUTRIGA] [int] NOT NULL ,"
                    + "  [NOTE] [varchar] (500) COLLATE Latin1_General_CI_AS NULL, "
                    + "  [DATAEXPORT] [int] NOT NULL , "
                    + "  [DATAIMPORT] [int] NOT NULL , "
                    + "  [DITTA] [int] NOT NULL "
                + "  ) ON [PRIMARY] "
            ;
            // The composite key is ID plus ARTICOLO, so the same ID can repeat across different
            // articles.
            matrice_comandi_sql[30, 2] = SqlBralarex.AlterTablePrimaryKey2("LOTTI", "ID", "ARTICOLO");
            matrice_comandi_sql[30, 3] = SqlBralarex.CreateIndiceUnivocoCONTA("LOTTI");
            matrice_comandi_sql[30, 4] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("LOTTI");
            matrice_comandi_sql[30, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("LOTTI");
            matrice_comandi_sql[30, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("LOTTI");
            matrice_comandi_sql[30, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAEXPORT("LOTTI");
            matrice_comandi_sql[30, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDATAIMPORT("LOTTI");
            matrice_comandi_sql[30, 9] = SqlBralarex.AlterTableConstraintINTSqlServerDITTA("LOTTI");
            matrice_comandi_sql[30, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTI", "MOVINANNO", 0);
            // Continuation of the LOTTI defaults from row 30. These statements only add defaults,
            // because the table is new and empty.
            matrice_comandi_sql[31, 1] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTI", "MOVINNUMR", 0);
            matrice_comandi_sql[31, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTI", "MOVINRIGA", 0);
            matrice_comandi_sql[31, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTI", "MOVOUTANNO", 0);
            matrice_comandi_sql[31, 4] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTI", "MOVOUTNUMR", 0);
            matrice_comandi_sql[31, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTI", "MOVOUTRIGA", 0);

            // LOTTIDOC gets no primary key, only the unique index on CONTA. Defaults for LOTRRIGA,
            // LOTTOID, TIPO and ARTICOLO are not added here.
            matrice_comandi_sql[32, 1] = matrice_comandi_sql[32, 1] + "CREATE TABLE LOTTIDOC ("
                   + "  [TIPO] [varchar] (3) COLLATE Latin1_General_CI_AS NOT NULL , "
                   + "  [LOTRANNO] [int] NOT NULL , "
                   + "  [LOTRNUMR] [int] NOT NULL , "
                   + "  [LOTRRIGA] [int] NOT NULL , "
                   + "  [ARTICOLO] [varchar] (18) COLLATE Latin1_General_CI_AS NOT NULL , "
                +"  [LOTTOID] [int] NOT NULL,"
                   + "  [DATACREAZIONE] [int] NOT NULL , "
                   + "  [DATAMODIFICA] [int] NOT NULL , "
                   + "  [UTENTE] [int] NOT NULL , "
                   + "  [CONTA] [int] NOT NULL , "
                   + "  [DATAEXPORT] [int] NOT NULL , "
                   + "  [DATAIMPORT] [int] NOT NULL , "
                   + "  [DITTA] [int] NOT NULL "
               + "  ) ON [PRIMARY] "
           ;

            matrice_comandi_sql[32, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("LOTTIDOC");
            matrice_comandi_sql[32, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("LOTTIDOC");
            matrice_comandi_sql[32, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("LOTTIDOC");
            matrice_comandi_sql[32, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("LOTTIDOC");
            matrice_comandi_sql[32, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAEXPORT("LOTTIDOC");
            matrice_comandi_sql[32, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAIMPORT("LOTTIDOC");
            matrice_comandi_sql[32, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDITTA("LOTTIDOC");
            matrice_comandi_sql[32, 9] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTIDOC", "LOTRANNO", 0);
            matrice_comandi_sql[32, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("LOTTIDOC", "LOTRNUMR", 0);


            // The quantity and value columns are added to LOTTI and LOTTIDOC after those tables
            // exist, so this step must follow rows 30 to 32.
            matrice_comandi_sql[33, 1] = SqlBralarex.AlterTableFloatSqlServer("LOTTI", "QTAINIZIOMAGAZ");
            matrice_comandi_sql[33, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("LOTTI", "QTAINIZIOMAGAZ", 0);
            matrice_comandi_sql[33, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("LOTTI", "QTAINIZIOMAGAZ", 0);

            matrice_comandi_sql[33, 4] = SqlBralarex.AlterTableFloatSqlServer("LOTTIDOC", "QTALOTTOMAGAZ");
            matrice_comandi_sql[33, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("LOTTIDOC", "QTALOTTOMAGAZ", 0);
            matrice_comandi_sql[33, 6] = SqlBralarex.UpdateTableConstraintFloatSqlServer("LOTTIDOC", "QTALOTTOMAGAZ", 0);

            matrice_comandi_sql[33, 7] = SqlBralarex.AlterTableFloatSqlServer("LOTTIDOC", "QTALOTTO");
            matrice_comandi_sql[33, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("LOTTIDOC", "QTALOTTO", 0);
            matrice_comandi_sql[33, 9] = SqlBralarex.UpdateTableConstraintFloatSqlServer("LOTTIDOC", "QTALOTTO", 0);

            matrice_comandi_sql[34, 1] = SqlBralarex.AlterTableINTSqlServer("ORDCL00F", "DATAEXPORT");
            matrice_comandi_sql[34, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("ORDCL00F", "DATAEXPORT", 0);
            matrice_comandi_sql[34, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("ORDCL00F", "DATAEXPORT", 0);

            matrice_comandi_sql[34, 4] = SqlBralarex.AlterTableINTSqlServer("ORDCL00F", "DITTA");
            matrice_comandi_sql[34, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("ORDCL00F", "DITTA", 1);
            matrice_comandi_sql[34, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("ORDCL00F", "DITTA", 1);

            matrice_comandi_sql[34, 7] = SqlBralarex.AlterTableINTSqlServer("ORDCL00F", "DATAIMPORT");
            matrice_comandi_sql[34, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("ORDCL00F", "DATAIMPORT", 0);
            matrice_comandi_sql[34, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("ORDCL00F", "DATAIMPORT", 0);

            matrice_comandi_sql[35, 1] = SqlBralarex.AlterTableINTSqlServer("RIGCL00F", "DITTA");
            matrice_comandi_sql[35, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("RIGCL00F", "DITTA", 1);
            matrice_comandi_sql[35, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("RIGCL00F", "DITTA", 1);

            matrice_comandi_sql[35, 4] = SqlBralarex.AlterTableINTSqlServer("RIGCL00F", "DATAIMPORT");
            matrice_comandi_sql[35, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("RIGCL00F", "DATAIMPORT", 0);
            matrice_comandi_sql[35, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("RIGCL00F", "DATAIMPORT", 0);

            matrice_comandi_sql[35, 7] = SqlBralarex.AlterTableINTSqlServer("RIGCL00F", "DATAEXPORT");
            matrice_comandi_sql[35, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("RIGCL00F", "DATAEXPORT", 0);
            matrice_comandi_sql[35, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("RIGCL00F", "DATAEXPORT", 0);

            matrice_comandi_sql[36, 1] = SqlBralarex.AlterTableFloatSqlServer("LOTTIDOC", "VALORELOTTO");
            matrice_comandi_sql[36, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("LOTTIDOC", "VALORELOTTO", 0);
            matrice_comandi_sql[36, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("LOTTIDOC", "VALORELOTTO", 0);

            matrice_comandi_sql[36, 4] = SqlBralarex.AlterTableFloatSqlServer("LOTTIDOC", "VALORELOTTOMAGAZ");
            matrice_comandi_sql[36, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("LOTTIDOC", "VALORELOTTOMAGAZ", 0);
            matrice_comandi_sql[36, 6] = SqlBralarex.UpdateTableConstraintFloatSqlServer("LOTTIDOC", "VALORELOTTOMAGAZ", 0);

            matrice_comandi_sql[37, 1] = SqlBralarex.AlterTableCharSqlServer("ODLTEST", "NOTEODL", 100);
            matrice_comandi_sql[37, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("ODLTEST", "NOTEODL", "");
            matrice_comandi_sql[37, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("ODLTEST", "NOTEODL", "");

            matrice_comandi_sql[37, 4] = SqlBralarex.AlterTableCharSqlServer("MK07_ARTICOLI", "CODICEFORMATO", 18);
            matrice_comandi_sql[37, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("MK07_ARTICOLI", "CODICEFORMATO", "");
            matrice_comandi_sql[37, 6] = SqlBralarex.UpdateTableConstraintCharSqlServer("MK07_ARTICOLI", "CODICEFORMATO", "");

            matrice_comandi_sql[38, 1] = SqlBralarex.AlterTableCharSqlServer("ORDPROTEST", "ORDINECRITICO", 1);
            matrice_comandi_sql[38, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("ORDPROTEST", "ORDINECRITICO", "");
            matrice_comandi_sql[38, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("ORDPROTEST", "ORDINECRITICO", "");

            matrice_comandi_sql[38, 4] = SqlBralarex.AlterTableINTSqlServer("ORDPROTEST", "DITTA");
            matrice_comandi_sql[38, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("ORDPROTEST", "DITTA", 1);
            matrice_comandi_sql[38, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("ORDPROTEST", "DITTA", 1);

            matrice_comandi_sql[38, 7] = SqlBralarex.AlterTableINTSqlServer("ORDPROTEST", "DATAIMPORT");
            matrice_comandi_sql[38, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("ORDPROTEST", "DATAIMPORT", 0);
            matrice_comandi_sql[38, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("ORDPROTEST", "DATAIMPORT", 0);

            matrice_comandi_sql[39, 1] = SqlBralarex.AlterTableCharSqlServer("LOTTIDOC", "CARICO", 1);
            matrice_comandi_sql[39, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("LOTTIDOC", "CARICO", "");
            matrice_comandi_sql[39, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("LOTTIDOC", "CARICO", "");

            matrice_comandi_sql[39, 4] = SqlBralarex.AlterTableCharSqlServer("LOTTIDOC", "SCARICO", 1);
            matrice_comandi_sql[39, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("LOTTIDOC", "SCARICO", "");
            matrice_comandi_sql[39, 6] = SqlBralarex.UpdateTableConstraintCharSqlServer("LOTTIDOC", "SCARICO", "");

            matrice_comandi_sql[39, 7] = SqlBralarex.AlterTableCharSqlServer("LOTTIDOC", "GIACINIZIO", 1);
            matrice_comandi_sql[39, 8] = SqlBralarex.AlterTableConstraintCharSqlServer("LOTTIDOC", "GIACINIZIO", "");
            matrice_comandi_sql[39, 9] = SqlBralarex.UpdateTableConstraintCharSqlServer("LOTTIDOC", "GIACINIZIO", "");





            // The GT16 and GT17 tables are created with NOT NULL columns but without defaults.
            // Defaults for their value, percentage and flag columns are added afterwards, in rows
            // 44 and 45.
            matrice_comandi_sql[40, 1] = matrice_comandi_sql[40, 1] + "  CREATE TABLE GT16_FAMIGLIE ("
                            + "  [IDFAMIGLIA] [int] NOT NULL , "
                            + "  [FAMIGLIA] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL , "
                            + "  [CLASSETAB] [varchar] (20) COLLATE Latin1_General_CI_AS NOT NULL , "
                            + "  [P22_MATERIALI] [varchar] (1) COLLATE Latin1_General_CI_AS NOT NULL , "
                            + "  [GT_CLASS] [varchar] (1) COLLATE Latin1_General_CI_AS NOT NULL , "
                            + "  [ERP] [varchar] (1) COLLATE Latin1_General_CI_AS NOT NULL , "
                            + "  [DATACREAZIONE] [int] NOT NULL , "
                            + "  [DATAMODIFICA] [int] NOT NULL , "
                            + "  [UTENTE] [int] NOT NULL , "
                            + "  [CONTA] [int] NOT NULL , "
                            + "  [DATAEXPORT] [int] NOT NULL , "
                            + "  [DATAIMPORT] [int] NOT NULL , "
                            + "  [DITTA] [int] NOT NULL "
                            + "  ) ON [PRIMARY] "
                        ;
            matrice_comandi_sql[40, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAEXPORT("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAIMPORT("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDITTA("GT16_FAMIGLIE");
            matrice_comandi_sql[40, 9] = SqlBralarex.AlterTablePrimaryKey1("GT16_FAMIGLIE", "IDFAMIGLIA");


            matrice_comandi_sql[41, 1] = matrice_comandi_sql[41, 1] + "  CREATE TABLE GT16_P22_MATERIALI ("
                        + "  [IDFAMIGLIA] [int] NOT NULL , "
                        + "  [GEOMETRIA] [int] NOT NULL , "
                        + "  [MATERIALE] [int] NOT NULL , "
                        + "  [SOTTOCLASSEMAT] [int] NOT NULL , "
                        + "  [VALORE1FROM] [float] NOT NULL , "
                        + "  [VALORE2FROM] [float] NOT NULL , "
                        + "  [VALORE3FROM] [float] NOT NULL , "
                        + "  [VALORE4FROM] [float] NOT NULL , "
                        + "  [PERC1] [float] NOT NULL , "
                        + "  [PERC2] [float] NOT NULL , "
                        + "  [PERC3] [float] NOT NULL , "
                        + "  [PERC4] [float] NOT NULL , "
                        + "  [VALORE1TO] [float] NOT NULL , "
                        + "  [VALORE2TO] [float] NOT NULL , "
                        + "  [VALORE3TO] [float] NOT NULL , "
                        + "  [VALORE4TO] [float] NOT NULL , "
                        + "  [DATACREAZIONE] [int] NOT NULL , "
                        + "  [DATAMODIFICA] [int] NOT NULL , "
                        + "  [UTENTE] [int] NOT NULL , "
                        + "  [CONTA] [int] NOT NULL , "
                        + "  [DATAEXPORT] [int] NOT NULL , "
                        + "  [DATAIMPORT] [int] NOT NULL , "
                        + "  [DITTA] [int] NOT NULL "
                        + "  ) ON [PRIMARY] "
                    ;
            matrice_comandi_sql[41, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("GT16_P22_MATERIALI");
            matrice_comandi_sql[41, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("GT16_P22_MATERIALI");
            matrice_comandi_sql[41, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("GT16_P22_MATERIALI");
            matrice_comandi_sql[41, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("GT16_P22_MATERIALI");
            matrice_comandi_sql[41, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAEXPORT("GT16_P22_MATERIALI");
            matrice_comandi_sql[41, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAIMPORT("GT16_P22_MATERIALI");
            matrice_comandi_sql[41, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDITTA("GT16_P22_MATERIALI");
            // The key is IDFAMIGLIA alone, so each family has at most one material row.
            matrice_comandi_sql[41, 9] = SqlBralarex.AlterTablePrimaryKey1("GT16_P22_MATERIALI", "IDFAMIGLIA");

            matrice_comandi_sql[42, 1] = matrice_comandi_sql[42, 1] + "  CREATE TABLE GT17_FAMIGLIE_RELAZIONI ("
                        + "  [IDFAMIGLIA1] [int] NOT NULL , "
                        + "  [IDFAMIGLIA2] [int] NOT NULL , "
                        + "  [DATACREAZIONE] [int] NOT NULL , "
                        + "  [DATAMODIFICA] [int] NOT NULL , "
                        + "  [UTENTE] [int] NOT NULL , "
                        + "  [CONTA] [int] NOT NULL , "
                        + "  [DATAEXPORT] [int] NOT NULL , "
                        + "  [DATAIMPORT] [int] NOT NULL , "
                        + "  [DITTA] [int] NOT NULL "
                        + "  ) ON [PRIMARY] "
                    ;
            matrice_comandi_sql[42, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAEXPORT("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAIMPORT("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDITTA("GT17_FAMIGLIE_RELAZIONI");
            matrice_comandi_sql[42, 9] = SqlBralarex.AlterTablePrimaryKey2("GT17_FAMIGLIE_RELAZIONI", "IDFAMIGLIA1", "IDFAMIGLIA2");

            matrice_comandi_sql[43, 1] = matrice_comandi_sql[43, 1] + "  CREATE TABLE GT16_GT07_TABELLE ("
                        + "  [IDFAMIGLIA] [int] NOT NULL , "
                        + "  [IDTABELLA] [int] NOT NULL , "
                        + "  [IDRECORD] [int] NOT NULL , "
                        + "  [DATACREAZIONE] [int] NOT NULL , "
                        + "  [DATAMODIFICA] [int] NOT NULL , "
                        + "  [UTENTE] [int] NOT NULL , "
                        + "  [CONTA] [int] NOT NULL , "
                        + "  [DATAEXPORT] [int] NOT NULL , "
                        + "  [DATAIMPORT] [int] NOT NULL , "
                        + "  [DITTA] [int] NOT NULL "
                        + "  ) ON [PRIMARY] "
                    ;
            matrice_comandi_sql[43, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("GT16_GT07_TABELLE");
            matrice_comandi_sql[43, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("GT16_GT07_TABELLE");
            matrice_comandi_sql[43, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("GT16_GT07_TABELLE");
            matrice_comandi_sql[43, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("GT16_GT07_TABELLE");
            matrice_comandi_sql[43, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAEXPORT("GT16_GT07_TABELLE");
            matrice_comandi_sql[43, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAIMPORT("GT16_GT07_TABELLE");
            matrice_comandi_sql[43, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDITTA("GT16_GT07_TABELLE");
            // Row 81 later replaces this three-column key with a four-column key that includes
            // IDRIGA.
            matrice_comandi_sql[43, 9] = SqlBralarex.AlterTablePrimaryKey3("GT16_GT07_TABELLE", "IDFAMIGLIA", "IDTABELLA", "IDRECORD");
    
    
    
    
    
            // The two CLASSETAB columns are added without a default and without filling existing
            // rows.
            matrice_comandi_sql[44, 1] = SqlBralarex.AlterTableCharSqlServer("GT17_FAMIGLIE_RELAZIONI", "CLASSETAB1", 20);
            matrice_comandi_sql[44, 2] = SqlBralarex.AlterTableCharSqlServer("GT17_FAMIGLIE_RELAZIONI", "CLASSETAB2", 20);
            matrice_comandi_sql[44, 3] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE1FROM", 0);
            matrice_comandi_sql[44, 4] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE2FROM", 0);
            matrice_comandi_sql[44, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE3FROM", 0);
            matrice_comandi_sql[44, 6] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE4FROM", 0);
            matrice_comandi_sql[44, 7] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE1TO", 0);
            matrice_comandi_sql[44, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE2TO", 0);
            matrice_comandi_sql[44, 9] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE3TO", 0);
            matrice_comandi_sql[44, 10] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "VALORE4TO", 0);

            matrice_comandi_sql[45, 1] = SqlBralarex.AlterTableConstraintCharSqlServer("GT16_FAMIGLIE", "P22_MATERIALI", "");
            matrice_comandi_sql[45, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("GT16_FAMIGLIE", "GT_CLASS", "");
            matrice_comandi_sql[45, 3] = SqlBralarex.AlterTableConstraintCharSqlServer("GT16_FAMIGLIE", "ERP", "");
            matrice_comandi_sql[45, 4] = SqlBralarex.AlterTableConstraintINTSqlServer("GT16_P22_MATERIALI", "GEOMETRIA", 0);
            matrice_comandi_sql[45, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("GT16_P22_MATERIALI", "MATERIALE", 0);
            matrice_comandi_sql[45, 6] = SqlBralarex.AlterTableConstraintINTSqlServer("GT16_P22_MATERIALI", "SOTTOCLASSEMAT", 0);
            matrice_comandi_sql[45, 7] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "PERC1", 0);
            matrice_comandi_sql[45, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "PERC2", 0);
            matrice_comandi_sql[45, 9] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "PERC3", 0);
            matrice_comandi_sql[45, 10] = SqlBralarex.AlterTableConstraintFloatSqlServer("GT16_P22_MATERIALI", "PERC4", 0);

            matrice_comandi_sql[46, 1] = SqlBralarex.AlterTableFloatSqlServer("P22_MATERIALI_M20", "CHIAVE");
            matrice_comandi_sql[46, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_MATERIALI_M20", "CHIAVE",0);
            matrice_comandi_sql[46, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_MATERIALI_M20", "CHIAVE",0);

            matrice_comandi_sql[47, 1] = SqlBralarex.AlterTableFloatSqlServer("P22_MATERIALI_M20", "MIOCOSTO");
            matrice_comandi_sql[47, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_MATERIALI_M20", "MIOCOSTO",0);
            matrice_comandi_sql[47, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_MATERIALI_M20", "MIOCOSTO",0);

            matrice_comandi_sql[47, 4] = SqlBralarex.AlterTableCharSqlServer("ANAGRAFICI2", "CONTOPDCANAGRAFICO", 15);
            matrice_comandi_sql[47, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("ANAGRAFICI2", "CONTOPDCANAGRAFICO","");
            matrice_comandi_sql[47, 6] = SqlBralarex.UpdateTableConstraintCharSqlServer("ANAGRAFICI2", "CONTOPDCANAGRAFICO","");

            matrice_comandi_sql[48, 1] = SqlBralarex.AlterTableFloatSqlServer("P22_MATERIALI_M20", "AREALATERALE");
            matrice_comandi_sql[48, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_MATERIALI_M20", "AREALATERALE", 0);
            matrice_comandi_sql[48, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_MATERIALI_M20", "AREALATERALE", 0);

            matrice_comandi_sql[48, 4] = SqlBralarex.AlterTableFloatSqlServer("P22_MATERIALI_M20", "SEZIONE");
            matrice_comandi_sql[48, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_MATERIALI_M20", "SEZIONE", 0);
            matrice_comandi_sql[48, 6] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_MATERIALI_M20", "SEZIONE", 0);

            matrice_comandi_sql[48, 7] = SqlBralarex.AlterTableFloatSqlServer("P22_MATERIALI_M20", "AREAPIANA");
            matrice_comandi_sql[48, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_MATERIALI_M20", "AREAPIANA", 0);
            matrice_comandi_sql[48, 9] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_MATERIALI_M20", "AREAPIANA", 0);

            matrice_comandi_sql[49, 1] = SqlBralarex.AlterTableCharSqlServer("P22_PREVENTIVI", "NOTEPREVENTIVO", 5000);
            matrice_comandi_sql[49, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_PREVENTIVI", "NOTEPREVENTIVO", "");
            matrice_comandi_sql[49, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_PREVENTIVI", "NOTEPREVENTIVO", "");

            matrice_comandi_sql[49, 4] = SqlBralarex.AlterTableCharSqlServer("P22_CICLO", "NOTEFASE", 200);
            matrice_comandi_sql[49, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_CICLO", "NOTEFASE", "");
            matrice_comandi_sql[49, 6] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_CICLO", "NOTEFASE", "");

            matrice_comandi_sql[50, 1] = SqlBralarex.AlterTableINTSqlServer("NM08_DAFARE", "DATACONTATTO");
            matrice_comandi_sql[50, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("NM08_DAFARE", "DATACONTATTO", 0);
            matrice_comandi_sql[50, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("NM08_DAFARE", "DATACONTATTO", 0);

            matrice_comandi_sql[50, 4] = SqlBralarex.AlterTableINTSqlServer("NM08_DAFARE", "DITTA");
            matrice_comandi_sql[50, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("NM08_DAFARE", "DITTA", 1);
            matrice_comandi_sql[50, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("NM08_DAFARE", "DITTA", 1);

            // Existing to-do rows get DATACONTATTO equal to their creation date. Only rows left at
            // 0 by the new default are touched, so values already set are kept.
            matrice_comandi_sql[50, 7] = "UPDATE NM08_DAFARE "
                +" SET DATACONTATTO = DATACREAZIONE "
                +" WHERE DATACONTATTO = 0";

            matrice_comandi_sql[51, 1] = SqlBralarex.AlterTableINTSqlServer("MRP_PARAMETRIRIGHE", "RIGAINIZIO");
            matrice_comandi_sql[51, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("MRP_PARAMETRIRIGHE", "RIGAINIZIO", 0);
            matrice_comandi_sql[51, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("MRP_PARAMETRIRIGHE", "RIGAINIZIO", 0);

            matrice_comandi_sql[51, 4] = SqlBralarex.AlterTableINTSqlServer("MRP_PARAMETRIRIGHE", "RIGAFINE");
            // RIGAFINE defaults to 1000 while RIGAINIZIO defaults to 0. Existing parameter rows
            // therefore get the range 0 to 1000.
            matrice_comandi_sql[51, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MRP_PARAMETRIRIGHE", "RIGAFINE", 1000);
            matrice_comandi_sql[51, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MRP_PARAMETRIRIGHE", "RIGAFINE", 1000);

            // The permission table is created here. Its defaults are split over rows 52 and 53,
            // and its primary key waits until row 55, once DESCRIZIONE exists and is non-null.
            matrice_comandi_sql[52, 1] = matrice_comandi_sql[52, 1] + "  CREATE TABLE MEN07_UTENTI_PERMESSI ("
            + "  [IDUTENTE] [int] NOT NULL , "
            + "  [IDDITTA] [int] NOT NULL , "
            + "  [TABELLA] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL , "
            + "  [FUNZIONE] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL , "
            + "  [MENU] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL , "
            +"	 [TIPO] [varchar] (1) COLLATE Latin1_General_CI_AS NOT NULL , "
            + "  [DATAMODIFICA] [int] NOT NULL , "
            + "  [UTENTE] [int] NOT NULL , "
            + "  [CONTA] [int] NOT NULL , "
            + "  [DATACREAZIONE] [int] NOT NULL , "
            + "  [CREA] [int] NOT NULL , "
            + "  [LEGGI] [int] NOT NULL , "
            +"	 [AGGIORNA] [int] NOT NULL,  "
            + "	 [CANCELLA] [int] NOT NULL, "
            + "	 [ESEGUI] [int] NOT NULL, "
            +"	 [VEDI] [int] NOT NULL  "
            + "  ) ON [PRIMARY] "
        ;
            matrice_comandi_sql[52, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("MEN07_UTENTI_PERMESSI");
            matrice_comandi_sql[52, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("MEN07_UTENTI_PERMESSI");
            matrice_comandi_sql[52, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("MEN07_UTENTI_PERMESSI");
            matrice_comandi_sql[52, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("MEN07_UTENTI_PERMESSI");
            matrice_comandi_sql[52, 6] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "IDDITTA", 1);
            matrice_comandi_sql[52, 7] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "IDUTENTE", 0);
            matrice_comandi_sql[52, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "CREA", 0);
            matrice_comandi_sql[52, 9] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "LEGGI", 0);

            
            matrice_comandi_sql[53, 1] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "AGGIORNA", 0);
            matrice_comandi_sql[53, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "CANCELLA",0);
            matrice_comandi_sql[53, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "ESEGUI",0);
            matrice_comandi_sql[53, 4] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "VEDI",0);
            matrice_comandi_sql[53, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("MEN07_UTENTI_PERMESSI", "TABELLA", "");
            matrice_comandi_sql[53, 6] = SqlBralarex.AlterTableConstraintCharSqlServer("MEN07_UTENTI_PERMESSI", "FUNZIONE", "");
            matrice_comandi_sql[53, 7] = SqlBralarex.AlterTableConstraintCharSqlServer("MEN07_UTENTI_PERMESSI", "MENU", "");
            matrice_comandi_sql[53, 8] = SqlBralarex.AlterTableConstraintCharSqlServer("MEN07_UTENTI_PERMESSI", "TIPO", "");


            // Widens the PASSWORD column to 150 characters.
            matrice_comandi_sql[54, 1] = "ALTER TABLE [UTENTI] ALTER COLUMN [PASSWORD] varchar(150)";

            // Deletes user rows created before the given yyyymmdd date. This cannot be undone by a
            // later step.
            matrice_comandi_sql[54, 2] = "DELETE FROM UTENTI WHERE DATACREAZIONE < 20121228";

            matrice_comandi_sql[54, 3] = SqlBralarex.AlterTableCharSqlServer("MEN07_UTENTI_PERMESSI", "DESCRIZIONE", 300);
            matrice_comandi_sql[54, 4] = SqlBralarex.AlterTableConstraintCharSqlServer("MEN07_UTENTI_PERMESSI", "DESCRIZIONE", "");
            matrice_comandi_sql[54, 5] = SqlBralarex.UpdateTableConstraintCharSqlServer("MEN07_UTENTI_PERMESSI", "DESCRIZIONE", "");

            matrice_comandi_sql[54, 6] = SqlBralarex.AlterTableINTSqlServer("MEN07_UTENTI_PERMESSI", "MODIFICABILE");
            matrice_comandi_sql[54, 7] = SqlBralarex.AlterTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "MODIFICABILE", 1);
            matrice_comandi_sql[54, 8] = SqlBralarex.UpdateTableConstraintINTSqlServer("MEN07_UTENTI_PERMESSI", "MODIFICABILE", 1);



            // DESCRIZIONE must be NOT NULL before it can be part of the primary key. Row 54 has
            // already set every existing value to the empty string, so the ALTER succeeds on
            // existing data.
            matrice_comandi_sql[55, 1] = "ALTER TABLE [MEN07_UTENTI_PERMESSI] Alter COLUMN [DESCRIZIONE] varchar(300) not null";
            // The seven-column key allows one permission row per user, company, table, function,
            // menu, type and description.
            matrice_comandi_sql[55, 2] = SqlBralarex.AlterTablePrimaryKey7("MEN07_UTENTI_PERMESSI", "IDUTENTE", "IDDITTA", "TABELLA", "FUNZIONE", "MENU", "TIPO", "DESCRIZIONE");


            matrice_comandi_sql[56, 1] = matrice_comandi_sql[56, 1] + "  CREATE TABLE REGISTRIIVA ("
            + "  [ANNO] [int] NOT NULL , "
            + "  [REGISTRO] [nvarchar] (10) COLLATE Latin1_General_CI_AS NOT NULL , "
            + "  [DATAMODIFICA] [int] NOT NULL , "
            + "  [UTENTE] [int] NOT NULL , "
            + "  [CONTA] [int] NOT NULL , "
            + "  [DATACREAZIONE] [int] NOT NULL , "
            + "  [ULTIMONUMERO] [int] NOT NULL , "
            + "  [DESCRIZIONE] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL "
            +"	 ) ON [PRIMARY]";

            matrice_comandi_sql[56, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("REGISTRIIVA");
            matrice_comandi_sql[56, 3] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("REGISTRIIVA");
            matrice_comandi_sql[56, 4] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("REGISTRIIVA");
            matrice_comandi_sql[56, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("REGISTRIIVA");
            matrice_comandi_sql[56, 6] = SqlBralarex.AlterTableConstraintINTSqlServer("REGISTRIIVA", "ULTIMONUMERO", 0);
            matrice_comandi_sql[56, 7] = SqlBralarex.AlterTablePrimaryKey2("REGISTRIIVA", "ANNO", "REGISTRO");
            matrice_comandi_sql[56, 8] = SqlBralarex.AlterTableConstraintCharSqlServer("REGISTRIIVA", "DESCRIZIONE", "");

            matrice_comandi_sql[57, 1] = SqlBralarex.AlterTableINTSqlServer("REGISTRIIVA", "ULTIMOMESE");
            matrice_comandi_sql[57, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("REGISTRIIVA", "ULTIMOMESE", 0);
            matrice_comandi_sql[57, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("REGISTRIIVA", "ULTIMOMESE", 0);

            // Resets PROTOCOLLO on every existing VAT entry.
            matrice_comandi_sql[57, 4] = "UPDATE PRIMANOTAIVA SET PROTOCOLLO = 0";

            // Seeds the sales and purchase registers for year 2012 with CONTA 1 and 2. The unique
            // CONTA index from row 56 rejects a second run of these inserts.
            matrice_comandi_sql[57, 5] = "INSERT INTO REGISTRIIVA (ANNO, REGISTRO, ULTIMONUMERO, UTENTE,CONTA, DESCRIZIONE, ULTIMOMESE) "
                                            + " VALUES (2012, 'V', 0, 1, 1,'REGISTRO VENDITE', 0) ";
            matrice_comandi_sql[57, 6] = "INSERT INTO REGISTRIIVA (ANNO, REGISTRO, ULTIMONUMERO, UTENTE,CONTA, DESCRIZIONE, ULTIMOMESE) "
                                            + " VALUES (2012, 'A', 0, 1, 2,'REGISTRO ACQUISTI', 0) ";


            matrice_comandi_sql[58, 1] = SqlBralarex.AlterTableINTSqlServer("MGTES00F", "ANNODOCRIFTEST");
            matrice_comandi_sql[58, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("MGTES00F", "ANNODOCRIFTEST", 0);
            matrice_comandi_sql[58, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGTES00F", "ANNODOCRIFTEST", 0);

            matrice_comandi_sql[58, 4] = SqlBralarex.AlterTableINTSqlServer("MGTES00F", "NUMRDOCRIFTEST");
            matrice_comandi_sql[58, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("MGTES00F", "NUMRDOCRIFTEST", 0);
            matrice_comandi_sql[58, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("MGTES00F", "NUMRDOCRIFTEST", 0);

            matrice_comandi_sql[58, 7] = SqlBralarex.AlterTableCharSqlServer("MGTES00F", "TIPODOCRIFTEST", 1);
            matrice_comandi_sql[58, 8] = SqlBralarex.AlterTableConstraintCharSqlServer("MGTES00F", "TIPODOCRIFTEST", "");
            matrice_comandi_sql[58, 9] = SqlBralarex.UpdateTableConstraintCharSqlServer("MGTES00F", "TIPODOCRIFTEST", "");

            // VOTIANAGRAFICI is spread over rows 59 to 61 because of its twenty VOTO columns. Its
            // key and index come only in row 61, after all the defaults.
            matrice_comandi_sql[59, 1] = matrice_comandi_sql[59, 1] + "  CREATE TABLE VOTIANAGRAFICI ("
            +"	 [PRECODICE] [int] NOT NULL , "
            +"	 [CODICE] [int] NOT NULL , "
            +"	 [VOTO01] [float] NOT NULL , "
            +"	 [VOTO02] [float] NOT NULL , "
            +"	 [VOTO03] [float] NOT NULL , "
            +"	 [VOTO04] [float] NOT NULL , "
            +"	 [VOTO05] [float] NOT NULL , "
            +"	 [VOTO06] [float] NOT NULL , "
            +"	 [VOTO07] [float] NOT NULL , "
            +"	 [VOTO08] [float] NOT NULL , "
            +"	 [VOTO09] [float] NOT NULL , "
            +"	 [VOTO10] [float] NOT NULL , "
            +"	 [VOTO11] [float] NOT NULL , "
            +"	 [VOTO12] [float] NOT NULL , "
            +"	 [VOTO13] [float] NOT NULL , "
            +"	 [VOTO14] [float] NOT NULL , "
            +"	 [VOTO15] [float] NOT NULL , "
            +"	 [VOTO16] [float] NOT NULL , "
            +"	 [VOTO17] [float] NOT NULL , "
            +"	 [VOTO18] [float] NOT NULL , "
            +"	 [VOTO19] [float] NOT NULL , "
            +"	 [VOTO20] [float] NOT NULL , "
            +"	 [DATAMODIFICA] [int] NOT NULL , "
            +"	 [UTENTE] [int] NOT NULL , "
            +"	 [CONTA] [int] NOT NULL , "
            +"	 [DATACREAZIONE] [int] NOT NULL "
            +"	 ) ON [PRIMARY] ";

            matrice_comandi_sql[59, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("VOTIANAGRAFICI", "PRECODICE", 0);
            matrice_comandi_sql[59, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("VOTIANAGRAFICI", "CODICE", 0);

            matrice_comandi_sql[59, 4] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO01", 0);
            matrice_comandi_sql[59, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO02", 0);
            matrice_comandi_sql[59, 6] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO03", 0);
            matrice_comandi_sql[59, 7] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO04", 0);
            matrice_comandi_sql[59, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO05", 0);
            matrice_comandi_sql[59, 9] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO06", 0);
            matrice_comandi_sql[59, 10] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO07", 0);

            matrice_comandi_sql[60, 1] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO17", 0);
            matrice_comandi_sql[60, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO08", 0);
            matrice_comandi_sql[60, 3] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO09", 0);
            matrice_comandi_sql[60, 4] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO10", 0);
            matrice_comandi_sql[60, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO11", 0);
            matrice_comandi_sql[60, 6] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO12", 0);
            matrice_comandi_sql[60, 7] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO13", 0);
            matrice_comandi_sql[60, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO14", 0);
            matrice_comandi_sql[60, 9] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO15", 0);
            matrice_comandi_sql[60, 10] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO16", 0);

            matrice_comandi_sql[61, 1] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO18", 0);
            matrice_comandi_sql[61, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO19", 0);
            matrice_comandi_sql[61, 3] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTIANAGRAFICI", "VOTO20", 0);

            matrice_comandi_sql[61, 4] = SqlBralarex.CreateIndiceUnivocoCONTA("VOTIANAGRAFICI");
            matrice_comandi_sql[61, 5] = SqlBralarex.AlterTablePrimaryKey2("VOTIANAGRAFICI", "PRECODICE", "CODICE");
            matrice_comandi_sql[61, 6] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("VOTIANAGRAFICI");
            matrice_comandi_sql[61, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("VOTIANAGRAFICI");
            matrice_comandi_sql[61, 8] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("VOTIANAGRAFICI");


            // VOTINOMICAMPI is created in the last slot of row 61. Its key and defaults follow in
            // row 62, and its seed rows follow in rows 63 to 65.
            matrice_comandi_sql[61, 9] = matrice_comandi_sql[61, 9] + "  CREATE TABLE VOTINOMICAMPI ("
            +"	 [NOMECAMPO] [varchar] (7) COLLATE Latin1_General_CI_AS NOT NULL , "
            +"	 [NOMETABELLA] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL , "
            +"	[DESCRIZIONE] [varchar] (200) COLLATE Latin1_General_CI_AS NULL , "
            +"	 [MINIMO] [float] NOT NULL , "
            +"	 [MASSIMO] [float] NOT NULL , "
            +"	 [DATAMODIFICA] [int] NOT NULL , "
            +"	 [UTENTE] [int] NOT NULL , "
            +"	 [CONTA] [int] NOT NULL , "
            +"	 [DATACREAZIONE] [int] NOT NULL"
            +",	 [CLIENTI] [int] NOT NULL , "
            +"	 [FORNITORI] [int] NOT NULL , "
            +"	 [PROSPECT] [int] NOT NULL "
            +"	 ) ON [PRIMARY] ";

            matrice_comandi_sql[61, 10] = SqlBralarex.CreateIndiceUnivocoCONTA("VOTINOMICAMPI");

            matrice_comandi_sql[62, 1] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTINOMICAMPI", "MINIMO", 0);
            // MASSIMO defaults to 10, which matches the value given explicitly in the seed
            // inserts.
            matrice_comandi_sql[62, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTINOMICAMPI", "MASSIMO", 10);
            matrice_comandi_sql[62, 3] = SqlBralarex.AlterTablePrimaryKey2("VOTINOMICAMPI", "NOMECAMPO", "NOMETABELLA");
            matrice_comandi_sql[62, 4] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("VOTINOMICAMPI");
            matrice_comandi_sql[62, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("VOTINOMICAMPI");
            matrice_comandi_sql[62, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("VOTINOMICAMPI");
            matrice_comandi_sql[62, 7] = SqlBralarex.AlterTableConstraintINTSqlServer("VOTINOMICAMPI", "CLIENTI", 0);
            matrice_comandi_sql[62, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("VOTINOMICAMPI", "FORNITORI", 0);
            matrice_comandi_sql[62, 9] = SqlBralarex.AlterTableConstraintFloatSqlServer("VOTINOMICAMPI", "PROSPECT", 0);

            matrice_comandi_sql[63, 1] = SqlBralarex.AlterTableCharSqlServer("VOTINOMICAMPI", "VERONOMECAMPO", 50);
            matrice_comandi_sql[63, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("VOTINOMICAMPI", "VERONOMECAMPO", "");
            // The twenty seed rows are spread over rows 63 to 65, ten per row. Each one uses CONTA
            // equal to its VOTO number, 1 to 20, which keeps the unique CONTA index satisfied.
            matrice_comandi_sql[63, 3] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO01', 'VOTO01' , 'ANAGRAFICI', 10,1, 20130321)";
            matrice_comandi_sql[63, 4] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO02', 'VOTO02' , 'ANAGRAFICI', 10,2, 20130321)";
            matrice_comandi_sql[63, 5] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO03', 'VOTO03' , 'ANAGRAFICI', 10,3, 20130321)";
            matrice_comandi_sql[63, 6] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO04', 'VOTO04' , 'ANAGRAFICI', 10,4, 20130321)";
            matrice_comandi_sql[63, 7] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO05', 'VOTO05' , 'ANAGRAFICI', 10,5, 20130321)";
            matrice_comandi_sql[63, 8] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO06', 'VOTO06' , 'ANAGRAFICI', 10,6, 20130321)";
            matrice_comandi_sql[63, 9] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO07', 'VOTO07' , 'ANAGRAFICI', 10,7, 20130321)";
            matrice_comandi_sql[63, 10] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO08', 'VOTO08' , 'ANAGRAFICI', 10,8, 20130321)";
            matrice_comandi_sql[64, 1] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO09', 'VOTO09' , 'ANAGRAFICI', 10,9, 20130321)";
            matrice_comandi_sql[64, 2] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO10', 'VOTO10' , 'ANAGRAFICI', 10,10, 20130321)";
            matrice_comandi_sql[64, 3] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO11', 'VOTO11' , 'ANAGRAFICI', 10,11, 20130321)";
            matrice_comandi_sql[64, 4] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO12', 'VOTO12' , 'ANAGRAFICI', 10,12, 20130321)";
            matrice_comandi_sql[64, 5] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO13', 'VOTO13' , 'ANAGRAFICI', 10,13, 20130321)";
            matrice_comandi_sql[64, 6] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO14', 'VOTO14' , 'ANAGRAFICI', 10,14, 20130321)";
            matrice_comandi_sql[64, 7] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO15', 'VOTO15' , 'ANAGRAFICI', 10,15, 20130321)";
            matrice_comandi_sql[64, 8] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO16', 'VOTO16' , 'ANAGRAFICI', 10,16, 20130321)";
            matrice_comandi_sql[64, 9] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO17', 'VOTO17' , 'ANAGRAFICI', 10,17, 20130321)";
            matrice_comandi_sql[64, 10] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO18', 'VOTO18' , 'ANAGRAFICI', 10,18, 20130321)";
            matrice_comandi_sql[65, 1] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO19', 'VOTO19' , 'ANAGRAFICI', 10,19, 20130321)";
            matrice_comandi_sql[65, 2] = "INSERT INTO [VOTINOMICAMPI] "
            + "([NOMECAMPO],[VERONOMECAMPO],[NOMETABELLA], "
            + " [MASSIMO], [CONTA], [DATACREAZIONE]) "
            + " VALUES ( 'VOTO20', 'VOTO20' , 'ANAGRAFICI', 10,20, 20130321)";

            matrice_comandi_sql[66, 1] = SqlBralarex.AlterTableINTSqlServer("VOTINOMICAMPI", "MODIFICABILE");
            matrice_comandi_sql[66, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("VOTINOMICAMPI", "MODIFICABILE", 1);
            matrice_comandi_sql[66, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("VOTINOMICAMPI", "MODIFICABILE", 1);

            matrice_comandi_sql[66, 4] = SqlBralarex.AlterTableINTSqlServer("VOTINOMICAMPI", "AUTOMATICO");
            matrice_comandi_sql[66, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("VOTINOMICAMPI", "AUTOMATICO", 0);
            matrice_comandi_sql[66, 6] = SqlBralarex.UpdateTableConstraintINTSqlServer("VOTINOMICAMPI", "AUTOMATICO", 0);

            // Clears VERONOMECAMPO on every row. The next statement then sets the TOTAL values on
            // VOTO20 only, so the two must run in this order.
            matrice_comandi_sql[66, 7]= "UPDATE VOTINOMICAMPI SET VERONOMECAMPO = ''";
            matrice_comandi_sql[66, 8] = "UPDATE VOTINOMICAMPI SET VERONOMECAMPO = 'TOTAL', MASSIMO = 0, DESCRIZIONE = 'TOTAL', MODIFICABILE = 0, AUTOMATICO = 1,  "
            +" CLIENTI = 1, FORNITORI = 1, PROSPECT = 1 "
            +" WHERE NOMECAMPO = 'VOTO20'";



            matrice_comandi_sql[67, 1] = SqlBralarex.AlterTableFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF1");
            matrice_comandi_sql[67, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF1",1);
            matrice_comandi_sql[67, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF1",1);

            matrice_comandi_sql[67, 4] = SqlBralarex.AlterTableFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF2");
            matrice_comandi_sql[67, 5] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF2", 1);
            matrice_comandi_sql[67, 6] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF2", 1);

            matrice_comandi_sql[67, 7] = SqlBralarex.AlterTableFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF3");
            matrice_comandi_sql[67, 8] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF3", 1);
            matrice_comandi_sql[67, 9] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF3", 1);

            matrice_comandi_sql[68, 1] = SqlBralarex.AlterTableFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF4");
            matrice_comandi_sql[68, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF4", 1);
            matrice_comandi_sql[68, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_PREVENTIVI", "COEFFDIFF4", 1);

            // Resets VOTO20 from the TOTAL settings of row 66 back to an ordinary editable field.
            // A database that has been through both steps ends with these values.
            matrice_comandi_sql[68, 4] = "UPDATE VOTINOMICAMPI SET VERONOMECAMPO = '', MASSIMO = 0, DESCRIZIONE = '', MODIFICABILE = 1, AUTOMATICO = 0,  "
            +" CLIENTI = 0, FORNITORI = 0, PROSPECT = 0 "
            +" WHERE NOMECAMPO = 'VOTO20'";

            matrice_comandi_sql[69, 1] = "INSERT INTO [TAMAG00F] (TAMGCO, [TAMGDE],  [X_UPID], [X_RRNO] ) VALUES ( 3, 'MAGAZZINO CLAV CLIENTI', 1, 3 ) ";
            
            // Creation dates are aligned between P22_ARTICOLI and P22_PREVENTIVI that share a
            // CODICE. The steps run in this order: copy quote dates to articles, copy article
            // dates to quotes, set any article still at 0 to 20111231, then copy article dates to
            // quotes again. Without the final copy, quotes whose article only got the fixed date
            // would stay at 0.
            matrice_comandi_sql[70, 1] = " UPDATE P22_ARTICOLI "
                + " SET  P22_ARTICOLI.DATACREAZIONE = P22_PREVENTIVI.DATACREAZIONE FROM P22_ARTICOLI INNER JOIN P22_PREVENTIVI ON "
                + " P22_ARTICOLI.CODICE = P22_PREVENTIVI.CODICE "
                + " WHERE P22_ARTICOLI.DATACREAZIONE = 0 AND "
                + " P22_PREVENTIVI.DATACREAZIONE > 0";

            matrice_comandi_sql[70, 2] = " UPDATE P22_PREVENTIVI "
                + " SET  P22_PREVENTIVI.DATACREAZIONE = P22_ARTICOLI.DATACREAZIONE FROM P22_PREVENTIVI INNER JOIN P22_ARTICOLI ON "
                + " P22_PREVENTIVI.CODICE = P22_ARTICOLI.CODICE "
                + " WHERE P22_PREVENTIVI.DATACREAZIONE = 0 AND "
                + " P22_ARTICOLI.DATACREAZIONE > 0";

            matrice_comandi_sql[70, 3] = " UPDATE P22_ARTICOLI "
                + " SET  P22_ARTICOLI.DATACREAZIONE = 20111231 WHERE P22_ARTICOLI.DATACREAZIONE = 0";

            matrice_comandi_sql[70, 4] = " UPDATE P22_PREVENTIVI "
                + " SET  P22_PREVENTIVI.DATACREAZIONE = P22_ARTICOLI.DATACREAZIONE FROM P22_PREVENTIVI INNER JOIN P22_ARTICOLI ON "
                + " P22_PREVENTIVI.CODICE = P22_ARTICOLI.CODICE "
                + " WHERE P22_PREVENTIVI.DATACREAZIONE = 0 AND "
                + " P22_ARTICOLI.DATACREAZIONE > 0";

            matrice_comandi_sql[71, 1] = SqlBralarex.AlterTableCharSqlServer("DIPENDENTI", "QUALIFICA", 2);

            matrice_comandi_sql[72, 1] = "ALTER TABLE [EMAILTEST] ALTER COLUMN [DESCRIZIONE] varchar(255)";

            matrice_comandi_sql[73, 1] = "INSERT INTO BTPRVX0F ( BTKEY, BTDPRV, X_UPID,X_RRNO) VALUES ('MB','MONZA BRIANZA', 1,107)";
            matrice_comandi_sql[73, 2] = "CREATE TABLE LINGUAGGI ("
                +"	 [ISOCODE] [varchar] (5) COLLATE Latin1_General_CI_AS NOT NULL , "
                +"	 [DESCRIZIONE] [varchar] (50) COLLATE Latin1_General_CI_AS NULL , "
                
                +"	 [DATAMODIFICA] [int] NOT NULL , "
                +"	 [UTENTE] [int] NOT NULL , "
                +"	 [CONTA] [int] NOT NULL , "
                +"	 [DATACREAZIONE] [int] NOT NULL "
                +" ) ON [PRIMARY] ";


            matrice_comandi_sql[73, 3] = SqlBralarex.CreateIndiceUnivocoCONTA("LINGUAGGI");
            matrice_comandi_sql[73, 4] = SqlBralarex.AlterTablePrimaryKey1("LINGUAGGI", "ISOCODE");
            matrice_comandi_sql[73, 5] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("LINGUAGGI");
            matrice_comandi_sql[73, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("LINGUAGGI");
            matrice_comandi_sql[73, 7] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("LINGUAGGI");

            matrice_comandi_sql[73, 8] = "INSERT INTO LINGUAGGI ( ISOCODE, DESCRIZIONE, DATACREAZIONE, CONTA)  "
                + "SELECT 'de-CH','German (Switzerland)',20130523,1" 
                + " UNION ALL"
                + " SELECT 'de-DE','German (Germany)',20130523,2 "
                + " UNION ALL"
                + " SELECT 'en','English',20130523,3 "
                + " UNION ALL"
                + " SELECT 'fr','French',20130523,4 "
                + " UNION ALL"
                + " SELECT 'fr-BE','French (Belgium)',20130523,5 "
                + " UNION ALL"
                + " SELECT 'it','Italian',20130523,6 "
                + " UNION ALL"
                + " SELECT 'nl-BE','Dutch (Belgium)',20130523,7 "
                + " UNION ALL"
                + " SELECT 'nl-NL','Dutch (Netherlands)',20130523,8 "
                + " UNION ALL"
                + " SELECT 'ro','Romanian',20130523,9 "
           ;

            matrice_comandi_sql[73, 9] = "UPDATE TACAM00F SET TACMST = 'P34' WHERE TACMCO = 'P33'"; 
            
            matrice_comandi_sql[74, 1] = SqlBralarex.AlterTableCharSqlServer("ANAGRAFICI2", "LINGUA", 5);
            matrice_comandi_sql[74, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("ANAGRAFICI2", "LINGUA", "");
            matrice_comandi_sql[74, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("ANAGRAFICI2", "LINGUA", "");


            // SFRIDI is created with all keys and defaults written out directly, using its own
            // constraint names. Its primary key is non-clustered, and CONTA gets a separate unique
            // index.
            matrice_comandi_sql[75, 1] = matrice_comandi_sql[75, 1] + " "
                + "CREATE TABLE [dbo].[SFRIDI] (      "
                +" 	[IDSFRIDO] [int] NOT NULL , "
		        +" 	[CODICEERP] [varchar] (25) COLLATE Latin1_General_CI_AS NOT NULL , "
		        +" 	[IDFAMIGLIA] [int] NOT NULL , "
		        +" 	[IDSOTTOCLASSE] [int] NOT NULL , "
		        +" 	[IDGEOMETRIA] [int] NULL , "
		        +" 	[COSTO] [float] NOT NULL , "
		        +" 	[PESOSPECIFICO] [float] NULL , "
		        +" 	[DATACREAZIONE] [int] NOT NULL , "
		        +" 	[DATAMODIFICA] [int] NOT NULL , "
		        +" 	[UTENTE] [int] NOT NULL , "
		        +" 	[CONTA] [int] NOT NULL , "
		        +" 	[DIMX] [float] NULL , "
		        +" 	[DIMY] [float] NULL , "
		        +" 	[DIMZ] [float] NULL , "
		        +" 	[DIAMETROMAX] [float] NULL , "
		        +" 	[DIAMETROMIN] [float] NULL , "
		        +" 	[SPESSORE] [float] NULL , "
		        +" 	[PESOLORDO] [float] NULL , "
		        +" 	[PESONETTO] [float] NULL , "
		        +" 	[AREA] [float] NULL , "
		        +" 	[VOLUME] [float] NULL , "
		        +" 	[NOTE] [varchar] (500) COLLATE Latin1_General_CI_AS NULL , "
		        +" 	[CHIAVE] [float] NULL , "
		        +" 	[AREALATERALE] [float] NULL , "
		        +" 	[SEZIONE] [float] NULL , "
		        +" 	[AREAPIANA] [float] NULL,      "
		        +" 	[STATO] [varchar] (1) COLLATE Latin1_General_CI_AS NULL,        "
		        +" 	[MOVINANNO] [int] NOT NULL , "
		        +" 	[MOVINNUMR] [int] NOT NULL , "
		        +" 	[MOVINRIGA] [int] NOT NULL ,        "
		        +" 	[MOVOUTANNO] [int] NOT NULL , "
		        +" 	[MOVOUTNUMR] [int] NOT NULL , "
		        +" 	[MOVOUTRIGA] [int] NOT NULL ,        "
		        +" 	[DATAEXPORT] [int] NOT NULL , "
		        +" 	[DATAIMPORT] [int] NOT NULL , "
		        +" 	[DITTA] [int] NOT NULL ,        "
		        +" 	[ORDPROANNOIMP] [int] NOT NULL , "
		        +" 	[ORDPRONUMRIMP] [int] NOT NULL , "
		        +" 	[ORDPRORIGAIMP] [int] NOT NULL,   "
		        +" 	[MAGAZZINO] [int] NOT NULL,   "
		        +" 	[UBICAZIONE] [varchar] (3) COLLATE Latin1_General_CI_AS NOT NULL "
                +" ) ON [PRIMARY]";


            matrice_comandi_sql[75, 2] = matrice_comandi_sql[75, 2] + " "
                +" ALTER TABLE [dbo].[SFRIDI] ADD "
		        +" 	CONSTRAINT [PK_SFRIDI] PRIMARY KEY  NONCLUSTERED "
		        +" 	( "
			    +"         [IDSFRIDO] "
		        +" 	)  ON [PRIMARY] ";


            matrice_comandi_sql[75, 3] = matrice_comandi_sql[75, 3] + " "
                +"  CREATE  UNIQUE  INDEX [IDSFRIDI] ON [dbo].[SFRIDI]([CONTA]) ON [PRIMARY]";


            matrice_comandi_sql[75, 4] = matrice_comandi_sql[75, 4] + " "
                +" ALTER TABLE [SFRIDI] WITH NOCHECK ADD "
		        +" 	CONSTRAINT [SFRIDI_COSTO__1] DEFAULT (0) FOR [COSTO], "
		        +" 	CONSTRAINT [SFRIDI_PESOS__1] DEFAULT (0) FOR [PESOSPECIFICO], "
		        +" 	CONSTRAINT [SFRIDI_DATAC__1] DEFAULT (0) FOR [DATACREAZIONE], "
		        +" 	CONSTRAINT [SFRIDI_DATAM__1] DEFAULT (0) FOR [DATAMODIFICA], "
		        +" 	CONSTRAINT [SFRIDI_UTENT__1] DEFAULT (1) FOR [UTENTE], "
		        +" 	CONSTRAINT [SFRIDI_CONTA__1] DEFAULT (0) FOR [CONTA], "
		        +" 	CONSTRAINT [CK_SFRIDI_CHIAVE] DEFAULT (0) FOR [CHIAVE], "
		        +" 	CONSTRAINT [CK_SFRIDI_AREALATERALE] DEFAULT (0) FOR [AREALATERALE], "
		        +" 	CONSTRAINT [CK_SFRIDI_SEZIONE] DEFAULT (0) FOR [SEZIONE], "
		        +" 	CONSTRAINT [CK_SFRIDI_AREAPIANA] DEFAULT (0) FOR [AREAPIANA],      "
		        +" 	CONSTRAINT [CK_SFRIDI_MOVINANNO] DEFAULT (0) FOR [MOVINANNO], "
		        +" 	CONSTRAINT [CK_SFRIDI_MOVINNUMR] DEFAULT (0) FOR [MOVINNUMR], "
		        +" 	CONSTRAINT [CK_SFRIDI_MOVINRIGA] DEFAULT (0) FOR [MOVINRIGA],        "
		        +" 	CONSTRAINT [CK_SFRIDI_MOVOUTANNO] DEFAULT (0) FOR [MOVOUTANNO], "
		        +" 	CONSTRAINT [CK_SFRIDI_MOVOUTNUMR] DEFAULT (0) FOR [MOVOUTNUMR], "
		        +" 	CONSTRAINT [CK_SFRIDI_MOVOUTRIGA] DEFAULT (0) FOR [MOVOUTRIGA], "
		        +" 	CONSTRAINT [CK_SFRIDI_DATAEXPORT] DEFAULT (0) FOR [DATAEXPORT], "
		        +" 	CONSTRAINT [CK_SFRIDI_DATAIMPORT] DEFAULT (0) FOR [DATAIMPORT], "
		        +" 	CONSTRAINT [CK_SFRIDI_DITTA] DEFAULT (1) FOR [DITTA],        "
		        +" 	CONSTRAINT [CK_SFRIDI_ORDPROANNOIMP] DEFAULT (0) FOR [ORDPROANNOIMP], "
		        +" 	CONSTRAINT [CK_SFRIDI_ORDPRONUMRIMP] DEFAULT (0) FOR [ORDPRONUMRIMP], "
		        +" 	CONSTRAINT [CK_SFRIDI_ORDPRORIGAIMP] DEFAULT (0) FOR [ORDPRORIGAIMP],"
                +" CONSTRAINT [UBICAZIONI__CODIC__SFRIDI] DEFAULT (' ') FOR [UBICAZIONE], "
                +" CONSTRAINT [CK__MAGAZ__SFRIDI] DEFAULT (1) FOR [MAGAZZINO]";
                ;

            // DATAUSCITA is added in a later step, because row 75 already uses all four of its
            // statement slots for SFRIDI.
            matrice_comandi_sql[76, 1] = SqlBralarex.AlterTableINTSqlServer("SFRIDI", "DATAUSCITA");
            matrice_comandi_sql[76, 2] = SqlBralarex.AlterTableConstraintINTSqlServer("SFRIDI", "DATAUSCITA", 0);
            matrice_comandi_sql[76, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("SFRIDI", "DATAUSCITA", 0);

            matrice_comandi_sql[76, 4] = "INSERT INTO [TAMAG00F] (TAMGCO, [TAMGDE],  [X_UPID], [X_RRNO] ) VALUES ( 5, 'MAGAZZINO SFRIDI', 1, 5 ) ";
            matrice_comandi_sql[76, 5] = "INSERT INTO [TAMAG00F] (TAMGCO, [TAMGDE],  [X_UPID], [X_RRNO] ) VALUES ( 6, 'MAGAZZINO NOLEGGI', 1, 6 ) ";

            matrice_comandi_sql[77, 1] = SqlBralarex.AlterTableFloatSqlServer("VENDORRATING", "QTANC");
            matrice_comandi_sql[77, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("VENDORRATING", "QTANC", 0);
            matrice_comandi_sql[77, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("VENDORRATING", "QTANC", 0);

            matrice_comandi_sql[78, 1] = SqlBralarex.AlterTableCharSqlServer("ORDACQRIGHE", "SEGNOACQ", 1);
            matrice_comandi_sql[78, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("ORDACQRIGHE", "SEGNOACQ", "1");
            matrice_comandi_sql[78, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("ORDACQRIGHE", "SEGNOACQ", "1");

            // Copies QTALOTTO into QTALOTTOMAGAZ wherever the two differ.
            matrice_comandi_sql[79, 1] = " UPDATE LOTTIDOC SET QTALOTTOMAGAZ = QTALOTTO  WHERE QTALOTTOMAGAZ <> QTALOTTO";

            // Two existing document types are rewritten in place by code: ADD becomes OCB and M04
            // becomes FBP. The first one names FBP as a linked code, so both must land in the same
            // step.
            matrice_comandi_sql[80, 1] = "UPDATE TAORN00F SET "
                    +" TAORCO = 'OCB', TACOIN = 1, TAATCO = 'OCL', "
                    +" TAORDE = 'ORDINE CLIENTE PRELIEVO', TAORDS = 'ORDER', TAORFB = 'F', TAORTE = ' ', TAORTD = 1, TAORTF = ' ', "
		            +" TAORD2 = 'ORDER', TAORD3 = 'ORDER', TAORGE = 'FBP', TAORGV = ' ' "
	                +" WHERE TAORCO = 'ADD'";

            matrice_comandi_sql[80, 2] = "UPDATE TAORN00F SET "
                    +" TAORCO = 'FBP', TACOC1 = ' ', "
		            +" TAORDE = 'PRELIEVO SEGUE FATTURA', TAORDS = 'BUONO DI PRELIEVO', TAORTE = 'S', TAORTD = 1, TAORTF = 'DDT', TAORIN = 4, TAORFA = 'F', TAORTR = 'D', TAORFT = 'F', TAORFC = 'F', TAORFN = 'F', TAORFL = 'F', "
		            +" TAORD2 = 'BUONO PREL', TAORD3 = 'BUONO PREL', TAORGV = 'C14', TAORGT = '001' "
                    +" WHERE TAORCO = 'M04'";

            // Adds a numbering record for the year 2013. Its CONTA is taken as one above the
            // current highest CONTA, so it never collides with an existing CONTA value.
            matrice_comandi_sql[80, 3] = "INSERT INTO NUMERATORI "
                +" (ANNO,CODICE,ULTIMONUMERO,SUFFISSO, UTENTE, CONTA, "
                +"  TIPODOC, DESCRIZIONE) "
                +" SELECT  2013 AS ANNO, 4 AS CODICE, 0 ULTIMONUMERO, "
                +" 'V' AS SUFFISSO, 1 AS UTENTE, (MAX(CONTA) + 1) AS CONTA, "
                +" 'DDT' AS TIPODOC, 'BUONO DI PRELIEVO' AS DESCRIZIONE FROM NUMERATORI ";

            matrice_comandi_sql[80, 4] = "UPDATE TAORN00F SET "
                +" TAATCO = 'VEN' WHERE TAORCO = 'DDL'";

            matrice_comandi_sql[80, 5] = "UPDATE TAORN00F SET "
                +" TAORDE = 'BOLLA SEGUE FATTURA' WHERE TAORCO = 'F01'";

            matrice_comandi_sql[80, 6] = "UPDATE TAORN00F SET "
                +" TAORDE = 'FATTURA SENZA BOLLA' WHERE TAORCO = 'F05'";
                


            // IDRIGA is first set to 1 on existing rows and given a default of 1. Only then is it
            // made NOT NULL, which a primary key column requires. After that, the old key is
            // dropped and rebuilt with four columns, so rows that differ only by IDRIGA can
            // coexist.
            matrice_comandi_sql[81, 1] = SqlBralarex.AlterTableINTSqlServer("GT16_GT07_TABELLE","IDRIGA");
            matrice_comandi_sql[81, 2] = SqlBralarex.UpdateTableConstraintINTSqlServer("GT16_GT07_TABELLE", "IDRIGA", 1);
            matrice_comandi_sql[81, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("GT16_GT07_TABELLE", "IDRIGA",1);
            matrice_comandi_sql[81, 4] = "ALTER TABLE [GT16_GT07_TABELLE] Alter COLUMN [IDRIGA] INT NOT NULL";
            matrice_comandi_sql[81, 5] = SqlBralarex.DropPrimaryKey("GT16_GT07_TABELLE");
            matrice_comandi_sql[81, 6] = SqlBralarex.AlterTablePrimaryKey4("GT16_GT07_TABELLE", "IDFAMIGLIA", "IDTABELLA", "IDRECORD","IDRIGA");

            matrice_comandi_sql[82, 1] = "ALTER TABLE [GT07_TABELLE] ALTER COLUMN [TABELLA] varchar(30)";

            matrice_comandi_sql[83, 1] = SqlBralarex.AlterTableFloatSqlServer("P22_MATERIALI_M20", "MIAAREA");
            matrice_comandi_sql[83, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("P22_MATERIALI_M20", "MIAAREA", 0);
            matrice_comandi_sql[83, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("P22_MATERIALI_M20", "MIAAREA", 0);

            // The view is dropped first because CREATE VIEW fails when the name already exists.
            // The new definition sums MIAAREA, which is why this step must come after row 83 adds
            // that column.
            matrice_comandi_sql[84, 1] = "DROP VIEW VISTA_MATERIALI_P22_M20";
            matrice_comandi_sql[84, 2] = "CREATE VIEW VISTA_MATERIALI_P22_M20 " 
            + " AS "
            +" ( "
	        + " SELECT CODICE,IDPREVENTIVO, "
		    + " SUM (PESOLORDO) AS PESOLORDO, "
		    + " SUM (PESONETTO) AS PESONETTO, "
		    + " SUM (AREA) AS AREA, "
		    + " SUM (MIAAREA) AS MIAAREA, "
		    + " SUM (VOLUME) AS VOLUME "
	        + " FROM P22_MATERIALI_M20 "
	        + " GROUP BY "
	        + " CODICE,IDPREVENTIVO  "
            +" )";

            // These two columns get their values updated, but no default is added in this step.
            matrice_comandi_sql[85, 1] = SqlBralarex.AlterTableINTSqlServer("P22_PREVENTIVI", "DATAIMPORT");
            matrice_comandi_sql[85, 2] = SqlBralarex.AlterTableINTSqlServer("P22_PREVENTIVI", "DATAEXPORT");
            matrice_comandi_sql[85, 3] = SqlBralarex.UpdateTableConstraintINTSqlServer("P22_PREVENTIVI", "DATAIMPORT", 0);
            matrice_comandi_sql[85, 4] = SqlBralarex.UpdateTableConstraintINTSqlServer("P22_PREVENTIVI", "DATAEXPORT", 0);

            matrice_comandi_sql[85, 5] = SqlBralarex.AlterTableCharSqlServer("P22_PREVENTIVI", "FIRMA", 500);
            matrice_comandi_sql[85, 6] = SqlBralarex.AlterTableConstraintCharSqlServer("P22_PREVENTIVI", "FIRMA", "");
            matrice_comandi_sql[85, 7] = SqlBralarex.UpdateTableConstraintCharSqlServer("P22_PREVENTIVI", "FIRMA", "");

            // The update runs before the default is attached. Either order leaves existing rows at
            // 0, because the update sets the value explicitly.
            matrice_comandi_sql[85, 8] = SqlBralarex.AlterTableINTSqlServer("DOC03_FILESARTICOLI", "PREFERITO");
            matrice_comandi_sql[85, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("DOC03_FILESARTICOLI", "PREFERITO", 0);
            matrice_comandi_sql[85, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("DOC03_FILESARTICOLI", "PREFERITO",0);




            // The key is CODICE, IDPREVENTIVO and IDRIGA, so there is one row per quote line.
            // BESTP22 is added to this table in row 88.
            matrice_comandi_sql[86, 1] = matrice_comandi_sql[86, 1] + " "
            + "CREATE TABLE P22_PREVENTIVI_ACQ  (" 
            +" "	
			+" [CODICE] [varchar] (25) COLLATE Latin1_General_CI_AS NOT NULL , "
			+" [IDPREVENTIVO] [int] NOT NULL , "
			+" [IDRIGA] [int] NOT NULL , "
			
            +" [CODICEERP] [varchar] (25) COLLATE Latin1_General_CI_AS NOT NULL , "
			+" [PREVACQANNO] [int] NOT NULL , "
			+" [PREVACQNUMR] [int] NOT NULL , "
			+" [PREVACQRIGA] [int] NOT NULL , "
			
            +" [TIPOANAGR] [int] NOT NULL , "
			+" [CODEANAGR] [int] NOT NULL , "
			+" [QTALOTTO] [float] NULL , "
			+" [COSTO] [float] NULL , "
			+" [DATAINPUT] [int] NOT NULL , "
			+" [CONTA] [int] NOT NULL , "
			+" [DATACREAZIONE] [int] NOT NULL , "
			+" [DATAMODIFICA] [int] NOT NULL , "
			+" [UTENTE] [int] NOT NULL "
            +") ";

            matrice_comandi_sql[86, 2] = SqlBralarex.AlterTablePrimaryKey3("P22_PREVENTIVI_ACQ", "CODICE", "IDPREVENTIVO", "IDRIGA");
            matrice_comandi_sql[86, 3] = SqlBralarex.CreateIndiceUnivocoCONTA("P22_PREVENTIVI_ACQ");
            matrice_comandi_sql[86, 4] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("P22_PREVENTIVI_ACQ");
            matrice_comandi_sql[86, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("P22_PREVENTIVI_ACQ");
            matrice_comandi_sql[86, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("P22_PREVENTIVI_ACQ");
            matrice_comandi_sql[86, 7] = SqlBralarex.AlterTableConstraintINTSqlServer("P22_PREVENTIVI_ACQ", "TIPOANAGR", 0);
            matrice_comandi_sql[86, 8] = SqlBralarex.AlterTableConstraintINTSqlServer("P22_PREVENTIVI_ACQ", "CODEANAGR", 0); 


            matrice_comandi_sql[87, 1] = SqlBralarex.AlterTableFloatSqlServer("PREVACQRIGHE", "PREZZONPROPOSTO");
            matrice_comandi_sql[87, 2] = SqlBralarex.AlterTableConstraintFloatSqlServer("PREVACQRIGHE", "PREZZONPROPOSTO", 0);
            matrice_comandi_sql[87, 3] = SqlBralarex.UpdateTableConstraintFloatSqlServer("PREVACQRIGHE", "PREZZONPROPOSTO", 0);
            
            matrice_comandi_sql[87, 4] = SqlBralarex.AlterTableINTSqlServer("PREVACQRIGHE", "BESTP22");
            matrice_comandi_sql[87, 5] = SqlBralarex.UpdateTableConstraintINTSqlServer("PREVACQRIGHE", "BESTP22", 0);
            matrice_comandi_sql[87, 6] = SqlBralarex.AlterTableConstraintINTSqlServer("PREVACQRIGHE", "BESTP22", 0);
            
            matrice_comandi_sql[87, 7] = SqlBralarex.AlterTableConstraintINTSqlServer("P22_PREVENTIVI_ACQ", "DATAINPUT", 0);



            matrice_comandi_sql[88, 1] = SqlBralarex.AlterTableINTSqlServer("P22_PREVENTIVI_ACQ", "BESTP22");
            matrice_comandi_sql[88, 2] = SqlBralarex.UpdateTableConstraintINTSqlServer("P22_PREVENTIVI_ACQ", "BESTP22", 0);
            matrice_comandi_sql[88, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("P22_PREVENTIVI_ACQ", "BESTP22", 0);


            matrice_comandi_sql[89, 1] = SqlBralarex.AlterTableCharSqlServer("ACH02_TRANSAZIONIPRESENT", "HHS", 2);
            matrice_comandi_sql[89, 2] = SqlBralarex.AlterTableCharSqlServer("ACH02_TRANSAZIONIPRESENT", "MMS", 2);
            matrice_comandi_sql[89, 3] = SqlBralarex.AlterTableCharSqlServer("ACH02_TRANSAZIONIPRESENT", "SSS", 2);

            // The calculation table copies the time-part columns (HHS, MMS, SSS) that are added to
            // ACH02 earlier in this same step.
            matrice_comandi_sql[89, 4] = matrice_comandi_sql[89, 4] + " "
                + " CREATE TABLE ACH03_TRANSAZIONIPRESENTCALC ("
            + "  [DIPENDENTE] [int] NOT NULL , "
            +" 	[BADGE] [int] NULL , "
            +" 	[DATATRAN] [int] NOT NULL , "
            +" 	[ORATRAN] [int] NOT NULL , "
            +" 	[ORATRANS] [varchar] (6) COLLATE Latin1_General_CI_AS NOT NULL , "
            +" 	[HHS] [varchar] (2) COLLATE Latin1_General_CI_AS NULL , "
            +" 	[MMS] [varchar] (2) COLLATE Latin1_General_CI_AS NULL , "
            +" 	[SSS] [varchar] (2) COLLATE Latin1_General_CI_AS NULL , "
            +" 	[CODICETRAN] [int] NOT NULL , "
            +" 	[DATACREAZIONE] [int] NOT NULL , "
            +" 	[DATAMODIFICA] [int] NOT NULL , "
            +" 	[UTENTE] [int] NOT NULL , "
            +" 	[CONTA] [int] NOT NULL , "
            +" 	[NOME] [varchar] (50) COLLATE Latin1_General_CI_AS NULL , "
            +" 	[COGNOME] [varchar] (50) COLLATE Latin1_General_CI_AS NULL , "
            +" 	[ESPORTATO] [varchar] (1) COLLATE Latin1_General_CI_AS NULL , "
            +" 	[AZIENDAPRESENT] [varchar] (10) COLLATE Latin1_General_CI_AS NULL  "
            +"	 ) ON [PRIMARY] ";

    // The key includes ORATRANS, so there can be several transactions per employee, day and code.
    matrice_comandi_sql[89, 5] = SqlBralarex.AlterTablePrimaryKey4("ACH03_TRANSAZIONIPRESENTCALC", "DIPENDENTE", "DATATRAN", "ORATRANS", "CODICETRAN");
    matrice_comandi_sql[89, 6] = SqlBralarex.AlterTableConstraintINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "DATAMODIFICA", 0);
    matrice_comandi_sql[89, 7] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("ACH03_TRANSAZIONIPRESENTCALC");

            
    matrice_comandi_sql[89, 8] = SqlBralarex.AlterTableCharSqlServer("ACH02_TRANSAZIONIPRESENT", "ORATRANS", 6);

    matrice_comandi_sql[90, 1] = SqlBralarex.AlterTableINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "TOTALEMONTEORE");
    matrice_comandi_sql[90, 2] = SqlBralarex.UpdateTableConstraintINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "TOTALEMONTEORE", 0);
    matrice_comandi_sql[90, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "TOTALEMONTEORE", 0);


    matrice_comandi_sql[90, 4] = SqlBralarex.AlterTableCharSqlServer("ANAGRAFICI2", "CODICEAGG1", 20);
    matrice_comandi_sql[90, 5] = SqlBralarex.AlterTableConstraintCharSqlServer("ANAGRAFICI2", "CODICEAGG1", "");
    matrice_comandi_sql[90, 6] = SqlBralarex.UpdateTableConstraintCharSqlServer("ANAGRAFICI2", "CODICEAGG1", "");

    matrice_comandi_sql[90, 7] = SqlBralarex.AlterTableCharSqlServer("TIPOPAGAMENTO", "CODICEEDI1", 10);
    matrice_comandi_sql[90, 8] = SqlBralarex.AlterTableConstraintCharSqlServer("TIPOPAGAMENTO", "CODICEEDI1", "");
    matrice_comandi_sql[90, 9] = SqlBralarex.UpdateTableConstraintCharSqlServer("TIPOPAGAMENTO", "CODICEEDI1", "");
    // Sets the payment type codes for the listed IDTIPO values. Rows with other IDTIPO values keep
    // the empty default set just above.
    matrice_comandi_sql[90, 10] = "UPDATE TIPOPAGAMENTO SET CODICEEDI1 = 'MP01' WHERE IDTIPO = '01' OR IDTIPO = '07'";

    matrice_comandi_sql[91, 1] = "UPDATE TIPOPAGAMENTO SET CODICEEDI1 = 'MP05' WHERE IDTIPO = '02'";
    matrice_comandi_sql[91, 2] = "UPDATE TIPOPAGAMENTO SET CODICEEDI1 = 'MP12' WHERE IDTIPO = '03'";

    matrice_comandi_sql[91, 3] = SqlBralarex.AlterTableCharSqlServer("TAORN00F", "CODICEEDI1", 10);
    matrice_comandi_sql[91, 4] = SqlBralarex.AlterTableConstraintCharSqlServer("TAORN00F", "CODICEEDI1", "");
    matrice_comandi_sql[91, 5] = SqlBralarex.UpdateTableConstraintCharSqlServer("TAORN00F", "CODICEEDI1", "");

    // Invoice types get TD04 only for the listed credit-note codes in the next statement. All
    // other document types keep the empty default.
    matrice_comandi_sql[91, 6] = "UPDATE TAORN00F SET CODICEEDI1 = 'TD01' WHERE TAORCO = 'F01' OR TAORCO = 'F02' OR TAORCO = 'F03' OR TAORCO = 'F04' OR TAORCO = 'F05' OR TAORCO = 'F06'  OR TAORCO = 'F03' OR TAORCO = 'F04' OR TAORCO = 'F05' OR TAORCO = 'F06'  OR TAORCO = 'FAE' OR TAORCO = 'FAI'";
    matrice_comandi_sql[91, 7] = "UPDATE TAORN00F SET CODICEEDI1 = 'TD04' WHERE TAORCO = 'N01' OR TAORCO = 'N02' OR TAORCO = 'N07' OR TAORCO = 'N08' OR TAORCO = 'N09'";

    matrice_comandi_sql[91, 8] = SqlBralarex.AlterTableINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "MONTEORE");
    matrice_comandi_sql[91, 9] = SqlBralarex.UpdateTableConstraintINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "MONTEORE", 0);
    matrice_comandi_sql[91, 10] = SqlBralarex.AlterTableConstraintINTSqlServer("ACH03_TRANSAZIONIPRESENTCALC", "MONTEORE", 0);


    // The daily log table is keyed on employee and date, so there is one row per employee per day.
    matrice_comandi_sql[92, 1] = "CREATE TABLE ACH04_LIBROGIORNALE ( "
		+" [CODDIP] [int] NOT NULL,  "
        +" [DATATRANMAT] [int] NOT NULL,  "
		+" [BADGE] [char](10) NULL,  "
		+" [TEMPOMIN] [int] NOT NULL,  "
		+" [DATACREAZIONE] [int] NULL,  "
		+" [DATAMODIFICA] [int] NULL,  "
		+" [UTENTE] [int] NULL,  "
		+" [CONTA] [int] NULL,  "
		+" [TEMPOORE] [decimal](14, 3) NULL )";

    matrice_comandi_sql[92, 2] = SqlBralarex.AlterTablePrimaryKey2("ACH04_LIBROGIORNALE", "CODDIP", "DATATRANMAT");
    matrice_comandi_sql[92, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("ACH04_LIBROGIORNALE", "DATAMODIFICA", 0);
    matrice_comandi_sql[92, 4] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("ACH04_LIBROGIORNALE");
    matrice_comandi_sql[92, 5] = SqlBralarex.AlterTableConstraintINTSqlServer("ACH04_LIBROGIORNALE", "DATACREAZIONE", 0);


    matrice_comandi_sql[93, 1] = SqlBralarex.AlterTableINTSqlServer("TEMPI", "PERCTEMPOPAGA");
    matrice_comandi_sql[93, 2] = SqlBralarex.UpdateTableConstraintINTSqlServer("TEMPI", "PERCTEMPOPAGA", 0);
    matrice_comandi_sql[93, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("TEMPI", "PERCTEMPOPAGA", 0);

    matrice_comandi_sql[93, 4] = SqlBralarex.AlterTableINTSqlServer("TEMPI", "PERCTEMPOPREV");
    matrice_comandi_sql[93, 5] = SqlBralarex.UpdateTableConstraintINTSqlServer("TEMPI", "PERCTEMPOPREV", 0);
    matrice_comandi_sql[93, 6] = SqlBralarex.AlterTableConstraintINTSqlServer("TEMPI", "PERCTEMPOPREV", 0);

    matrice_comandi_sql[94, 1] = "CREATE TABLE [NCAZIONICORRETTIVE] ("
			+" [CODICE] [int] NOT NULL , "
			+" [DESCRIZIONE] [varchar] (100) COLLATE Latin1_General_CI_AS NOT NULL , "
			+" [COSTOORA] [float] NOT NULL , "
			+" [DATACREAZIONE] [int] NOT NULL , "
		    +"	[DATAMODIFICA] [int] NOT NULL , "
			+" [UTENTE] [int] NOT NULL , "
			+" [CONTA] [int] NOT NULL "
			+" ) ON [PRIMARY]";


    matrice_comandi_sql[94, 2] = SqlBralarex.CreateIndiceUnivocoCONTA("NCAZIONICORRETTIVE");
    matrice_comandi_sql[94, 3] = SqlBralarex.AlterTablePrimaryKey1("NCAZIONICORRETTIVE", "CODICE");
    matrice_comandi_sql[94, 4] = SqlBralarex.AlterTableConstraintINTSqlServerUTENTE("NCAZIONICORRETTIVE");
    matrice_comandi_sql[94, 5] = SqlBralarex.AlterTableConstraintINTSqlServerDATACREAZIONE("NCAZIONICORRETTIVE");
    matrice_comandi_sql[94, 6] = SqlBralarex.AlterTableConstraintINTSqlServerDATAMODIFICA("NCAZIONICORRETTIVE");

    matrice_comandi_sql[95, 1] = SqlBralarex.AlterTableINTSqlServer("NCTESTATE", "IDOPERATORE");
    matrice_comandi_sql[95, 2] = SqlBralarex.UpdateTableConstraintINTSqlServer("NCTESTATE", "IDOPERATORE", 0);
    matrice_comandi_sql[95, 3] = SqlBralarex.AlterTableConstraintINTSqlServer("NCTESTATE", "IDOPERATORE", 0);


    matrice_comandi_sql[96, 1] = SqlBralarex.AlterTableCharSqlServer("RETTIFICHEMAGAZ", "LOTTO01", 40);
    matrice_comandi_sql[96, 2] = SqlBralarex.AlterTableConstraintCharSqlServer("RETTIFICHEMAGAZ", "LOTTO01", "");
    matrice_comandi_sql[96, 3] = SqlBralarex.UpdateTableConstraintCharSqlServer("RETTIFICHEMAGAZ", "LOTTO01", "");

        }
        /// <summary>
        /// Runs the upgrade from the version read when the object was built.
        /// </summary>
        public bool AggiornaDatabase()
        {
            return AggiornaDatabase(versione);
        }
        /// <summary>
        /// Applies every step whose label is accepted by VM.IsToUpdate against the version reached
        /// so far. If mia is empty or whitespace, nothing runs. A null mia throws on Trim.
        /// </summary>
        public bool AggiornaDatabase(string mia)
        {
            string str = "";
            // This is one buffer of ten statements, reused for every step. Each step overwrites
            // all ten slots, because k runs from 1 to 10, so no statement carries over from a
            // previous step.
            string[] sqlcomando = new string[10];

            if (mia.Trim().Length > 0)
            {
                for (int j = 0; j < matrice_comandi_sql.GetLength(0); j++)
                {
                    str = matrice_comandi_sql[j, 0];
                    if (VM.IsToUpdate(str, mia))
                    {
                        for (int k = 1; k < matrice_comandi_sql.GetLength(1); k++)
                        {
                            // Column k of the matrix goes into slot k-1 of the buffer. Slots left
                            // empty in the matrix are passed as empty strings.
                            sqlcomando[k - 1] = matrice_comandi_sql[j, k];
                        }

                        // The batch is logged with its version label before it is executed.
                        Ambiente.DatiTabella.DebugQuery(sqlcomando,str);
                        Ambiente.DatiTabella.EseguiComandi(sqlcomando);

                        // The reached version advances to this step's label, so later rows are
                        // compared against it rather than the original version. This is why the
                        // rows must be in ascending order.
                        mia = str;
                        // DBVERSION is recorded after each step. A later run resumes after the
                        // last recorded step instead of repeating the earlier ones.
                        Ambiente.Update("DBVERSION",mia);
                    }
                }
            }
            return false;
        }
    }
}
