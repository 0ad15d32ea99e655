/*
 * Represents one packing-list line on top of RecordRigaDocumentiIntestati, adding a description,
 * article count, total quantity and weights, plus linked header and dimension-type objects.
 * Descrizione is rewritten by sSQL whenever it is assigned, and ToString gives the line key joined
 * with dashes.
 */
using System;

namespace ValtaVio.Tabelle
{
    public class RigaPackingList : RecordRigaDocumentiIntestati
    {
        private string sDescrizione = "";
        private int iNumeroArticoliDifferenti = 0;
        private double dQtaTotale = 0;
        private double dPesoNetto = 0;
        private double dPesoLordo = 0;
        private TestataPackingList _TestataPackL;
        private ValtaVio.Tabelle.Trasporti.RecordTipoDimensione _TipoDimensione;

        public double PesoNetto
        {
            get { return dPesoNetto; }
            set { dPesoNetto = value; }
        }

        public double PesoLordo
        {
            get { return dPesoLordo; }
            set { dPesoLordo = value; }
        }

        public double QtaTotale
        {
            get { return dQtaTotale; }
            set { dQtaTotale = value; }
        }

        public int NumeroArticoliDifferenti
        {
            get { return iNumeroArticoliDifferenti; }
            set { iNumeroArticoliDifferenti = value; }
        }

        public string Descrizione
        {
            get { return sDescrizione; }
            set
            {
                // An empty description is turned into a single space before rewriting, so this
                // setter never stores an empty string.
                if (value.Length == 0)
                {
                    value = " ";
                }
                sDescrizione = sSQL(value);
            }
        }


        public ValtaVio.Tabelle.Trasporti.RecordTipoDimensione TipoDimensione
        {
            get { return _TipoDimensione; }
            set { _TipoDimensione = value; }
        }
        public TestataPackingList TestataPackL
        {
            get { return _TestataPackL; }
            set { _TestataPackL = value; }
        }
        /// <summary>
        /// Both constructors create the header and dimension objects, so TestataPackL and
        /// TipoDimensione are never null right after construction.
        /// </summary>
        public RigaPackingList()
            : base()
        {
            _TestataPackL = new TestataPackingList();
            _TipoDimensione = new ValtaVio.Tabelle.Trasporti.RecordTipoDimensione();
        }
        public RigaPackingList(int anno, int numero, int riga)
            : base(anno, numero, riga)
        {
            _TestataPackL = new TestataPackingList();
            _TipoDimensione = new ValtaVio.Tabelle.Trasporti.RecordTipoDimensione();
        }
        /// <summary>
        /// Anno 24, Numero 150 and Riga 3 give "24-150-3".
        /// </summary>
        public override string ToString()
        {
            return Anno.ToString() + "-" + Numero.ToString() + "-" + Riga.ToString();
        }

        /// <summary>
        /// Rewrites text in order: doubled quotes become one, square brackets are replaced with
        /// bracketed forms, and double spaces are halved in a single pass. For example, "a  b"
        /// becomes "a b", but "a    b" only becomes "a  b".
        /// </summary>
        public string sSQL(string s)
        {
            s = s.Replace("''", "'");
            s = s.Replace("[", "[[]");
            s = s.Replace("]", "[]]");
            s = s.Replace("  ", " ");

            if (s.Length == 1 && s == " ")
            {
                s = " ";
            }

            return s;
        }



    }
}
