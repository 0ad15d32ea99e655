// Stand-in for the licence server (ValtaVio.Funzioni.BralarexLicenseServer), which is not part of
// this project. It lists the TALBETRO application and always refuses: no licence is valid, no key
// is made and no licence data is found.
using System.Collections.Generic;

namespace ValtaVio.Funzioni
{
    public enum tipoLIcenzaApp
    {
        Test,
        Cliente
    }

    public class applicazioneBralarex
    {
        public string Nome { get; set; }
        public string Versione { get; set; }
    }

    public class BralarexLicenseServer
    {
        public List<applicazioneBralarex> applicazioni = new List<applicazioneBralarex>()
        {
            new applicazioneBralarex { Nome = "TALBETRO", Versione = "1.0" }
        };

        public bool ControlloLicenza(string applicazione, string licenza, string versione, int modulo)
        {
            return false;
        }

        public string DammiTipoLicenza(string licenza)
        {
            return "";
        }

        public string DammiUnaLicenza(string applicazione, tipoLIcenzaApp tipo, int modulo, int utenti, int giorni, string versione, string cliente, string note)
        {
            return "";
        }

        public string[] RecuperaDatiLicenza(string licenza)
        {
            return null;
        }
    }
}
