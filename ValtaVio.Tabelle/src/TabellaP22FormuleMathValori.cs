using System;
using System.Data;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Variabile di una formula con il suo valore
    /// </summary>
    public class P22_Ciclo_FormulaMathDBVariabile : RecordCodiceIntero
    {
        private double dValore = 0;

        public double Valore { get { return dValore; } set { dValore = value; } }
    }

    /// <summary>
    /// Variabili di una formula, in ordine: quelle predefinite della formula (P22_FORMULE_VARIABILI)
    /// o quelle salvate per una riga del ciclo (P22_FORMULE_VALORI)
    /// </summary>
    public class TabellaP22FormuleMathValori : TabellaDatabase
    {
        public TabellaP22FormuleMathValori(DatabaseBralarex DatabaseBralarex2)
            : base(DatabaseBralarex2, "P22_FORMULE_VARIABILI")
        {
        }

        public void CreaCollezione(int formula)
        {
            Carica(DatiTabella.RicercaDataset("SELECT VALORE FROM P22_FORMULE_VARIABILI WHERE IDFORMULA = @p0 ORDER BY IDVARIABILE", formula));
        }

        /// <summary>
        /// Valori della riga del ciclo per la formula in uso nella posizione n (1..4)
        /// </summary>
        public void CreaCollezione(P22_Ciclo ciclo, int n, int formula)
        {
            Carica(DatiTabella.RicercaDataset("SELECT VALORE FROM P22_FORMULE_VALORI WHERE IDPREVENTIVO = @p0 AND CODICE = @p1 AND POSIZIONE = @p2 AND NFORMULA = @p3 AND IDFORMULA = @p4 ORDER BY IDVARIABILE",
                ciclo.Codice, ciclo.RecordArticolo2.Codice, ciclo.Posizione, n, formula));
        }

        private void Carica(DataSet dst)
        {
            InnerList.Clear();
            foreach (DataRow riga in dst.Tables[0].Rows)
            {
                P22_Ciclo_FormulaMathDBVariabile variabile = new P22_Ciclo_FormulaMathDBVariabile();
                variabile.Valore = Convert.ToDouble(riga["VALORE"]);
                InnerList.Add(variabile);
            }
        }

        public P22_Ciclo_FormulaMathDBVariabile Item(int Index)
        {
            return (P22_Ciclo_FormulaMathDBVariabile)InnerList[Index];
        }
    }
}
