/*
 * Adds lathe settings to ProductionTool and builds Descrizione from the lathe names in
 * Bralarex.Risorse.Vocabolario.
 */
namespace ValtaVio.Tabelle{
    public class Tornio : ProductionTool {
        public double DiametroMassimoDiLavoro { get; set; }
        public bool AvanzamentoBarra { get; set; }
        public bool ControlloNumerico { get; set; }
        public bool MandrinoMototizzato { get; set; }
        public double TempoTaglioCentesimoMinutoSuMM { get; set; }
        public Tornio() {
            DiametroMassimoDiLavoro = 0;
            AvanzamentoBarra = false;
            ControlloNumerico = false;
            MandrinoMototizzato = false;
            TempoTaglioCentesimoMinutoSuMM = 0;
        }
        public string Descrizione {
            get {
                string s1 = "";
                // MandrinoMototizzato counts only with ControlloNumerico; without it the plain
                // lathe text is used.
                if (ControlloNumerico) {
                    s1 = Bralarex.Risorse.Vocabolario.latheCNC;
                    if (MandrinoMototizzato) {
                        s1 = Bralarex.Risorse.Vocabolario.latheCNCMotorized;
                    }
                }
                else {
                    s1 = Bralarex.Risorse.Vocabolario.lathe;
                }
                // The diameter is appended: CNC with diameter 65 gives latheCNC followed by "
                // (65)".
                s1 = s1 + " (" + DiametroMassimoDiLavoro.ToString() + ")";
                // A Codice of 0 discards the built text and returns the unknown text.
                if (Codice == 0) {
                    s1 = Bralarex.Risorse.Vocabolario.unknown;
                }
                return s1;
            }
            // The setter stores into base.Descrizione, which this getter never reads.
            set { base.Descrizione = value; }
        }

    }
	
}
