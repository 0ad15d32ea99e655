using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Globalization;

namespace Bralarex.XmlDoc
{
    #region xml bralarex_Lista_riepilogo

    #region Mec_CicloP22_Riepilogo_Lista

    /// <summary>
    /// Classe per scrivere xml del riepilogo dei costi di produzione
    /// </summary>
    public class Xml_Mec_CicloP22_Riepilogo_Lista
    {
       

        #region variabili pubbliche ***************************************************************************

        /// <summary>
        /// Lista di classe Xml_Mec_CicloP22_Riepilogo
        /// </summary>
        public List<Xml_Mec_CicloP22_Riepilogo> lista { get; set; }
        /// <summary>
        /// Variabili interna per totale costo (Viene utilizzato dal ricalcolo costo)
        /// </summary>
        double dTotale = 0;

        /// <summary>
        /// Gestisce il totale dei costi di produzione.
        /// In fase di assegnazione si aggiorna anche il totale 
        /// delle classi Xml_Mec_CicloP22_Riepilogo
        /// </summary>
        public double  Totale { get
            {
                // Returns only the stored value; items keep their own copy, set by the setter
                // below.
                return dTotale;
            }
            // Assigning the total also copies it into every item, so each item can work out its
            // share when it writes its XML. Items added to the list afterwards do not get the
            // value until Totale is assigned again.
            set
            {
                dTotale = value;
                // With a null list only the stored total changes.
                if (lista != null)
                {
                    foreach (Xml_Mec_CicloP22_Riepilogo rp in lista)
                    {
                        rp.Totale = value;
                    }
                }
            }
        }
        #endregion

        #region costruttori *******************************************

        /// <summary>
        /// Inizializza le variabili e ogni voce che potra assumere un costo.
        /// </summary>
        public Xml_Mec_CicloP22_Riepilogo_Lista()
        {
            // The constructor always builds the same five entries, numbered 1 to 5 in this order:
            // Material, ProductionCycle, Setup, Otherdata, Total. Callers that look entries up by
            // id or by position depend on this order.
            lista = new List<Xml_Mec_CicloP22_Riepilogo>();
            // Incremented before each assignment, so ids start at 1, not 0.
            int progr = 0;

            Xml_Mec_CicloP22_Riepilogo riep = new Xml_Mec_CicloP22_Riepilogo();
            riep.Descrizione = "Material";
            riep.Cost = 0;
            progr++;
            riep.id = progr;
            this.lista.Add(riep);

            riep = new Xml_Mec_CicloP22_Riepilogo();
            riep.Descrizione = "ProductionCycle";
            riep.Cost = 0;
            progr++;
            riep.id = progr;
            this.lista.Add(riep);

            riep = new Xml_Mec_CicloP22_Riepilogo();
            riep.Descrizione = "Setup";
            riep.Cost = 0;
            progr++;
            riep.id = progr;
            this.lista.Add(riep);

            riep = new Xml_Mec_CicloP22_Riepilogo();
            riep.Descrizione = "Otherdata";
            riep.Cost = 0;
            progr++;
            riep.id = progr;
            this.lista.Add(riep);

            // The Total entry comes last, and its share is preset to 100 because it is the whole.
            riep = new Xml_Mec_CicloP22_Riepilogo();
            riep.Descrizione = "Total";
            riep.Cost = 0;
            // This preset value stays only while Cost or Totale is zero. Once both are positive,
            // GetBralarexXml recomputes it as Cost * 100 / Totale, which gives 100 only when Cost
            // equals Totale.
            riep.Incidenza = 100;
            progr++;
            riep.id = progr;
            this.lista.Add(riep);
        }
        #endregion

        #region  Metodi publici ***************************************

        /// <summary>
        /// Restituisce una stringa contenendo il codice xml bralarexP10
        /// del riepilogo dei costi di produzione.
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public virtual string GetBralarexXml(string language)
        {
            // Returns the TotalProductionCosts element holding each item's fragment in list order,
            // followed by a newline. An empty or null list gives an empty wrapper element.
            string Ret = "";

            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    x.WriteStartElement("bralarex", "TotalProductionCosts", @"urn:bralarex");
                    if (lista != null)
                    {
                        if (lista.Count > 0)
                        {
                            foreach (Xml_Mec_CicloP22_Riepilogo rp in lista)
                            {
                                // WriteRaw inserts the item's text without escaping, so it must
                                // already be well-formed XML. Each item gets the same language
                                // string, so it must be a valid culture name, or the CultureInfo
                                // constructor in the item throws.
                                x.WriteRaw(rp.GetBralarexXml(language));
                                
                            }
                        }
                    }

                    x.WriteEndElement();
                }
                // StringWriter reports UTF-16, so the XML declaration first says encoding
                // "utf-16". It is renamed to utf-8 first so that the next Replace matches it
                // exactly and removes it. Reversing these two lines would leave the declaration in
                // the fragment.
                string result = ((StringWriter)stringwriter).ToString();
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                // With the namespace declaration removed, the fragment can be pasted inside a
                // larger document without repeating it. The document that receives it must declare
                // the bralarex prefix for urn:bralarex.
                result = result.Replace("xmlns:bralarex=\"urn:bralarex\"", "");

                Ret += result;
            }

            Ret += Environment.NewLine;

            return Ret;
        }
        #endregion

    }

    #endregion

    #region Xml_Mec_CicloP22_Riepilogo

    /// <summary>
    /// Classe per scrivere xml di una voce del riepilogo dei costi
    /// </summary>
    public class Xml_Mec_CicloP22_Riepilogo
    {

        #region  variabili publici **********************************

        /// <summary>
        /// Id progressivo della voce di riepilogo
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Descrizione delle fase 
        /// </summary>
        public string Descrizione { get; set; }
        /// <summary>
        /// Indica la descrizione interna alla lingua per la fase di ciclo 
        /// </summary>
        public string DescrizioneInLingua { get; set; }
        /// <summary>
        /// Costo della fase
        /// </summary>
        public double Cost { get; set; }
        /// <summary>
        /// Totale da riportare nell'impegno di tutte le fasi
        /// </summary>
        public double Totale { get; set; }
        /// <summary>
        /// Incidenza di ogni fase per il campo dei costi
        /// </summary>
        public double Incidenza { get; set; }

        #endregion

        #region costruttori ********************************************
        
        /// <summary>
        /// Costruttore
        /// </summary>
        public Xml_Mec_CicloP22_Riepilogo()
        {

        }

       

        #endregion

        #region  Metodi Pubblici ***************************************


        /// <summary>
        /// Restituisce una stringa contenendo il codice xml bralarexP10
        /// del file
        /// </summary>
        public string GetBralarexXml(string NazioneLingua)
        {
            // Returns one Fase_P22_Riepilogo fragment with no XML declaration. Descrizione and
            // DescrizioneInLingua must not be null, because ToString is called on them.
            string Ret = "";

            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                // NazioneLingua must be a culture name that CultureInfo accepts; an unknown name
                // throws. The culture is used only to find the decimal separator to replace.
                System.Globalization.CultureInfo cl = new CultureInfo(NazioneLingua);
                NumberFormatInfo nfi = cl.NumberFormat;

                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    x.WriteStartElement("bralarex", "Fase_P22_Riepilogo", "urn:bralarex");
                    x.WriteStartElement("bralarex", "Description", "urn:bralarex");
                    x.WriteString(Descrizione.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "DescriptionOnLanguage", "urn:bralarex");
                    x.WriteString(DescrizioneInLingua.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Costo", "urn:bralarex");
                    // The culture's decimal separator is turned into a dot, so that for example
                    // "12,5" under a comma culture becomes "12.5".
                    x.WriteString(Cost.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    // The share is written only when both values are positive. This avoids
                    // division by zero and leaves out items with no cost. An item with zero cost
                    // has no IncidenzaCosto element.
                    if (Totale > 0 && 
                        Cost > 0 )
                    {
                        // This is the percentage of the total, rounded to one decimal place. For
                        // example, Cost 250 and Totale 1000 give 25.0, and Cost 1 and Totale 3
                        // give 33.3. The result is also stored back in Incidenza, so writing the
                        // XML changes the object.
                        Incidenza = Math.Round((Cost * 100) / Totale, 1);

                        x.WriteStartElement("bralarex", "IncidenzaCosto", "urn:bralarex");
                        x.WriteString(Incidenza.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                        x.WriteEndElement();
                    }

                    x.WriteEndElement();
                }
                string result = ((StringWriter)stringwriter).ToString();
                // The same two-step cleanup as above: the declaration is renamed to utf-8 so that
                // the next line can strip it.
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\"", "");
                result = result.Replace("xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"", "");

                Ret += result;
            }

            return Ret;
        }
        #endregion

    }

    #endregion

    #region Xml_Mec_CicloP22

    /// <summary>
    /// Classe per scrivere xml di una operazione su una macchina
    /// </summary>
    public class Xml_Mec_CicloP22
    {

        #region  variabili publici **********************************

        /// <summary>
        /// Descrizione delle fase 
        /// </summary>
        public string NomeFase { get; set; }
        /// <summary>
        /// Written with null treated as empty, unlike NomeFase, which must not be null.
        /// </summary>
        public string NomeFaseDefault { get; set; }

        /// <summary>
        /// Id univoco del record di ciclo lavorazione
        /// </summary>
        public int idFase { get; set; }
        /// <summary>
        /// IdFaseTempo is emitted only when it is greater than zero, so 0 means that no time record
        /// is linked.
        /// </summary>
        public int idFaseTempo { get; set; }
        /// <summary>
        /// IdFaseMorfo is emitted only when it is greater than zero, in the same way.
        /// </summary>
        public int idFaseMorfo { get; set; }

        /// <summary>
        /// Indica il costo orario della fase
        /// </summary>
        public double HourlyCost { get; set; }

        /// <summary>
        /// Indica il tempo in minuriti di lavorazione
        /// </summary>
        public double TimeProcessing { get; set; }

        /// <summary>
        /// Indica il Costo del tempo di lavorazione
        /// </summary>
        public double CostProcessing { get; set; }

        /// <summary>
        /// Indica il tempo di set up in minuti
        /// </summary>
        public double TimeSetUp { get; set; }

        /// <summary>
        /// Indica il Costo del tempo di setup
        /// </summary>
        public double CostSetUp { get; set; }

        /// <summary>
        /// Indica il costo delle lavorazioni laggiunte
        /// </summary>
        public double CostAddedProcessing { get; set; }

        /// <summary>
        /// Indica il Costo totale del processo di fase
        /// </summary>
        public double TotalCostProcess { get; set; }

        /// <summary>
        /// This must not be null, because Trim is called on it before writing. An empty or blank
        /// value leaves out the UM_Morfo element.
        /// </summary>
        public string UM_Morfo { get; set; }
        /// <summary>
        /// Indica il tipo di costo delle fase inserita
        /// </summary>
        public string TipoCosto1 { get; set; }

        /// <summary>
        /// Indica il tipo di costo delle fase inserita
        /// </summary>
        public string TipoCosto2 { get; set; }

        /// <summary>
        /// Indica il tipo di costo delle fase inserita
        /// </summary>
        public string TipoCosto3 { get; set; }

        /// <summary>
        /// Indica il tipo di costo delle fase inserita
        /// </summary>
        public string TipoCosto4 { get; set; }

        #endregion

        #region costruttori ********************************************

        /// <summary>
        /// Costruttore
        /// </summary>
        public Xml_Mec_CicloP22()
        {
            

        }

       

        #endregion

        #region  Metodi Pubblici ***************************************


        /// <summary>
        /// Restituisce una stringa contenendo il codice xml bralarexP10
        /// del file
        /// </summary>
        public string GetBralarexXml(string NazioneLingua)
        {
            // Returns one Fase_P22 fragment. Elements are written in a fixed order, and optional
            // ones are skipped by the checks below. NomeFase and TipoCosto1 to TipoCosto4 must not
            // be null.
            string Ret = "";

            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                // A culture name that CultureInfo rejects throws here, before anything is written.
                System.Globalization.CultureInfo cl = new CultureInfo(NazioneLingua);
                NumberFormatInfo nfi = cl.NumberFormat;

                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    x.WriteStartElement("bralarex", "Fase_P22", "urn:bralarex");
                    x.WriteStartElement("bralarex", "IdFase", "urn:bralarex");
                    x.WriteString(idFase.ToString());
                    x.WriteEndElement();

                    if (idFaseTempo > 0)
                    {
                        x.WriteStartElement("bralarex", "IdFaseTempo", "urn:bralarex");
                        x.WriteString(idFaseTempo.ToString());
                        x.WriteEndElement();
                    }

                    if (idFaseMorfo > 0)
                    {
                        x.WriteStartElement("bralarex", "IdFaseMorfo", "urn:bralarex");
                        x.WriteString(idFaseMorfo.ToString());
                        x.WriteEndElement();
                    }
                    // Trim is used so that a value made only of spaces counts as empty.
                    if (UM_Morfo.Trim().Length > 0)
                    {
                        x.WriteStartElement("bralarex", "UM_Morfo", "urn:bralarex");
                        x.WriteString(UM_Morfo.ToString());
                        x.WriteEndElement();
                    }

                    x.WriteStartElement("bralarex", "Description", "urn:bralarex");
                    x.WriteString(NomeFase.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "DescriptionDefault", "urn:bralarex");
                    // A null default name gives an empty element, so DescriptionDefault is always
                    // present.
                    x.WriteString((NomeFaseDefault ?? ""));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TipoCosto1", "urn:bralarex");
                    x.WriteString(TipoCosto1.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TipoCosto2", "urn:bralarex");
                    x.WriteString(TipoCosto2.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TipoCosto3", "urn:bralarex");
                    x.WriteString(TipoCosto3.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TipoCosto4", "urn:bralarex");
                    x.WriteString(TipoCosto4.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "HourlyCost", "urn:bralarex");
                    // Each cost and time value has the culture's decimal separator replaced with a
                    // dot, as in the summary items.
                    x.WriteString(HourlyCost.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TimeProcessing", "urn:bralarex");
                    x.WriteString(TimeProcessing.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "CostProcessing", "urn:bralarex");
                    x.WriteString(CostProcessing.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TimeSetUp", "urn:bralarex");
                    x.WriteString(TimeSetUp.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "CostSetUp", "urn:bralarex");
                    x.WriteString(CostSetUp.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "CostAddedProcessing", "urn:bralarex");
                    x.WriteString(CostAddedProcessing.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "TotalCostProcess", "urn:bralarex");
                    x.WriteString(TotalCostProcess.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteEndElement();
                }
                string result = ((StringWriter)stringwriter).ToString();
                // The declaration is renamed to utf-8 and then removed, so the fragment can be
                // embedded with WriteRaw.
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\"", "");
                result = result.Replace("xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"", "");

                Ret += result;
            }

            return Ret;
        }
        #endregion

    }
    #endregion

    #region Xml_Mec_DistintaP22

    /// <summary>
    /// Classe per scrivere xml di un componente
    /// </summary>
    public class Xml_Mec_DistintaP22 : Ubl_Mec_Item
    {

        #region  variabili publici **********************************

        /// <summary>
        /// Indica la dimensione x del componente
        /// </summary>
        public double DimX { get; set; }
        /// <summary>
        /// Indica le q.ta nella distinta
        /// </summary>
        public double QtyInDistinta { get; set; }

        /// <summary>
        /// Indica la dimensione y del componente
        /// </summary>
        public double DimY { get; set; }

        /// <summary>
        /// Indica la dimensione z del componente
        /// </summary>
        public double DimZ { get; set; }

        /// <summary>
        /// Indica l'area della superficie del componente
        /// </summary>
        public double AreaSurface { get; set; }

        /// <summary>
        /// Indica il peso del compnente
        /// </summary>
        public double Peso { get; set; }

        /// <summary>
        /// Indica il costo del peso
        /// </summary>
        public double CostoPeso { get; set; }

        /// <summary>
        /// Indica lo sfrido
        /// </summary>
        public double Sfrido { get; set; }

        /// <summary>
        /// Indica il materiale dettagli
        /// </summary>
        public Xml_Mec_MaterialeDettagli materiale { get; set; }

        /// <summary>
        /// Indica il numero di pieghe da effettuare sul componente
        /// </summary>
        public double NumeroPieghe { get; set; }

        /// <summary>
        /// Sviluppoi del taglio laser
        /// </summary>
        public double SviluppoTaglioLaser { get; set; }

        #endregion

        #region costruttori ********************************************

        /// <summary>
        /// Costruttore
        /// </summary>
        public Xml_Mec_DistintaP22()
        {
            // A material is created up front, so a new component always has a Material fragment.
            // Setting it to null leaves that fragment out.
            this.materiale = new Xml_Mec_MaterialeDettagli();
            

        }

       

        #endregion

        #region  Metodi Pubblici ***************************************


        /// <summary>
        /// Restituisce una stringa contenendo il codice xml bralarexP10
        /// del file
        /// </summary>
        public string GetBralarexXml(string NazioneLingua)
        {
            // Returns one Component_P22 fragment: the material output first, then quantity,
            // dimensions, weight, cost, waste and the MetalStructuralWork_Component block.
            string Ret = "";

            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                System.Globalization.CultureInfo cl = new CultureInfo(NazioneLingua);
                NumberFormatInfo nfi = cl.NumberFormat;

                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    x.WriteStartElement("bralarex", "Component_P22", "urn:bralarex");
                    if(materiale != null)
                    {
                        // Passing null settings makes the material writer use its own indented
                        // defaults. Its text is inserted raw, so it is nested without escaping.
                        x.WriteRaw(materiale.GetBralarexXml(NazioneLingua,null));
                    }
                    
                    x.WriteStartElement("bralarex", "Qty", "urn:bralarex");                    
                    x.WriteString(QtyInDistinta.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Height", "urn:bralarex");
                    // DimX is written as Height, DimY as Width and DimZ as Thickness. Readers of
                    // the XML see these element names, not the property names.
                    x.WriteString(DimX.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Width", "urn:bralarex");
                    x.WriteString(DimY.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Thickness", "urn:bralarex");
                    x.WriteString(DimZ.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "AreaSurface", "urn:bralarex");
                    x.WriteString(AreaSurface.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Weight", "urn:bralarex");
                    x.WriteString(Peso.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "CostWeight", "urn:bralarex");
                    x.WriteString(CostoPeso.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Waste", "urn:bralarex");
                    x.WriteString(Sfrido.ToString());
                    x.WriteEndElement();

                    // This wrapper element is always written, even when it holds nothing specific
                    // to the component.
                    x.WriteStartElement("bralarex", "MetalStructuralWork_Component", "urn:bralarex");
                    if(NumeroPieghe.ToString() != null)
                    {

                        x.WriteStartElement("bralarex", "BendsNumber", "urn:bralarex");
                        x.WriteString(NumeroPieghe.ToString());
                        x.WriteEndElement();
                    }
                    if (SviluppoTaglioLaser.ToString() != null)
                    { 

                        x.WriteStartElement("bralarex", "LengthOfLaserCutting", "urn:bralarex");
                        x.WriteString(SviluppoTaglioLaser.ToString());
                        x.WriteEndElement();
                    }
                    x.WriteEndElement();

                    x.WriteEndElement();
                }
                // The cleanup order is the same as in the other writers: rename the declaration to
                // utf-8, then remove it.
                string result = ((StringWriter)stringwriter).ToString();
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\"", "");
                result = result.Replace("xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"", "");

                Ret += result;
            }

            return Ret;
        }
        #endregion

    }
    #endregion

    #region Xml_Mec_MaterialeDettagli
    /// <summary>
    /// Classe per la scrittura del file xml dell'articolo da P22
    /// </summary>
    public class Xml_Mec_MaterialeDettagli :Xml_Mec_Articolo
    {

        #region  variabili publici **********************************
        
        /// <summary>
        /// Id particolare del materiale
        /// </summary>
        public int IdSubFamily { get; set; }

        /// <summary>
        /// Indica il costo del materiale
        /// </summary>
        public double Cost { get; set; }

        /// <summary>
        /// Indica il peso specifico del materiale
        /// </summary>
        public double SpecificWeight { get; set; }

        


        /// <summary>
        /// Indica la geometria di articolo Sheet/Tube - 1 : Lamiera 2 : Tubo
        /// </summary>
        public int Geometry { get; set; }

        /// <summary>
        /// Descrizione Famiglia di materiale
        /// </summary>
        public string DescrizioneFamiglia { get; set; }

        /// <summary>
        /// The family is created in the constructor. A null family leaves out the MaterialFamily
        /// element.
        /// </summary>
        public Xml_Mec_MaterialeFamiglia famiglia { get; set; }



        #endregion

        #region costruttori ********************************************

        /// <summary>
        /// Costruttore
        /// </summary>
        public Xml_Mec_MaterialeDettagli()
        {
            // Zero is the starting value of both ids. The geometry comment above lists only 1 and
            // 2, so 0 matches neither value listed there.
            IdSubFamily = 0;
            Geometry = 0;
            this.famiglia = new Xml_Mec_MaterialeFamiglia();


        }

        #endregion


        #region  Metodi Pubblici ***************************************

        /// <summary>
        /// Restituisce una stringa contenendo il codice xml bralarexP10
        /// del file
        /// </summary>
        public string GetBralarexXml(string NazioneLingua, XmlWriterSettings settings = null)
        {
            // The output is the base article fragment followed by the Material element, in that
            // order, as two sibling pieces of text.
            string Ret = "";
            // With no settings supplied, indented output with each attribute on its own line is
            // used. The same settings object is passed on to the base writer, so both parts share
            // the same layout.
            if (settings == null)
            {
                settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineOnAttributes = true;
            }


            // The base part is produced first, so it always comes before Material in the returned
            // text.
            Ret += base.GetBralarexXml(NazioneLingua, settings);


            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                System.Globalization.CultureInfo cl = new CultureInfo(NazioneLingua);
                NumberFormatInfo nfi = cl.NumberFormat;

                // Settings are passed here, unlike in the other writers, so this element follows
                // the indentation chosen above.
                using (XmlWriter x = XmlWriter.Create(stringwriter, settings))
                {


                    x.WriteStartElement("bralarex", "Material", "urn:bralarex");

                    x.WriteStartElement("bralarex", "IdSubFamily", "urn:bralarex");
                    x.WriteString(IdSubFamily.ToString());
                    x.WriteEndElement();

                    //i costi vnano passati in stringa perche cpotrebbbero essere zero
                    x.WriteStartElement("bralarex", "Cost", "urn:bralarex");
                    // Cost is always written, including zero, with a dot as the decimal separator.
                    x.WriteString(Cost.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "SpecificWeight", "urn:bralarex");
                    x.WriteString(SpecificWeight.ToString(nfi).Replace(nfi.NumberDecimalSeparator, "."));
                    x.WriteEndElement();

                    if (famiglia != null)
                    {
                       // The family fragment is inserted raw inside Material and does not reuse
                       // these writer settings.
                       x.WriteRaw(famiglia.GetBralarexXml(NazioneLingua));
                    }

                    x.WriteEndElement();
                }
                string result = ((StringWriter)stringwriter).ToString();
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\"", "");
                result = result.Replace("xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"", "");

                Ret += result;
            }

            return Ret;
        }
        #endregion

    }
    #endregion

    #region Xml_Mec_MaterialeFamiglia

   

    /// <summary>
    /// Classe per la scrittura del file xml della famiglia di materiale
    /// </summary>
    public class Xml_Mec_MaterialeFamiglia
    {

        #region  variabili publici **********************************

        public string DescrizioneFamiglia { get; set; }
        /// <summary>
        /// Id univoco della Famiglia del materiale
        /// </summary>
        public int IdFamily { get; set; }

        /// <summary>
        /// Indica il costo del materiale
        /// </summary>
        public double Cost { get; set; }

        /// <summary>
        /// Indica il peso specifico del materiale
        /// </summary>
        public double SpecificWeight { get; set; }

        /// <summary>
        /// Indica la geometria di articolo Sheet/Tube - 1 : Lamiera 2 : Tubo
        /// </summary>
        public int Geometry { get; set; }

        #endregion

        #region costruttori ********************************************
        
        /// <summary>
        /// Costruttore
        /// </summary>
        public Xml_Mec_MaterialeFamiglia()
        {
            IdFamily = 0;
            Geometry = 0;
        }

        #endregion

        #region  Metodi Pubblici ***************************************

        /// <summary>
        /// Restituisce una stringa contenendo il codice xml bralarexP10
        /// del file
        /// </summary>
        public string GetBralarexXml(string NazioneLingua)
        {
            // Returns one MaterialFamily fragment. The description goes last, and a null
            // DescrizioneFamiglia writes an empty element.
            string Ret = "";
            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                System.Globalization.CultureInfo cl = new CultureInfo(NazioneLingua);
                NumberFormatInfo nfi = cl.NumberFormat;

                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    x.WriteStartElement("bralarex", "MaterialFamily", "urn:bralarex");

                    x.WriteStartElement("bralarex", "IdFamily", "urn:bralarex");
                    x.WriteString(IdFamily.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "Cost", "urn:bralarex");
                    // Cost and SpecificWeight are written with plain ToString, so the decimal
                    // separator stays as ToString produces it.
                    x.WriteString(Cost.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "SpecificWeight", "urn:bralarex");
                    x.WriteString(SpecificWeight.ToString());
                    x.WriteEndElement();

                    x.WriteStartElement("bralarex", "DescrizioneFamiglia", "urn:bralarex");
                    x.WriteString(DescrizioneFamiglia);
                    x.WriteEndElement();


                    x.WriteEndElement();
                }
                string result = ((StringWriter)stringwriter).ToString();
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\"", "");
                result = result.Replace("xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"", "");

                Ret += result;
            }

            return Ret;
        }
        #endregion

    }


    #endregion

    #region Xml_Mec_Brinelio

    /// <summary>
    /// Quote details for metal fabrication. The output is three blocks joined by newlines: the
    /// Brinelio element, the vocabulary element and then the base class output.
    /// </summary>
    public class Xml_Mec_Brinelio : Xml_Mec_P23
    {
        #region  variabili publici **********************************

        /// <summary>
        /// Only the exact strings "carpenteriaLeggera" and "carpenteriaPesante" add a detail block,
        /// and the comparison is case-sensitive. Any other value, including the default
        /// "nondefinito", writes only the quote type.
        /// </summary>
        public string TipoPreventivoP23 { get; set; }


        //per le carpenterie leggere

        /// <summary>
        /// indica il numero di pieghe
        /// </summary>
        public double NumeroPieghe { get; set; }

        /// <summary>
        /// Indica la lunghezza di saldatura
        /// </summary>
        public double Saldatura_Lunghezza { get; set; }

        /// <summary>
        /// indica lo spessore della saldatura
        /// </summary>
        public double Saldatura_Spessore { get; set; }

        /// <summary>
        /// Indica il costo del materiale base senza ricarica/aggioilaggio/AD
        /// </summary>
        public double CostoMatPreventivoNoRicarica { get; set; }



        //per le carpenterie pesanti
        /// <summary>
        /// Indica il numero minimo di componenti nel range
        /// </summary>
        public int RengeNumeroComponenti_Minimo { get; set; }

        /// <summary>
        /// Indica il numero massimo di componenti nel range
        /// </summary>
        public int RengeNumeroComponenti_Massimo { get; set; }

        /// <summary>
        /// Indica l'ingombro minimo dal centro dell'oggetto
        /// </summary>
        public int Ingombro_Minimo { get; set; }

        /// <summary>
        /// Indica l'ingombro massimo dal centro dell'oggetto
        /// </summary>
        public int Ingombro_Massimo { get; set; }

        /// <summary>
        /// Indica i tipi di collaudo
        /// </summary>
        public int TipoCollaudo { get; set; }

        /// <summary>
        /// Indica la descrizione del tipo di collaudo
        /// </summary>
        public string DescrizioneTipoCollaudo_Default { get; set; }

        /// <summary>
        /// Indica la descrizione del tipo di collaudo in lingua
        /// </summary>
        public string DescrizioneTipoCollaudo_InLingua { get; set; }

        /// <summary>
        /// Indica il numero di fasi di lavorazione s trumenti utensili
        /// </summary>
        public int NumeroFasiDilavoprazioneOPiazzamenti { get; set; }





        #endregion

        #region constant  =========================================

        /// <summary>
        /// These are labels for the vocabulary block, one for each element name used there. They
        /// are written as given, so a null value gives an empty element.
        /// </summary>
        public string Mec_TipoPreventivoBrinelio { get; set; }
        public string Mec_NumeroPieghe { get; set; }
        public string Mec_SviluppoTaglioLaser { get; set; }
        public string Mec_Saldatura { get; set; }
        public string Mec_SaldaturaLunghezza { get; set; }
        public string Mec_SaldaturaSpessore { get; set; }
        public string Mec_NumeroComponenti { get; set; }
        public string Mec_IngombroMassimo { get; set; }
        public string Mec_NumeroLavorazioni_Fasi { get; set; }


        #endregion

        #region costruttori ********************************************


        /// <summary>
        /// Both constructors set the same defaults; this one also passes the culture to the base
        /// class.
        /// </summary>
        public Xml_Mec_Brinelio(string cultura) : base(cultura)
        {
            TipoPreventivoP23 = "nondefinito";
            // The document name and version set here override whatever the base constructor set.
            // The version is written as an attribute of Brinelio.
            DocumentName = "P23_BRINELIO";
            VersionDoc = "1.1";
            // The test descriptions start empty, so ToString on them in the heavy-fabrication
            // block does not meet a null unless a caller assigns one.
            DescrizioneTipoCollaudo_Default = "";
            DescrizioneTipoCollaudo_InLingua = "";
        }


        /// <summary>
        /// This sets the same defaults as the constructor above, without a culture.
        /// </summary>
        public Xml_Mec_Brinelio()
        {
            TipoPreventivoP23 = "nondefinito";
            DocumentName = "P23_BRINELIO";
            VersionDoc = "1.1";
            DescrizioneTipoCollaudo_Default = "";
            DescrizioneTipoCollaudo_InLingua = "";
        }

        #endregion

        #region metodi pubblici ===================

        /// <summary>
        /// The Brinelio block is written first, then the vocabulary, then the base output, always in
        /// this order and each followed by a newline except the last.
        /// </summary>
        public override string GetBralarexXml(string language)
        {
            string Ret = "";
            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    x.WriteStartElement("bralarex", "Brinelio", "urn:bralarex");
                    x.WriteAttributeString("version", this.VersionDoc);

                    //avviso che e un oferta di carpenteria
                    x.WriteStartElement("bralarex", "TypeQuotationBrinelio", "urn:bralarex");
                    // The quote type is always written, whatever its value.
                    x.WriteString(this.TipoPreventivoP23);
                    x.WriteEndElement();


                    //controllo se offerta di carpeteria scrivo struttura di ocmmessa
                    if (this.TipoPreventivoP23 == "carpenteriaLeggera")
                    {
                        // The light-fabrication block writes only the weld length and thickness,
                        // nested as MetalStructuralWork / WeldingProcess. The two closing calls
                        // below end WeldingProcess and then MetalStructuralWork.
                        x.WriteStartElement("bralarex", "MetalStructuralWork", "urn:bralarex");
                        

                        x.WriteStartElement("bralarex", "WeldingProcess", "urn:bralarex");

                        x.WriteStartElement("bralarex", "WeldLength", "urn:bralarex");
                        // Numbers in this block use plain ToString, so the decimal separator stays
                        // as ToString produces it.
                        x.WriteString(this.Saldatura_Lunghezza.ToString());
                        x.WriteEndElement();

                        x.WriteStartElement("bralarex", "Weldthickness", "urn:bralarex");
                        x.WriteString(this.Saldatura_Spessore.ToString());
                        x.WriteEndElement();

                        x.WriteEndElement();
                        x.WriteEndElement();



                    }
                    // This is a separate if, not else-if. The two values are exclusive strings, so
                    // at most one block is written.
                    if (this.TipoPreventivoP23 == "carpenteriaPesante")
                    {
                        x.WriteStartElement("bralarex", "MetalStructuralWorkHeavy", "urn:bralarex");

                        //Range delle cimponeti
                        Xml_Mec_Range range = new Xml_Mec_Range(RengeNumeroComponenti_Minimo, RengeNumeroComponenti_Massimo, "RangeComponentsNumber");
                        // Each range writes its own fragment, inserted raw inside
                        // MetalStructuralWorkHeavy. The third argument gives the element name.
                        x.WriteRaw(range.GetXml(language, null));

                        //Range di ingombro massimo
                        Xml_Mec_Range range1 = new Xml_Mec_Range(Ingombro_Minimo, Ingombro_Massimo, "RangeMaximumSize");
                        x.WriteRaw(range1.GetXml(language, null));

                        //Tipo di collaudo
                        x.WriteStartElement("bralarex", "TipoCollaudo", "urn:bralarex");

                        x.WriteStartElement("bralarex", "id", "urn:bralarex");
                        x.WriteString(TipoCollaudo.ToString());
                        x.WriteEndElement();

                        x.WriteStartElement("bralarex", "DefaultDescription", "urn:bralarex");
                        x.WriteString(DescrizioneTipoCollaudo_Default.ToString());
                        x.WriteEndElement();

                        x.WriteStartElement("bralarex", "languagetDescription", "urn:bralarex");
                        x.WriteString(DescrizioneTipoCollaudo_InLingua.ToString());
                        x.WriteEndElement();

                        // This closes TipoCollaudo. Number_Machining_with_machine_tool is its
                        // sibling, not its child.
                        x.WriteEndElement();
                        //fasi di lavorazione/piazzamenti
                        x.WriteStartElement("bralarex", "Number_Machining_with_machine_tool", "urn:bralarex");

                        x.WriteString(NumeroFasiDilavoprazioneOPiazzamenti.ToString());
                        x.WriteEndElement();
                        


                        // This closes MetalStructuralWorkHeavy. The next WriteEndElement closes
                        // Brinelio.
                        x.WriteEndElement();
                    }


                    x.WriteEndElement();

                }
                string result = ((StringWriter)stringwriter).ToString();
                // The declaration is renamed to utf-8 and then removed. Both prefix declarations
                // are removed, so the receiving document must declare bralarex and bralarexvoc.
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:bralarex=\"urn:bralarex\"", "");
                result = result.Replace("xmlns:bralarexvoc=\"urn:bralarex:vocabolary\"", "");

                Ret += result;
            }
            // A newline separates the Brinelio block from the vocabulary block.
            Ret += Environment.NewLine;


            //aggiungo file xmldel vocabolaro ++++++++++++++++++++++++++++++++++


            using (StringWriter stringwriter = new System.IO.StringWriter())
            {
                using (XmlWriter x = XmlWriter.Create(stringwriter))
                {
                    // The vocabulary is always written, whatever the quote type. It lists a label
                    // for every element either fabrication type can produce.
                    x.WriteStartElement("bralarexvoc", "VocabolaryBrinelio", "urn:bralarex:vocabolary");

                    x.WriteStartElement("bralarexvoc", "TypeQuotationBrinelio", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_TipoPreventivoBrinelio);
                    x.WriteEndElement();


                    x.WriteStartElement("bralarexvoc", "BendsNumber", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_NumeroPieghe);
                    x.WriteEndElement();

                    x.WriteStartElement("bralarexvoc", "LengthOfLaserCutting", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_SviluppoTaglioLaser);
                    x.WriteEndElement();



                    x.WriteStartElement("bralarexvoc", "WeldingProcess", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_Saldatura);
                    x.WriteEndElement();

                    x.WriteStartElement("bralarexvoc", "WeldLength", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_SaldaturaLunghezza);
                    x.WriteEndElement();

                    x.WriteStartElement("bralarexvoc", "Weldthickness", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_SaldaturaSpessore);
                    x.WriteEndElement();



                    x.WriteStartElement("bralarexvoc", "RangeComponentsNumber", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_NumeroComponenti);
                    x.WriteEndElement();



                    x.WriteStartElement("bralarexvoc", "RangeMaximumSize", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_IngombroMassimo);
                    x.WriteEndElement();



                    x.WriteStartElement("bralarexvoc", "Number_Machining_with_machine_tool", "urn:bralarex:vocabolary");
                    x.WriteString(this.Mec_NumeroLavorazioni_Fasi);
                    x.WriteEndElement();

                   


                    x.WriteEndElement();

                }
                string result = ((StringWriter)stringwriter).ToString();
                // The same cleanup as for the first block, so both blocks come out without a
                // declaration or namespace declarations.
                result = result.Replace("utf-16", "utf-8");
                result = result.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                result = result.Replace("xmlns:bralarex=\"urn:bralarex\"", "");
                result = result.Replace("xmlns:bralarexvoc=\"urn:bralarex:vocabolary\"", "");

                Ret += result;
            }

            // A newline separates the vocabulary block from the base output that follows.
            Ret += Environment.NewLine;


            //aggiungo la parte dell'xml standard +++++++++++++++++++++++++++++++++++++
            Ret += base.GetBralarexXml(language);

            return Ret;
        }
        #endregion





    }

    #endregion

    #endregion



}
