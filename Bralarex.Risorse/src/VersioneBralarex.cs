using System;

namespace ValtaVio.Funzioni
{
    public class VersioneBralarex
    {
        /// <summary>
        /// true quando la versione installata (es. "1.3.2") è più vecchia di quella di riferimento;
        /// le parti mancanti o non numeriche valgono 0.
        /// </summary>
        public bool IsToUpdate(string riferimento, string installata)
        {
            string[] rif = riferimento.Trim().Split('.');
            string[] ins = installata.Trim().Split('.');
            for (int i = 0; i < Math.Max(rif.Length, ins.Length); i++)
            {
                int r = 0, n = 0;
                if (i < rif.Length) int.TryParse(rif[i], out r);
                if (i < ins.Length) int.TryParse(ins[i], out n);
                if (r != n)
                {
                    return n < r;
                }
            }
            return false;
        }
    }
}
