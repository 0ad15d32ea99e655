using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;


namespace Bralarex.XmlDoc
{
    /// <summary>
    /// classe che descrive una lista di sconti e maggiorazioni
    /// </summary>
    public class Xml_Mec_ScontoMaggiorazione_Lista
    {
        /// <summary>
        /// Lista sconti e maggiorazioni percentuali
        /// </summary>
        public List<Xml_Mec_ScontoMaggiorazione> lista { get; set; }

        /// <summary>
        /// Valore Iniziale da cui iniziare i calcoli degli sconti maggiorazioni percentuali La propago a tutti gli elementi. 
        /// </summary>
        public double ValoreIniziale
        {
            // The setter pushes the value to every current entry, and entries added later do not
            // get it.
            set
            {
                if (this.lista != null)
                {
                    foreach (var sconto in this.lista)
                    {
                        sconto.valoreIniziale = value;
                    }
                }
            }
        }


        /// <summary>
        /// Numero di elementi da aggiungere alla lista
        /// </summary>
        private int NumeroValori = 0;

        /// <summary>
        /// Starts with an empty list so the setter and the writer never see null from this
        /// constructor.
        /// </summary>
        public Xml_Mec_ScontoMaggiorazione_Lista()
        {
            this.lista = new List<Xml_Mec_ScontoMaggiorazione>();
        }
        
        /// <summary>
        /// Costruttore aggiunge n elementi alla lista
        /// </summary>
        /// <param name="n"> il numero di elementi della lista da aggiungere</param>
        public Xml_Mec_ScontoMaggiorazione_Lista(int n) : this()
        {
            // Ids run from 1 to n in list order. For example, n=3 gives ids 1, 2 and 3; zero or a
            // negative n adds nothing.
            NumeroValori = n;
            Xml_Mec_ScontoMaggiorazione Item;

            for (int i = 0; i < NumeroValori; i++)
            {
                Item = new Xml_Mec_ScontoMaggiorazione();
                Item.id = i + 1;
                lista.Add(Item);
            }
        }

        /// <summary>
        /// The entries are written in list order inside bralarex:Markups.
        /// </summary>
        public virtual string GetBralarexXml(string language)
        {
            string bralarex = "";
            using (StringWriter sw = new System.IO.StringWriter())
            {
                // Default settings mean no indentation.
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    writer.WriteStartElement("bralarex", "Markups", "urn:bralarex"); //si altrimenti se si fa doppia applirebbe il tag se inserito il custom
                    if (lista != null && lista.Count > 0)
                    {
                        foreach (Xml_Mec_ScontoMaggiorazione riga in lista)
                        {
                            // Each entry is spliced raw and keeps its own bralarex namespace
                            // declaration.
                            writer.WriteRaw(riga.GetBralarexXml(language));
                        }
                    }

                    writer.WriteEndElement();
                }

                // The declaration is renamed and then removed.
                string output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                //Da problemi la dichiarazione del namespace in un figlio.
                output = output.Replace(@"xmlns:bralarex=""urn:bralarex""", "");

                bralarex += output;

            }

            // A trailing newline separates this block from whatever is appended after it.
            bralarex += System.Environment.NewLine;

            return bralarex;
        }




    }
}
