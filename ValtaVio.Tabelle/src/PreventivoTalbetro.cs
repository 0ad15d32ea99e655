using System.Collections.Generic;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Preventivo: articolo e quantita', materiale, distinta, ciclo, riepilogo dei costi, ricariche
    /// e prezzo. I dati di saldatura valgono per la carpenteria leggera, fasce, collaudo e
    /// piazzamenti per la pesante, il tornio per la tornitura.
    /// </summary>
    public class PreventivoTalbetro : RecordCodiceIntero
    {
        public TipoPreventivoTalbetro tipoPreventivo { get; set; }
        public RecordArticolo RecordArticolo2 { get; set; }
        public double QtaOrdinata { get; set; }
        /// <summary>
        /// Data come intero aaaammgg
        /// </summary>
        public int DataCreazione { get; set; }
        public RecordMaterialeDettagli MaterialeUnico { get; set; }
        /// <summary>
        /// Sfrido in percentuale
        /// </summary>
        public double sfridoGenerale { get; set; }
        public List<ComponenteP22> distintaBase { get; set; }
        public List<LavorazioneP22> ciclo { get; set; }
        public List<ValoreCiclo> riepilogoCiclo { get; set; }
        public double lunghezzaSaldatura { get; set; }
        public double spessoreSaldatura { get; set; }
        public ValoreBetweenInteri RengeNumeroComponenti { get; set; }
        public ValoreBetweenInteri RengeMassimoIngombro { get; set; }
        public RecordInLingua tipoDiCollaudo { get; set; }
        public int numeroDiPiazzamenti { get; set; }
        public Tornio tornioPrincipale { get; set; }
        /// <summary>
        /// Ricariche in percentuale
        /// </summary>
        public double Ricarica1 { get; set; }
        public double Ricarica2 { get; set; }
        public double Ricarica3 { get; set; }
        public double RicaricaCostoMatPreventivo { get; set; }
        public double CostoMatPreventivo { get; set; }
        public double CostoMatPreventivoNoRicarica { get; set; }
        public double CostoTempiCDLPreventivo { get; set; }
        public double CostoOperatoriPreventivo { get; set; }
        public double CostoLavEsternePreventivo { get; set; }
        public double PrezzoLordo { get; set; }
        public string Note { get; set; }

        public PreventivoTalbetro()
        {
            RecordArticolo2 = new RecordArticolo();
            distintaBase = new List<ComponenteP22>();
            ciclo = new List<LavorazioneP22>();
            riepilogoCiclo = new List<ValoreCiclo>();
            Note = "";
        }
    }
}
