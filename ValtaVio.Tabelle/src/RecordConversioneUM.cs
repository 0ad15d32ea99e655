/*
 * Holds a unit-of-measure conversion between an item record and a target unit record, and works
 * out the coefficient between them. RecuperaDati fills Coeff in one of three ways: from two
 * hard-coded code pairs, as 1 when the codes match, or otherwise from a TabellaConversioneUM
 * lookup. ScriveDati and Insert write the pair back through the same table class. Each table call
 * uses the DatabaseBralarex held by the base class, so it must be set before any of these methods
 * reaches the table.
 */
using Bralarex.Database.Tabelle;
using Bralarex.Database.Dati;

namespace ValtaVio.Tabelle
{
    public class RecordConversioneUM : RecordBralarex
    {
        /// <summary>
        /// Stays 0 until RecuperaDati runs or a caller sets Coeff.
        /// </summary>
        private double dCoeff = 0;
        private RecordArticolo _RecordArticolo2 = null;
        private RecordUM _RecordUM;
        #region "Proprietà"

		public double Coeff
		{
			get { return dCoeff; }
			set { dCoeff = value; }
		}
		public RecordArticolo RecordArticolo2
		{
			get { return _RecordArticolo2; }
			set { _RecordArticolo2 = value; }
		}
		public RecordUM RecordUM
		{
			get { return _RecordUM; }
			set { _RecordUM = value; }
		}
        #endregion

        #region "Costruttori"
        public RecordConversioneUM()
        {
            _RecordArticolo2 = new RecordArticolo();
            _RecordUM = new RecordUM();
        }

        public RecordConversioneUM(DatabaseBralarex DB)
        {
            DatabaseBralarex = DB;
            _RecordArticolo2 = new RecordArticolo();
            _RecordUM = new RecordUM();
        }

        /// <summary>
        /// These constructors compute Coeff at once. They need both records, and the item's own
        /// RecordUM, to be non-null. The constructor without a database looks up the table with
        /// whatever DatabaseBralarex the base class holds.
        /// </summary>
        public RecordConversioneUM(RecordArticolo OrecordArticolo, RecordUM OrecordUM)
        {
            this.RecordArticolo2 = OrecordArticolo;
            this.RecordUM = OrecordUM;
            RecuperaDati();
        }

        public RecordConversioneUM(RecordArticolo OrecordArticolo, RecordUM OrecordUM, DatabaseBralarex DB)
        {
            this.RecordArticolo2 = OrecordArticolo;
            this.RecordUM = OrecordUM;
            DatabaseBralarex = DB;
            RecuperaDati();
        }

        #endregion

        #region "Metodi"

        /// <summary>
        /// Replaces both records with new empty instances but leaves Coeff and the database as they
        /// are.
        /// </summary>
        public void Inizializza()
        {
            _RecordArticolo2 = new RecordArticolo();
            _RecordUM = new RecordUM();
        }

        /// <summary>
        /// Asks the table for an existing coefficient for this item and unit pair, and inserts this
        /// record only when the lookup gives 0, so a pair that already has a non-zero coefficient
        /// is left as it is.
        /// </summary>
        public void ScriveDati()
        {
            double Conv = 0;
            TabellaConversioneUM T = new TabellaConversioneUM(DatabaseBralarex);
            Conv = T.RicercaCoeff(RecordArticolo2, RecordUM);

            if (Conv == 0)
            {
                T.Insert((RecordConversioneUM)this);
            }

        }

        public bool RecuperaDati()
        {

            // Compares the item's own unit code with the target code. Example: item ML to target
            // MM gives 0.001, MM to ML gives 1000, equal codes give 1, and any other pair is
            // looked up. Every path returns true.
            if (RecordArticolo2.RecordUM.Codice != RecordUM.Codice)
            {
                if (RecordArticolo2.RecordUM.Codice == "ML" && RecordUM.Codice == "MM")
                    Coeff = 1.0 / 1000;
                else if (RecordArticolo2.RecordUM.Codice == "MM" && RecordUM.Codice == "ML")
                    Coeff = 1000;
                else
                {
                    TabellaConversioneUM T = new TabellaConversioneUM(DatabaseBralarex);
                    Coeff = T.RicercaCoeff(RecordArticolo2, RecordUM);
                }

                return true;
            }
            else
            {
                Coeff = 1;
                return true;
            }
        }

        /// <summary>
        /// Returns false only when the table's Insert gives null, and true for any other result.
        /// </summary>
        public bool Insert()
        {
            TabellaConversioneUM T = new TabellaConversioneUM(DatabaseBralarex);
            if (T.Insert(this) == null)
                return false;
            return true;
        }

        #endregion
    }
}
