/*
 * Holds one cycle row and turns it into a unit value. The DataRow constructor first chains the
 * parameterless one, so the article, processing and morphological sub-records already exist. It
 * then copies columns into them and into four output, cost-type and difficulty slots, builds
 * formula value collections when a database is given, and ends by calling CalcolaValoreUnitario.
 * That method prices either the processing, as four outputs times one cost weighted by cost type,
 * or, when no processing code is set, the morphological operation by its unit code. Assigning any
 * NFormulaInUso property recomputes GestioneFormule through ControllaGestioneFormule.
 */
using System;
using System.Data;
using Bralarex.Database;


namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Riga del ciclo
    /// </summary>
    public class P22_Ciclo : RecordCodiceIntero
    {
        /// <summary>
        /// Starts at 0 here, but the parameterless constructor sets it to 10, and the DataRow
        /// constructor then overwrites it from POSIZIONE.
        /// </summary>
        private int iPosizione = 0;        		
        /// <summary>
        /// The four outputs are slot-matched with TipoCosto1..4 and dcoeffDifficolta1..4.
        /// CalcolaValoreUnitario multiplies each one by the same single cost, chosen once per call.
        /// </summary>
        private double dOutput1 = 0;
		private double dOutput2 = 0;
		private double dOutput3 = 0;
		private double dOutput4 = 0;
        /// <summary>
        /// A value above 0 marks that slot's formula as in use. Writing through the NFormulaInUso
        /// properties keeps bGestioneFormule in step. The constructor's fallback branch for a slot
        /// runs only while this value is still 0.
        /// </summary>
        private int iNFormulaInUso1 = 0;
        private int iNFormulaInUso2 = 0;
        private int iNFormulaInUso3 = 0;
        private int iNFormulaInUso4 = 0;
        /// <summary>
        /// Filled from the FORMULAn column only in the constructor's fallback branch. There it is
        /// written straight to the field, so no setter side effect runs.
        /// </summary>
        private int iNFormulaAccessibile1 = 0;
        private int iNFormulaAccessibile2 = 0;
        private int iNFormulaAccessibile3 = 0;
        private int iNFormulaAccessibile4 = 0;
		/// <summary>
		/// These stay null unless the DataRow constructor receives a database and the row names a
		/// formula, or a caller assigns them through the properties.
		/// </summary>
		private TabellaP22FormuleMathValori oValoriFormula1 = null;
        private TabellaP22FormuleMathValori oValoriFormula2 = null;
        private TabellaP22FormuleMathValori oValoriFormula3 = null;
        private TabellaP22FormuleMathValori oValoriFormula4 = null;
        /// <summary>
        /// CalcolaValoreUnitario recognises only "P", "IP" and "F" after Trim, and the comparison
        /// is case-sensitive. The empty default, like any other code, adds nothing for that slot.
        /// </summary>
        private string sTipoCosto1 = "";
        private string sTipoCosto2 = "";
        private string sTipoCosto3 = "";
        private string sTipoCosto4 = "";
        /// <summary>
        /// Replaced by the constructors that take an article or a DataRow. The DataRow path fills
        /// only its Codice.
        /// </summary>
        private RecordArticolo _RecordArticolo2;
        /// <summary>
        /// Divisor for every "IP" term. The DataRow constructor replaces a stored 0 with 1.
        /// </summary>
        private double dQtaLotto = 0;
        private double dCostoProporzionale = 0;
        private double dCostoInvProporzionale = 0;
        private double dCostoOperazioneMorfologia = 0;
        /// <summary>
        /// Holds the sum of all terms rounded to five decimals. The three component costs below are
        /// stored unrounded.
        /// </summary>
        private double dValoreUnitarioCalcolato = 0;
        private P22_Lavorazione_Morfo _RecordP22_Lavorazione_Morfo;
        private P22_Lavorazione_Value _RecordP22_Lavorazione_Value;
        /// <summary>
        /// Defaults to 1 so it is neutral. It multiplies only the "P" terms, never the "IP" ones.
        /// </summary>
        private double dCoefficienteDiAggiornamentoTempoLavMateriale = 1;
        /// <summary>
        /// Derived flag, set by ControllaGestioneFormule whenever an in-use formula number is
        /// assigned through its property.
        /// </summary>
        private bool bGestioneFormule = false;

		/// <summary>
		/// Difficulty multipliers default to 1. They scale both "P" and "IP" terms of their slot. A
		/// null column keeps 1, but a stored 0 is kept and zeroes that slot.
		/// </summary>
		private double dcoeffDifficolta1 = 1;
		private double dcoeffDifficolta2 = 1;
		private double dcoeffDifficolta3 = 1;
		private double dcoeffDifficolta4 = 1;

        /// <summary>
        /// Numero della formula che verra inserita nella tabella formule
        /// </summary>
        public int NFormulaAccessibile1 { get { return iNFormulaAccessibile1; } set { iNFormulaAccessibile1 = value; } }
        /// <summary>
        /// Numero della formula che verra inserita nella tabella formule
        /// </summary>
        public int NFormulaAccessibile2 { get { return iNFormulaAccessibile2; } set { iNFormulaAccessibile2 = value; } }
        /// <summary>
        /// Numero della formula che verra inserita nel gsrapp
        /// </summary>
        public int NFormulaAccessibile3 { get { return iNFormulaAccessibile3; } set { iNFormulaAccessibile3 = value; } }
        /// <summary>
        /// Numero della formula che verra inserita nel gsrapp
        /// </summary>
        public int NFormulaAccessibile4 { get { return iNFormulaAccessibile4; } set { iNFormulaAccessibile4 = value; } }

        /// <summary>
        /// Per determinare se almeno una formula in una riga a una determinata routine e' attiva
        /// </summary>
        public bool GestioneFormule { get { return bGestioneFormule; } set { bGestioneFormule = value; } }
        /// <summary>
        /// Coefficiente che aggiorna il tempo di lavorazione sulla base della tipologia di materiale
        /// </summary>
        public double CoefficienteDiAggiornamentoTempoLavMateriale { get { return dCoefficienteDiAggiornamentoTempoLavMateriale; } set { dCoefficienteDiAggiornamentoTempoLavMateriale = value; } }
        /// <summary>
        /// Costo dell'operazione morfologica
        /// </summary>        
        public double CostoOperazioneMorfologia { get { return dCostoOperazioneMorfologia; } set { dCostoOperazioneMorfologia = value; } }
        /// <summary>
        /// Calcolato come segue: Output * Tempo
        /// </summary>        
        public double CostoProporzionale { get { return dCostoProporzionale; } set { dCostoProporzionale = value; } }
        /// <summary>
        /// Calcolato come segue: (Output * Tempo) / Qta lotto P12
        /// </summary>        
        public double CostoInvProporzionale { get { return dCostoInvProporzionale; } set { dCostoInvProporzionale = value; } }   
        /// <summary>
        /// Se costo prop. + costoinv.prop.+misuramorfologica
        /// </summary>        
        public double ValoreUnitarioCalcolato { get { return dValoreUnitarioCalcolato; } set { dValoreUnitarioCalcolato = value; } }  
        /// <summary>
        /// Qta per il calcolo della percentuale di incidenza
        /// </summary>
        public double QtaLotto { get { return dQtaLotto; } set { dQtaLotto = value; } }        
        /// <summary>
        /// P per proporzionale, IP per inversamente proporzionale
        /// </summary>
        public string TipoCosto1 { get { return sTipoCosto1; } set { sTipoCosto1 = value; } }
        /// <summary>
        /// P per proporzionale, IP per inversamente proporzionale
        /// </summary>
        public string TipoCosto2 { get { return sTipoCosto2; } set { sTipoCosto2 = value; } }
        /// <summary>
        /// P per proporzionale, IP per inversamente proporzionale
        /// </summary>
        public string TipoCosto3 { get { return sTipoCosto3; } set { sTipoCosto3 = value; } }
        /// <summary>
        /// P per proporzionale, IP per inversamente proporzionale
        /// </summary>
        public string TipoCosto4 { get { return sTipoCosto4; } set { sTipoCosto4 = value; } }
        /// <summary>
        /// Output 1 della routine quindi se 0,1 e il tempo di lavorazione e' 100 il costo di questa lavorazione sara' di 0,1*100
        /// </summary>
        public double Output1 { get { return dOutput1; } set { dOutput1 = value; } }
        /// <summary>
        /// Output 2 della routine quindi se 0,1 e il tempo di lavorazione e' 100 il costo di questa lavorazione sara' di 0,1*100
        /// </summary>
        public double Output2 { get { return dOutput2; } set { dOutput2 = value; } }
        /// <summary>
        /// Output 3 della routine quindi se 0,1 e il tempo di lavorazione e' 100 il costo di questa lavorazione sara' di 0,1*100
        /// </summary>
        public double Output3 { get { return dOutput3; } set { dOutput3 = value; } }
        /// <summary>
        /// Output 4 della routine quindi se 0,1 e il tempo di lavorazione e' 100 il costo di questa lavorazione sara' di 0,1*100
        /// </summary>
        public double Output4 { get { return dOutput4; } set { dOutput4 = value; } }
        /// <summary>
        /// Formula usata effettivamente nel processing, se gestione formule e' attiva
        /// </summary>
        public int NFormulaInUso1 { get { return iNFormulaInUso1; } set { iNFormulaInUso1 = value; ControllaGestioneFormule(); } }
        /// <summary>
        /// Formula usata effettivamente nel processing, se gestione formule e' attiva
        /// </summary>
        public int NFormulaInUso2 { get { return iNFormulaInUso2; } set { iNFormulaInUso2 = value; ControllaGestioneFormule(); } }
        /// <summary>
        /// Formula usata effettivamente nel processing, se gestione formule e' attiva
        /// </summary>
        public int NFormulaInUso3 { get { return iNFormulaInUso3; } set { iNFormulaInUso3 = value; ControllaGestioneFormule(); } }
        /// <summary>
        /// Formula usata effettivamente nel processing, se gestione formule e' attiva
        /// </summary>
        public int NFormulaInUso4 { get { return iNFormulaInUso4; } set { iNFormulaInUso4 = value; ControllaGestioneFormule(); } }
        /// <summary>
        /// Record della lavorazione morfologica
        /// </summary>
        public P22_Lavorazione_Morfo RecordP22_Lavorazione_Morfo { get { return _RecordP22_Lavorazione_Morfo; } set { _RecordP22_Lavorazione_Morfo = value; } }
        /// <summary>
        /// Record dell'articolo 2
        /// </summary>
        public RecordArticolo RecordArticolo2 { get { return _RecordArticolo2; } set { _RecordArticolo2 = value; } }
       /// <summary>
        /// Record della lavorazione
        /// </summary>
        public P22_Lavorazione_Value RecordP22_Lavorazione_Value { get { return _RecordP22_Lavorazione_Value; } set { _RecordP22_Lavorazione_Value = value; } }    
        
        /// <summary>
        /// Posizione do inserimento del ciclo
        /// </summary>
        public int Posizione { get { return iPosizione; } set { iPosizione = value; } }

        /// <summary>
        /// Collezione valori variabili prima formula
        /// </summary>
        public TabellaP22FormuleMathValori ValoriFormula1 { get { return oValoriFormula1; } set { oValoriFormula1 = value; } }

        /// <summary>
        /// Collezione valori variabili seconda formula
        /// </summary>
        public TabellaP22FormuleMathValori ValoriFormula2 { get { return oValoriFormula2; } set { oValoriFormula2 = value; } }

        /// <summary>
        /// Collezione valori variabili terza formula
        /// </summary>
        public TabellaP22FormuleMathValori ValoriFormula3 { get { return oValoriFormula3; } set { oValoriFormula3 = value; } }         
        
        /// <summary>
        /// Collezione valori variabili quarta formula
        /// </summary>
        public TabellaP22FormuleMathValori ValoriFormula4 { get { return oValoriFormula4; } set { oValoriFormula4 = value; } }		
		  
		  
		  
		  
		/// <summary>
        /// gestione coefficienti di difficoltà
        /// </summary>
        public double CoeffDifficolta1 { get { return dcoeffDifficolta1; } set { dcoeffDifficolta1 = value; } }         
        /// <summary>
        /// gestione coefficienti di difficoltà
        /// </summary>
        public double CoeffDifficolta2 { get { return dcoeffDifficolta2; } set { dcoeffDifficolta2 = value; } }         
        /// <summary>
        /// gestione coefficienti di difficoltà
        /// </summary>
        public double CoeffDifficolta3 { get { return dcoeffDifficolta3; } set { dcoeffDifficolta3 = value; } }         
        /// <summary>
        /// gestione coefficienti di difficoltà
        /// </summary>
        public double CoeffDifficolta4 { get { return dcoeffDifficolta4; } set { dcoeffDifficolta4 = value; } }          
          

        #region Metodi publici

        /// <summary>
        /// Routine di creazione più semplice, non gestisce le formule
        /// </summary>
		public P22_Ciclo()
        {
			// Defaults for a row built in code: Codice 1 and position 10. The DataRow constructor
			// overwrites both from IDPREVENTIVO and POSIZIONE.
			base.Codice = 1;
			iPosizione = 10;

            // The three sub-records are created here so that every other constructor, all of which
            // chain to this one, can set their members directly without null checks.
            _RecordArticolo2 = new RecordArticolo();
			_RecordP22_Lavorazione_Morfo = new P22_Lavorazione_Morfo();		
			_RecordP22_Lavorazione_Value = new P22_Lavorazione_Value();		
        }
        /// <summary>
        /// Routine di creazione più semplice, non gestisce le formule
        /// </summary>
        public P22_Ciclo(RecordArticolo articolo)
            : this()
        {
            // Replaces the empty article created by this() with the one passed in.
            _RecordArticolo2 = articolo;
        }
        /// <summary>
        /// Riga del ciclo
        /// </summary>
        public P22_Ciclo(DataRow riga)
            : this(riga, null){}

        /// <summary>
        /// Riga del ciclo
        /// </summary>
        public P22_Ciclo(DataRow riga, DatabaseBralarex DB)
            : this()
        {
			// Shared by the four formula blocks below. Each block resets it to 5 before clamping
			// it to its own collection size.
			int Conta = 0;

            // These columns are read without a DBNull check, so System.Convert throws
            // InvalidCastException if POSIZIONE, IDPREVENTIVO, CONTA, QTALOTTO or COEFFTEMPOLAVMAT
            // is null.
            Posizione = System.Convert.ToInt32(riga["POSIZIONE"]);
            base.Codice = System.Convert.ToInt32(riga["IDPREVENTIVO"]);
            _RecordArticolo2.Codice = riga["CODICE"].ToString();
            base.Descrizione = riga["NOTEFASE"].ToString();
            base.Contatore = System.Convert.ToInt32(riga["CONTA"]);
            QtaLotto = System.Convert.ToDouble(riga["QTALOTTO"]);
            dCoefficienteDiAggiornamentoTempoLavMateriale = System.Convert.ToDouble(riga["COEFFTEMPOLAVMAT"]);

            // QtaLotto is the divisor of the "IP" terms. A 0 becomes 1, so that term then counts
            // in full: output 2, cost 50, lot 0 gives 2*50/1 = 100.
            if (dQtaLotto == 0)
            {
                dQtaLotto = 1;
            }

            // The coefficient multiplies every "P" term. A stored 0 would zero them all, so it
            // falls back to the neutral 1.
            if (dCoefficienteDiAggiornamentoTempoLavMateriale == 0)
            {
                dCoefficienteDiAggiornamentoTempoLavMateriale = 1;
            }

            #region Lavorazione
            // The && order matters: ToInt32 is reached only for a non-null, non-blank value. A
            // code of 0 or below skips the whole region, so formulas, listino costs, standard
            // outputs and difficulty coefficients keep their defaults.
            if (riga["CODICELAV"] != DBNull.Value &&
                riga["CODICELAV"].ToString().Trim().Length > 0 &&
                System.Convert.ToInt32(riga["CODICELAV"]) > 0)
            {
                _RecordP22_Lavorazione_Value.Codice = System.Convert.ToInt32(riga["CODICELAV"]);
                _RecordP22_Lavorazione_Value.Descrizione = riga["DESCRLAV"].ToString();

                // The nested Lavorazione receives the same code as the outer value record, plus
                // its cost, image path, input type and CDL.
                _RecordP22_Lavorazione_Value.Lavorazione.Codice = _RecordP22_Lavorazione_Value.Codice;
				_RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = System.Convert.ToDouble(riga["COSTOSTANDARD"]);
                _RecordP22_Lavorazione_Value.Lavorazione.PathImmagine = System.Convert.ToString(riga["PATHIMAGE"]);
                _RecordP22_Lavorazione_Value.Lavorazione.TipoDatiInput = System.Convert.ToString(riga["TIPODATIINPUT"]);
                _RecordP22_Lavorazione_Value.Lavorazione.CDL = riga["CDL"].ToString();

                // The five labels are optional. A null column leaves whatever the freshly created
                // Lavorazione already holds.
                if (riga["ETICHETTAINPUT1"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.Lavorazione.Labelinput1 = System.Convert.ToString(riga["ETICHETTAINPUT1"]);
                }
                if (riga["ETICHETTAINPUT2"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.Lavorazione.Labelinput2 = System.Convert.ToString(riga["ETICHETTAINPUT2"]);
                }
                if (riga["ETICHETTAINPUT3"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.Lavorazione.Labelinput3 = System.Convert.ToString(riga["ETICHETTAINPUT3"]);
                }
                if (riga["ETICHETTAINPUT4"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.Lavorazione.Labelinput4 = System.Convert.ToString(riga["ETICHETTAINPUT4"]);
                }
                if (riga["ETICHETTAINPUT5"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.Lavorazione.Labelinput5 = System.Convert.ToString(riga["ETICHETTAINPUT5"]);
                }

                // The five input strings are read before the formula blocks because each fallback
                // branch parses them into formula variable values. If they were read later, those
                // values would come from defaults.
                if (riga["VALORESTRINGAINPUT1"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.InputStringa1 = System.Convert.ToString(riga["VALORESTRINGAINPUT1"]);
                }
                if (riga["VALORESTRINGAINPUT2"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.InputStringa2 = System.Convert.ToString(riga["VALORESTRINGAINPUT2"]);
                }
                if (riga["VALORESTRINGAINPUT3"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.InputStringa3 = System.Convert.ToString(riga["VALORESTRINGAINPUT3"]);
                }
                if (riga["VALORESTRINGAINPUT4"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.InputStringa4 = System.Convert.ToString(riga["VALORESTRINGAINPUT4"]);
                }
                if (riga["VALORESTRINGAINPUT5"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.InputStringa5 = System.Convert.ToString(riga["VALORESTRINGAINPUT5"]);
                }
              
               
                // A formula in use is loaded from the step's own values via CreaCollezione(this,
                // n, formula). That happens only with a database and a positive formula number.
                // The value is set through the property, so GestioneFormule is recomputed by this
                // assignment.
                if (riga["USOFORMULA1"] != DBNull.Value)
                {
                    NFormulaInUso1 = System.Convert.ToInt32(riga["USOFORMULA1"]);

                    if (DB != null && iNFormulaInUso1 > 0)
                    {
                        ValoriFormula1 = new TabellaP22FormuleMathValori(DB);
                        ValoriFormula1.CreaCollezione(this, 1, NFormulaInUso1);
                    }
                }
                // Fallback branch for slot 1. It runs when no positive in-use number was loaded,
                // meaning USOFORMULA1 is null or 0. A negative number skips both branches. The
                // collection is built from the accessible formula number alone, then seeded from
                // the inputs.
                if (iNFormulaInUso1 == 0 && DB != null && riga["FORMULA1"] != DBNull.Value)
                {
                    iNFormulaAccessibile1 = System.Convert.ToInt32(riga["FORMULA1"]);
                    ValoriFormula1 = new TabellaP22FormuleMathValori(DB);
                    ValoriFormula1.CreaCollezione(iNFormulaAccessibile1);
                    if (ValoriFormula1.Count > 0)
                    {
                        // Conta becomes min(Count, 5). With 3 variables, items 0..2 take
                        // InputStringa1..3. With 7 variables, only the first five are filled and
                        // the rest keep what CreaCollezione gave them.
                        Conta = 5;
                        if (ValoriFormula1.Count < Conta)
                        {
                            Conta = ValoriFormula1.Count;
                        }
                        // A string that does not convert to double ends the loop. Items already
                        // filled keep their new values, and the later ones keep the values
                        // CreaCollezione set.
                        try
                        {
                            for (int i = 0; i < Conta; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ValoriFormula1.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa1);
                                        break;
                                    case 1:
                                        ValoriFormula1.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa2);
                                        break;
                                    case 2:
                                        ValoriFormula1.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa3);
                                        break;
                                    case 3:
                                        ValoriFormula1.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa4);
                                        break;
                                    case 4:
                                        ValoriFormula1.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa5);
                                        break;                                }
                            }
                        }
                        catch { }
                    }
                }
                
                
                // Slot 2 repeats the slot 1 pattern with its own columns, fields and collection.
                // It shares only Conta and the five input strings.
                if (riga["USOFORMULA2"] != DBNull.Value)
                {
                    NFormulaInUso2 = System.Convert.ToInt32(riga["USOFORMULA2"]);

                    if (DB != null && iNFormulaInUso2 > 0)
                    {
                        ValoriFormula2 = new TabellaP22FormuleMathValori(DB);
                        ValoriFormula2.CreaCollezione(this, 2, NFormulaInUso2);
                    }
                }
                // The fallback reads the same InputStringa1..5 as slot 1, so every fallback
                // formula gets the same values in its first five variables.
                if (iNFormulaInUso2 == 0 && DB != null && riga["FORMULA2"] != DBNull.Value)
                {
                    iNFormulaAccessibile2 = System.Convert.ToInt32(riga["FORMULA2"]);
                    ValoriFormula2 = new TabellaP22FormuleMathValori(DB);
                    ValoriFormula2.CreaCollezione(iNFormulaAccessibile2);
                    if (ValoriFormula2.Count > 0)
                    {
                        Conta = 5;
                        if (ValoriFormula2.Count < Conta)
                        {
                            Conta = ValoriFormula2.Count;
                        }
                        try
                        {
                            for (int i = 0; i < Conta; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ValoriFormula2.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa1);
                                        break;
                                    case 1:
                                        ValoriFormula2.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa2);
                                        break;
                                    case 2:
                                        ValoriFormula2.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa3);
                                        break;
                                    case 3:
                                        ValoriFormula2.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa4);
                                        break;
                                    case 4:
                                        ValoriFormula2.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa5);
                                        break;                                }
                            }
                        }
                        catch { }
                    }
                }
                
                
                // Slot 3 follows the same pattern. The property assignment again refreshes
                // GestioneFormule.
                if (riga["USOFORMULA3"] != DBNull.Value)
                {
                    NFormulaInUso3 = System.Convert.ToInt32(riga["USOFORMULA3"]);

                    if (DB != null && iNFormulaInUso3 > 0)
                    {
                        ValoriFormula3 = new TabellaP22FormuleMathValori(DB);
                        ValoriFormula3.CreaCollezione(this, 3, NFormulaInUso3);
                    }
                }
                if (iNFormulaInUso3 == 0 && DB != null && riga["FORMULA3"] != DBNull.Value)
                {
                    iNFormulaAccessibile3 = System.Convert.ToInt32(riga["FORMULA3"]);
                    ValoriFormula3 = new TabellaP22FormuleMathValori(DB);
                    ValoriFormula3.CreaCollezione(iNFormulaAccessibile3);
                    if (ValoriFormula3.Count > 0)
                    {
                        Conta = 5;
                        if (ValoriFormula3.Count < Conta)
                        {
                            Conta = ValoriFormula3.Count;
                        }
                        try
                        {
                            for (int i = 0; i < Conta; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ValoriFormula3.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa1);
                                        break;
                                    case 1:
                                        ValoriFormula3.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa2);
                                        break;
                                    case 2:
                                        ValoriFormula3.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa3);
                                        break;
                                    case 3:
                                        ValoriFormula3.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa4);
                                        break;
                                    case 4:
                                        ValoriFormula3.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa5);
                                        break;                                }
                            }
                        }
                        catch { }
                    }
                }
                
                
                // Slot 4 follows the same pattern. After this block, GestioneFormule is true if
                // any of the four in-use numbers loaded is above 0.
                if (riga["USOFORMULA4"] != DBNull.Value)
                {
                    NFormulaInUso4 = System.Convert.ToInt32(riga["USOFORMULA4"]);

                    if (DB != null && iNFormulaInUso4 > 0)
                    {
                        ValoriFormula4 = new TabellaP22FormuleMathValori(DB);
                        ValoriFormula4.CreaCollezione(this, 4, NFormulaInUso4);
                    }
                }
                if (iNFormulaInUso4 == 0 && DB != null && riga["FORMULA4"] != DBNull.Value)
                {
                    iNFormulaAccessibile4 = System.Convert.ToInt32(riga["FORMULA4"]);
                    ValoriFormula4 = new TabellaP22FormuleMathValori(DB);
                    ValoriFormula4.CreaCollezione(iNFormulaAccessibile4);
                    if (ValoriFormula4.Count > 0)
                    {
                        Conta = 5;
                        if (ValoriFormula4.Count < Conta)
                        {
                            Conta = ValoriFormula4.Count;
                        }
                        try
                        {
                            for (int i = 0; i < Conta; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ValoriFormula4.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa1);
                                        break;
                                    case 1:
                                        ValoriFormula4.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa2);
                                        break;
                                    case 2:
                                        ValoriFormula4.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa3);
                                        break;
                                    case 3:
                                        ValoriFormula4.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa4);
                                        break;
                                    case 4:
                                        ValoriFormula4.Item(i).Valore = System.Convert.ToDouble(_RecordP22_Lavorazione_Value.InputStringa5);
                                        break;                                }
                            }
                        }
                        catch { }
                    }
                }
              
       
                // Standard outputs go onto the processing value record, not onto dOutput1..4.
                // CalcolaValoreUnitario reads only the row's own OUTPUT1..4 columns.
                if (riga["RIGAVAL"] != DBNull.Value &&
                    riga["RIGAVAL"].ToString().Trim().Length > 0 &&
                    System.Convert.ToInt32(riga["RIGAVAL"]) > 0)
                {
                    _RecordP22_Lavorazione_Value.Riga = System.Convert.ToInt32(riga["RIGAVAL"]);

                    if (riga["OUTPUT1STD"] != DBNull.Value)
                    {
                        _RecordP22_Lavorazione_Value.Output1 = System.Convert.ToDouble(riga["OUTPUT1STD"]);
                    }
                    if (riga["OUTPUT2STD"] != DBNull.Value)
                    {
                        _RecordP22_Lavorazione_Value.Output2 = System.Convert.ToDouble(riga["OUTPUT2STD"]);
                    }
                    if (riga["OUTPUT3STD"] != DBNull.Value)
                    {
                        _RecordP22_Lavorazione_Value.Output3 = System.Convert.ToDouble(riga["OUTPUT3STD"]);
                    }
                    if (riga["OUTPUT4STD"] != DBNull.Value)
                    {
                        _RecordP22_Lavorazione_Value.Output4 = System.Convert.ToDouble(riga["OUTPUT4STD"]);
                    }
    
                }
                

                
                // When a price list is present, CostoListino1 above 0 takes the place of
                // CostoStandard as the cost for all four slots in CalcolaValoreUnitario.
                if (riga["IDLISTINO"] != DBNull.Value)
                {
                    _RecordP22_Lavorazione_Value.Lavorazione.IdListino = System.Convert.ToInt32(riga["IDLISTINOP22LAV"]);
					_RecordP22_Lavorazione_Value.Lavorazione.CostoListino1 = System.Convert.ToDouble(riga["COSTO1"]);
                    _RecordP22_Lavorazione_Value.Lavorazione.CostoListino2 = System.Convert.ToDouble(riga["COSTO2"]);
                    _RecordP22_Lavorazione_Value.Lavorazione.CostoListino3 = System.Convert.ToDouble(riga["COSTO3"]);
                    _RecordP22_Lavorazione_Value.Lavorazione.CostoListino4 = System.Convert.ToDouble(riga["COSTO4"]);
                }

                // Each coefficient is read only when present, so a null column keeps the default
                // of 1 set at declaration.
                if (riga["COEFFDIFF1"] != DBNull.Value)
                {
                    CoeffDifficolta1 = System.Convert.ToDouble(riga["COEFFDIFF1"]);
                }  
               	if (riga["COEFFDIFF2"] != DBNull.Value)
                {
                    CoeffDifficolta2 = System.Convert.ToDouble(riga["COEFFDIFF2"]);
                }  
               	if (riga["COEFFDIFF3"] != DBNull.Value)
                {
                    CoeffDifficolta3 = System.Convert.ToDouble(riga["COEFFDIFF3"]);
                }  
               	if (riga["COEFFDIFF4"] != DBNull.Value)
                {
                    CoeffDifficolta4 = System.Convert.ToDouble(riga["COEFFDIFF4"]);
                }  
            }
            #endregion
            #region Lavorazione Morfologica
            // Uses the same guard as the processing code. Both records can be filled from one row,
            // but CalcolaValoreUnitario prices the morphological one only when the processing code
            // is not above 0.
            if (riga["CODICELAVMORFO"] != DBNull.Value &&
                riga["CODICELAVMORFO"].ToString().Trim().Length > 0 &&
                System.Convert.ToInt32(riga["CODICELAVMORFO"]) > 0)
            {
                _RecordP22_Lavorazione_Morfo.Codice = System.Convert.ToInt32(riga["CODICELAVMORFO"]);
                _RecordP22_Lavorazione_Morfo.Descrizione = System.Convert.ToString(riga["DESCRLAVMORFO"]);
                _RecordP22_Lavorazione_Morfo.Labelinput1 = System.Convert.ToString(riga["ETICHETTALAVMORFO1"]);
                _RecordP22_Lavorazione_Morfo.CostoStandard = System.Convert.ToDouble(riga["COSTOLAVMORFO1"]);
                _RecordP22_Lavorazione_Morfo.UM.Codice = System.Convert.ToString(riga["UMLAVMORFO1"]);
                // Area and weight types are trimmed because CalcolaValoreUnitario compares
                // TipoCalcoloPeso with "G" and "N" exactly.
                _RecordP22_Lavorazione_Morfo.TipoCalcoloArea = System.Convert.ToString(riga["TIPOAREA"]).Trim();
                _RecordP22_Lavorazione_Morfo.TipoCalcoloPeso = System.Convert.ToString(riga["TIPOPESO"]).Trim();
            }
            // Outputs, cost types and the quantities below are read outside both code guards, so
            // they load whether or not either operation code is set.
            if (riga["OUTPUT1"] != DBNull.Value)
            {
                dOutput1 = System.Convert.ToDouble(riga["OUTPUT1"]);
            }
            if (riga["OUTPUT2"] != DBNull.Value)
            {
                dOutput2 = System.Convert.ToDouble(riga["OUTPUT2"]);
            }
            if (riga["OUTPUT3"] != DBNull.Value)
            {
                dOutput3 = System.Convert.ToDouble(riga["OUTPUT3"]);
            }
            if (riga["OUTPUT4"] != DBNull.Value)
            {
                dOutput4 = System.Convert.ToDouble(riga["OUTPUT4"]);
            }
            if (riga["TIPOCOSTO1"] != DBNull.Value)
            {
                sTipoCosto1 = System.Convert.ToString(riga["TIPOCOSTO1"]);
            }
            if (riga["TIPOCOSTO2"] != DBNull.Value)
            {
                sTipoCosto2 = System.Convert.ToString(riga["TIPOCOSTO2"]);
            }
            if (riga["TIPOCOSTO3"] != DBNull.Value)
            {
                sTipoCosto3 = System.Convert.ToString(riga["TIPOCOSTO3"]);
            }
            if (riga["TIPOCOSTO4"] != DBNull.Value)
            {
                sTipoCosto4 = System.Convert.ToString(riga["TIPOCOSTO4"]);
            }
            // Gross and net weight, both areas and the volume are the quantities the morphological
            // pricing multiplies by CostoStandard, according to the unit code.
            if (riga["PESOLORDO"] != DBNull.Value)
            {
                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoLordo = System.Convert.ToDouble(riga["PESOLORDO"]);
            }
            if (riga["PESONETTO"] != DBNull.Value)
            {
                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = System.Convert.ToDouble(riga["PESONETTO"]);
            }
            if (riga["AREA"] != DBNull.Value)
            {
                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.Area = System.Convert.ToDouble(riga["AREA"]);
            }
            if (riga["MIAAREA"] != DBNull.Value)
            {
                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.AreaMia = System.Convert.ToDouble(riga["MIAAREA"]);
            }
            if (riga["VOLUME"] != DBNull.Value)
            {
                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.Volume = System.Convert.ToDouble(riga["VOLUME"]);
            }
            #endregion

            // Runs last, so the derived cost fields reflect the fully loaded row. Property setters
            // do not recompute, so callers that change outputs, costs or coefficients must call it
            // again.
            CalcolaValoreUnitario();
        }
        /// <summary>
        /// Metodo che calcola il valore unitario, i costi proporzionali, inversamente proporzionali
        /// e il costo dell'operazione morfologica
        /// </summary>
        public void CalcolaValoreUnitario()
        {
            // Everything accumulates in locals and is written to the fields only at the end. Each
            // call therefore replaces all four results, including setting unused ones back to 0.
            double ValoreUnitario = 0;
            double Costo = 0;
            double CostoProporzionale = 0;
            double CostoInvProporzionale = 0;
            double CostoMorfologia = 0;
			
            #region Lavorazione
            // The processing branch takes precedence. When its code is above 0, the morphological
            // record is ignored even if it is filled.
            if (_RecordP22_Lavorazione_Value.Codice > 0)
            {                                
                // A single cost serves all four slots: CostoListino1 when it is above 0, otherwise
                // the processing's CostoStandard.
                if (_RecordP22_Lavorazione_Value.Lavorazione.CostoListino1 > 0)
                {
                    Costo = _RecordP22_Lavorazione_Value.Lavorazione.CostoListino1;
                }
                else
                {
                    Costo = _RecordP22_Lavorazione_Value.Lavorazione.CostoStandard;
                }

                // "P" adds Output*Cost*material coefficient*difficulty: 0.1*100*1.2*1 = 12. "IP"
                // adds Output*Cost*difficulty/QtaLotto: 2*50*1/10 = 10. "F" adds 0, and any
                // unmatched code adds nothing.
                switch (TipoCosto1.Trim())
                {
                    case "P":
                        ValoreUnitario += (dOutput1 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta1;
                        CostoProporzionale += (dOutput1 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta1;
                        break;
                    case "IP":
                        ValoreUnitario += ((dOutput1 * Costo)*dcoeffDifficolta1 / QtaLotto);
                        CostoInvProporzionale += ((dOutput1 * Costo)* dcoeffDifficolta1 / QtaLotto);
                        break;
					case "F":
						ValoreUnitario += 0;
						break;                        
                }

                // Slot 2 uses the same formulas with its own output, cost type and difficulty.
                switch (TipoCosto2.Trim())
                {
                    case "P":
                        ValoreUnitario += (dOutput2 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta2;
                        CostoProporzionale += (dOutput2 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta2;
                        break;
                    case "IP":
                        ValoreUnitario += ((dOutput2 * Costo)* dcoeffDifficolta2 / QtaLotto);
                        CostoInvProporzionale += ((dOutput2 * Costo)* dcoeffDifficolta2 / QtaLotto);
                        break;
					case "F":
						ValoreUnitario += 0;
						break;                        
                }

                switch (TipoCosto3.Trim())
                {
                    case "P":
                        ValoreUnitario += (dOutput3 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta3;
                        CostoProporzionale += (dOutput3 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta3;
                        break;
                    case "IP":
                        ValoreUnitario += ((dOutput3 * Costo)* dcoeffDifficolta3 / QtaLotto);
                        CostoInvProporzionale += ((dOutput3 * Costo)* dcoeffDifficolta3 / QtaLotto);
                        break;
					case "F":
						ValoreUnitario += 0;
						break;                        
                }

                switch (TipoCosto4.Trim())
                {
                    case "P":
                        ValoreUnitario += (dOutput4 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta4;
                        CostoProporzionale += (dOutput4 * Costo) * dCoefficienteDiAggiornamentoTempoLavMateriale * dcoeffDifficolta4;
                        break;
                    case "IP":
                        ValoreUnitario += ((dOutput4 * Costo)* dcoeffDifficolta4 / QtaLotto);
                        CostoInvProporzionale += ((dOutput4 * Costo)* dcoeffDifficolta4 / QtaLotto);
                        break;
					case "F":
						ValoreUnitario += 0;
						break;                        
                }
            }
            #endregion
            #region Lavorazione morfo
            else
            {
                // Reached only when the processing code is not above 0. Without a morphological
                // code either, every result stays 0.
                if (_RecordP22_Lavorazione_Morfo.Codice > 0)
                {
                    //
                    // Costo  x Quantita'
                    //
                    switch (_RecordP22_Lavorazione_Morfo.UM.Codice)
                    {
                        // "NR" adds the flat standard cost once, with no quantity.
                        case "NR":
                            CostoMorfologia += _RecordP22_Lavorazione_Morfo.CostoStandard;
                            ValoreUnitario += _RecordP22_Lavorazione_Morfo.CostoStandard;
                            break;
                        // "KG" multiplies by gross weight for type "G" or net weight for "N", and
                        // only when that weight is above 0. With cost 3 and PesoLordo 2.5 under
                        // "G" it adds 7.5. Any other type adds nothing.
                        case "KG":
                            if (_RecordP22_Lavorazione_Morfo.TipoCalcoloPeso == "G" && 
                                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoLordo > 0)
                            {
                                CostoMorfologia += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoLordo;
                                ValoreUnitario += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoLordo;
                            }
                            if (_RecordP22_Lavorazione_Morfo.TipoCalcoloPeso == "N" && 
                                _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto > 0)
                            {
                                CostoMorfologia += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto;
                                ValoreUnitario += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto;
                            }
                            break;
                        // "DQ" prefers AreaMia when it is above 0 and otherwise uses Area. Cost 4
                        // with AreaMia 0 and Area 1.5 adds 6.
                        case "DQ":
                            if (_RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.AreaMia > 0)
                            {
                                CostoMorfologia += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.AreaMia;
                                ValoreUnitario += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.AreaMia;
                            }
                            else
                            {
                                CostoMorfologia += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.Area;
                                ValoreUnitario += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.Area;
                            }
                            break;
                        // "DC" multiplies by Volume with no positivity check, so a zero volume
                        // adds 0.
                        case "DC":
                            CostoMorfologia += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.Volume;
                            ValoreUnitario += _RecordP22_Lavorazione_Morfo.CostoStandard * _RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.Volume;
                            break;
                        // Unrecognised unit codes add nothing. The comparison is exact and
                        // case-sensitive.
                        default:
                            break;
                    }
                }
            }
            #endregion

            // Math.Round with five digits uses banker's rounding by default, so 12.3456789 becomes
            // 12.34568. The component fields are not rounded, so their sum can differ slightly
            // from this value.
            dValoreUnitarioCalcolato = System.Math.Round(ValoreUnitario, 5);
            dCostoInvProporzionale = CostoInvProporzionale;
            dCostoProporzionale = CostoProporzionale;
            dCostoOperazioneMorfologia = CostoMorfologia;
        }

        #endregion

        #region Metodi privati
        /// <summary>
        /// Controlla se almeno una formula in una riga a una determinata routine è attiva
        /// </summary>
        public void ControllaGestioneFormule()
        {
            // Only values strictly above 0 count, so negative numbers read as inactive. Writing
            // the fields directly bypasses this check, and the public GestioneFormule setter is
            // overridden by the next in-use assignment.
            if ((iNFormulaInUso1 > 0) || (iNFormulaInUso2 > 0) || (iNFormulaInUso3 > 0) || (iNFormulaInUso4 > 0))
            {
                bGestioneFormule = true;
            }
            else
            {
                bGestioneFormule = false;
            }
        }

        #endregion
    }



}
