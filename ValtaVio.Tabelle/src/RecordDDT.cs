using System;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// class recordDDT
    /// </summary>
    public class RecordDDT : RecordBralarex
    {
        #region PROPERTY

        /// <summary>
        /// numero dell'ordine di consegna
        /// </summary>
        private Int32 iNumeroBolla;
        /// <summary>
        /// numero dell'ordine di consegna
        /// </summary>
        public Int32 NumeroBolla
        {
            get { return iNumeroBolla; }
            set { iNumeroBolla = value; }
        }

        /// <summary>
        /// data del documento
        /// </summary>
        private Int32 iDataBolla;
        /// <summary>
        /// data del documento
        /// </summary>
        public Int32 DataBolla
        {
            get { return iDataBolla; }
            set { iDataBolla = value; }
        }

        /// <summary>
        /// suffisso del documento
        /// </summary>
        private String sSuffBolla;
        /// <summary>
        /// suffisso del documento
        /// </summary>
        public String SuffBolla
        {
            get { return sSuffBolla; }
            set
            {
                // An empty suffix is stored as a single space, so the suffix is never empty. A
                // null value throws here.
                if (value.Length == 0)
                {
                    value = " ";
                }
                sSuffBolla = value;
            }
        }

        #endregion

        #region COSTRUTTORE

        /// <summary>
        /// COSTRUTTORE: VUOTO
        /// </summary>
        public RecordDDT()
            : base()
        {
            NumeroBolla = 0;
            DataBolla = 0;
            SuffBolla = "";
        }

        #endregion
    }
}
