/*
 * Converts a fabrication quotation (PreventivoTalbetro) into a print document and rebuilds one
 * from XML. StampaBrinelio fills an Xml_Mec_Brinelio object in a fixed order: column labels from
 * the resource classes, item and price data, the main material, one row per bill component, the
 * fields for light or heavy structural work, one row per cycle task, the cycle summary, and then
 * three markups seeded from the summary total. CaricaPreventivo_Brinelio walks the XML by
 * qualified element name and parses numbers after swapping "." for the decimal separator of the
 * given culture. The two methods share no state. In the loader, the quotation type must come
 * before the bill of materials in the file, because component bend data is kept only for light
 * work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValtaVio.Tabelle;
using Bralarex.XmlDoc;
using Task = ValtaVio.Tabelle.LavorazioneP22;
using System.Xml;
using System.Globalization;

namespace ControlliMekerp
{
    /// <summary>
    /// Builds the localized print document for a fabrication quotation and reads one back from XML;
    /// both methods use the same element names, so a change in one needs the matching change in the
    /// other.
    /// </summary>
    public static class WrapperUBLServer
    {
        /// <summary>
        /// cultura goes to the document constructor, but the labels below come from the resource
        /// classes with no culture passed, so they follow the thread's UI culture. A null record
        /// returns a document that has only what the constructor sets.
        /// </summary>
        public static Xml_Mec_Brinelio StampaBrinelio(PreventivoTalbetro record, string cultura)
        {
            // Fields this method does not set keep whatever the constructor gave them. The code
            // below indexes ricariche.lista[0] to [2] and searches riepilogo_ciclo.lista for
            // matching rows, so it relies on those lists already holding at least three markup
            // lines and the summary rows when the document is created.
            Xml_Mec_Brinelio doc = new Xml_Mec_Brinelio(cultura);

            // Everything else depends on this check. With a non-null record, the record's
            // RecordArticolo2 is dereferenced without a test, so it must also be non-null.
            if (record != null)
            {
                // preventivo
                doc.Mec_DocumentName = Bralarex.Resources.Resources.Quotation;
                // These assignments fill header and caption strings, not quotation data. Labels up
                // to the cost captions come from Bralarex.Resources.Resources. Price, comments,
                // waste, weights and inspection come from Bralarex.Risorse.Vocabolario. Both are
                // read at call time, so the same record prints with different captions under
                // different UI cultures.
                doc.Mec_Descrizione = Bralarex.Resources.Resources.Description;
                doc.Mec_Item = Bralarex.Resources.Resources.Item;
                doc.Mec_Quantita = Bralarex.Resources.Resources.Qty;
                doc.Mec_BillOfMaterial = Bralarex.Resources.Resources.BillOfMaterials;
                doc.Mec_Material = Bralarex.Resources.Resources.Material;
                doc.Mec_Altezza = Bralarex.Resources.Resources.Height;
                doc.Mec_Larghezza = Bralarex.Resources.Resources.Width;
                doc.Mec_Spessore = Bralarex.Resources.Resources.thickness;
                // Area is the only label written as a fixed literal rather than read from a
                // resource, so it reads "Area" in every UI culture.
                doc.Mec_Area = "Area";
                doc.Mec_Peso = Bralarex.Resources.Resources.weight;
                doc.Mec_Costo = Bralarex.Resources.Resources.Cost;
                doc.Mec_Costi = Bralarex.Resources.Resources.Costs;
                doc.Mec_ProductionCycle = Bralarex.Resources.Resources.ProductionCycle;
                doc.Mec_Task = Bralarex.Resources.Resources.Task;
                doc.Mec_HourlyCost = Bralarex.Resources.Resources.HourlyCost;
                doc.Mec_CostProcessing = Bralarex.Resources.Resources.CostProcessing;
                doc.Mec_CostSetup = Bralarex.Resources.Resources.CostSetup;
                doc.Mec_CostAdded = Bralarex.Resources.Resources.CostAdded;
                doc.Mec_TimeProcessing = Bralarex.Resources.Resources.TimeProcessing;
                doc.Mec_TimeSetup = Bralarex.Resources.Resources.TimeSetUp;
                doc.Mec_Total = Bralarex.Resources.Resources.Total;
                // From this line on, the labels come from the second resource class, Vocabolario.
                // The loader uses the same class when it resolves DescriptionDefault keys.
                doc.Mec_Prezzo =Bralarex.Risorse.Vocabolario.Price;
                doc.Mec_PrezzoCliente = Bralarex.Risorse.Vocabolario.PriceCustomer;
                doc.Mec_Note = Bralarex.Risorse.Vocabolario.Comments;
                doc.Mec_Sfrido = Bralarex.Risorse.Vocabolario.Waste;
                doc.Mec_PesoNetto = Bralarex.Risorse.Vocabolario.weightNet;
                doc.Mec_PesoLordo = Bralarex.Risorse.Vocabolario.weightGross;
                doc.Mec_Collaudo = Bralarex.Risorse.Vocabolario.Measurement_parts;

                //BRINELIO

                doc.TipoPreventivoP23 = record.tipoPreventivo.ToString();
                // The two checks are independent. A type matching neither, such as nondefinito,
                // leaves the type label unset while TipoPreventivoP23 still holds the enum name.
                if (record.tipoPreventivo == TipoPreventivoTalbetro.carpenteriaLeggera)
                {
                    // The type label is chosen by comparing against the enum. TipoPreventivoP23
                    // above stores the raw enum name, which the loader's switch on
                    // TypeQuotationBrinelio matches by exact text.
                    doc.Mec_TipoPreventivoBrinelio = Bralarex.Risorse.Vocabolario.metal_structural_work_light;
                }
                if (record.tipoPreventivo == TipoPreventivoTalbetro.carpenteriaPesante)
                {
                    doc.Mec_TipoPreventivoBrinelio = Bralarex.Risorse.Vocabolario.metal_structural_work_heavy;
                }

                // The bend, laser, welding, component-count and size captions are set for every
                // quotation type. Only the values further down depend on the type, so a heavy-work
                // document still carries the light-work captions.
                doc.Mec_NumeroPieghe = Bralarex.Resources.Resources.BendsNumber;
                doc.Mec_SviluppoTaglioLaser = Bralarex.Resources.Resources.length_of_the_laser_cutting;

                doc.Mec_Saldatura = Bralarex.Risorse.Vocabolario.WeldingProcess;
                doc.Mec_SaldaturaLunghezza = Bralarex.Risorse.Vocabolario.WeldLength;
                doc.Mec_SaldaturaSpessore = Bralarex.Risorse.Vocabolario.Weldthickness;

                doc.Mec_NumeroComponenti = Bralarex.Risorse.Vocabolario.NumberComponents;
                doc.Mec_IngombroMassimo = Bralarex.Risorse.Vocabolario.MaximumSize;
                // The column header stacks two labels on separate lines, with the slash at the
                // start of the second line.
                doc.Mec_NumeroLavorazioni_Fasi = Bralarex.Risorse.Vocabolario.number_of_machining + Environment.NewLine + "/" + Bralarex.Risorse.Vocabolario.number_of_placings;

                // ITEM
                doc.Codice.Name = record.RecordArticolo2.Codice;
                // The item code and description are written twice, once on the document's item and
                // once on the quotation line's item. A change to one should be matched in the
                // other.
                doc.Codice.Description = record.RecordArticolo2.Descrizione;
                // QtaOrdinata is converted to decimal for the document, so a value outside the
                // decimal range throws here.
                doc.Codice.Quantity = Convert.ToDecimal(record.QtaOrdinata);

                // The creation value is written with int.ToString. For example, 1234 becomes
                // "1234", which the loader turns back into 1234 with Convert.ToInt32.
                doc.IssueDate = record.DataCreazione.ToString();

                // QUOTAZIONE
                doc.quotationLine.litem.Item.Name = record.RecordArticolo2.Codice;
                doc.quotationLine.litem.Item.Description = record.RecordArticolo2.Descrizione;
                // The double QtaOrdinata becomes the same decimal in three places: the document
                // item, the line's item and the line itself. For example, 2.5 pieces is written as
                // 2.5m to all three.
                doc.quotationLine.litem.Item.Quantity = Convert.ToDecimal(record.QtaOrdinata);
                // The price is turned into text with the thread's current culture, not the cultura
                // argument. For example, 12.5 becomes "12,5" when the current culture uses a
                // comma.
                doc.quotationLine.litem.Price.PriceAmount = record.PrezzoLordo.ToString();
                doc.quotationLine.litem.Quantity = Convert.ToDecimal(record.QtaOrdinata);
                // The note is copied unchanged, including a null or empty value.
                doc.quotationLine.Note = record.Note;

                // Materiale principale
                if (record.MaterialeUnico!=null)
                {
                    // When a main material exists, its GeometriaMateriali and RecordMateriale are
                    // dereferenced without checks, so both must be set on MaterialeUnico.
                    doc.MaterialePrincipale.IdSubFamily = record.MaterialeUnico.Codice;
                    doc.MaterialePrincipale.Description = record.MaterialeUnico.Descrizione;
                    doc.MaterialePrincipale.Cost = record.MaterialeUnico.Costo;
                    doc.MaterialePrincipale.SpecificWeight = record.MaterialeUnico.PesoSpecifico;
                    doc.MaterialePrincipale.Geometry = record.MaterialeUnico.GeometriaMateriali.Codice;
                    // The family description goes to two places: the material itself and its
                    // famiglia object. The loader reads a DescrizioneFamiglia from either location
                    // into the same field.
                    doc.MaterialePrincipale.DescrizioneFamiglia = record.MaterialeUnico.RecordMateriale.Descrizione;
                    doc.MaterialePrincipale.famiglia.DescrizioneFamiglia = record.MaterialeUnico.RecordMateriale.Descrizione;
                    doc.MaterialePrincipale.famiglia.IdFamily = record.MaterialeUnico.RecordMateriale.Codice;

                    // The net and gross weights come from the item record, not from the material,
                    // yet they are written only when a main material exists. Without
                    // MaterialeUnico they stay at the document defaults.
                    doc.MaterialePrincipale.PesoNetto = record.RecordArticolo2.PesoNetto;
                    doc.MaterialePrincipale.PesoLordo = record.RecordArticolo2.PesoLordo;
                    // Cost above holds the material's unit cost from MaterialeUnico.Costo.
                    // CostoMateriale holds the quotation-level material cost from
                    // CostoMatPreventivoNoRicarica.
                    doc.MaterialePrincipale.CostoMateriale = record.CostoMatPreventivoNoRicarica;
                }

                // valori principali preventivo
                doc.sfridoGenerale = record.sfridoGenerale;

                // distinta
                if (record.distintaBase != null && record.distintaBase.Count > 0)
                {

                    // The variable sits outside the loop, but a new row object is created on every
                    // pass, so each list entry is a separate instance.
                    Xml_Mec_DistintaP22 rigaDistinta = null;

                    foreach (ComponenteP22 rigaDistintaBase in record.distintaBase)
                    {
                        // A fresh object for every component is required. Reusing one instance
                        // would make every entry in doc.distinta point to the same row, all
                        // showing the last component.
                        rigaDistinta = new Xml_Mec_DistintaP22();

                        // Each component's MaterialeDettagli, its GeometriaMateriali and its
                        // RecordMateriale are dereferenced without checks, so all three must be
                        // present on every bill row.
                        rigaDistinta.materiale.IdSubFamily = rigaDistintaBase.MaterialeDettagli.Codice;
                        rigaDistinta.materiale.Description = rigaDistintaBase.MaterialeDettagli.Descrizione;
                        rigaDistinta.materiale.Cost = rigaDistintaBase.MaterialeDettagli.Costo;
                        rigaDistinta.materiale.SpecificWeight = rigaDistintaBase.MaterialeDettagli.PesoSpecifico;
                        rigaDistinta.materiale.Geometry = rigaDistintaBase.MaterialeDettagli.GeometriaMateriali.Codice;
                        rigaDistinta.materiale.DescrizioneFamiglia = rigaDistintaBase.MaterialeDettagli.RecordMateriale.Descrizione;
                        rigaDistinta.materiale.famiglia.DescrizioneFamiglia = rigaDistintaBase.MaterialeDettagli.RecordMateriale.Descrizione;
                        rigaDistinta.materiale.famiglia.IdFamily = rigaDistintaBase.MaterialeDettagli.RecordMateriale.Codice;

                        rigaDistinta.QtyInDistinta = rigaDistintaBase.Qty;
                        // The loader maps these back from element names: Height goes into DimX,
                        // Width into DimY and Thickness into DimZ. A change to the order here must
                        // keep that mapping.
                        rigaDistinta.DimX = rigaDistintaBase.DimX;
                        rigaDistinta.DimY = rigaDistintaBase.DimY;
                        rigaDistinta.DimZ = rigaDistintaBase.DimZ;
                        rigaDistinta.Sfrido = rigaDistintaBase.Sfrido;
                        // Area, gross weight and material cost are written for printing only. The
                        // loader reads none of them back, so after a reload a component keeps
                        // whatever ComponenteP22 gives these fields by default.
                        rigaDistinta.AreaSurface = rigaDistintaBase.Area1;
                        rigaDistinta.Peso = rigaDistintaBase.PesoLordo;
                        rigaDistinta.CostoPeso = rigaDistintaBase.CostoMateriale;

                        // Bend count and laser-cutting length are copied only for light structural
                        // work; heavy work rows keep their defaults.
                        if (record.tipoPreventivo == TipoPreventivoTalbetro.carpenteriaLeggera)
                        {
                            rigaDistinta.NumeroPieghe = rigaDistintaBase.NumeroPieghe;
                            rigaDistinta.SviluppoTaglioLaser = rigaDistintaBase.SviluppoTaglioLaser;
                        }

                        // Rows are appended in the order of record.distintaBase. Since the
                        // document list is added to and never cleared here, rows follow any the
                        // constructor already placed there.
                        doc.distinta.Add(rigaDistinta);
                    }

                }

                // dati Brinelio
                if (record.tipoPreventivo == TipoPreventivoTalbetro.carpenteriaLeggera)
                {

                        // Welding length and thickness are written only for light work. The
                        // loader, by contrast, reads WeldLength and Weldthickness under
                        // MetalStructuralWork whatever the quotation type is.
                        doc.Saldatura_Lunghezza = record.lunghezzaSaldatura;
                        doc.Saldatura_Spessore = record.spessoreSaldatura;
                }

                // Each heavy-work group is written only when its object exists; the number of
                // placings is always written for heavy work.
                if (record.tipoPreventivo == TipoPreventivoTalbetro.carpenteriaPesante)
                {
                    // The size range is read back from the RangeMaximumSize element into
                    // RengeMassimoIngombro, always as whole numbers.
                    if (record.RengeMassimoIngombro != null)
                    {
                        doc.Ingombro_Minimo = record.RengeMassimoIngombro.Minimo;
                        doc.Ingombro_Massimo = record.RengeMassimoIngombro.Massimo;
                    }
                    if (record.RengeNumeroComponenti != null)
                    {
                        doc.RengeNumeroComponenti_Minimo = record.RengeNumeroComponenti.Minimo;
                        doc.RengeNumeroComponenti_Massimo = record.RengeNumeroComponenti.Massimo;
                    }
                    if (record.tipoDiCollaudo != null)
                    {
                        doc.TipoCollaudo = record.tipoDiCollaudo.Codice;
                        doc.DescrizioneTipoCollaudo_Default = record.tipoDiCollaudo.DescrizioneDefault;
                        doc.DescrizioneTipoCollaudo_InLingua = record.tipoDiCollaudo.Descrizione;
                    }
                    // The number of placings is an integer, read back from the
                    // Number_Machining_with_machine_tool element that sits directly under
                    // MetalStructuralWorkHeavy.
                    doc.NumeroFasiDilavoprazioneOPiazzamenti = record.numeroDiPiazzamenti;
                }

                // ciclo
                if (record.ciclo != null && record.ciclo.Count > 0)
                {

                    // As with the bill rows, the variable is shared but a new row is built on each
                    // pass, so every task gets its own entry in doc.ciclo.
                    Xml_Mec_CicloP22 ud_cpt = null;
                    // Every task is expected to carry both its time record and its shape record;
                    // the hourly cost comes from the time record's processing.
                    foreach (Task task in record.ciclo)
                    {
                        // Tasks are appended in the order of record.ciclo. The loader rebuilds the
                        // cycle in file order, so the sequence of phases survives a round trip.
                        ud_cpt = new Xml_Mec_CicloP22();

                        ud_cpt.idFase = task.Codice;
                        ud_cpt.NomeFase = task.Descrizione;
                        ud_cpt.NomeFaseDefault = task.DescrizioneDefault;
                        // The hourly cost is the standard cost of the processing attached to the
                        // task's time record. The loader puts HourlyCost back into the same place,
                        // RecordP22_Lavorazione_Value.Lavorazione.CostoStandard.
                        ud_cpt.HourlyCost = task.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard;
                        // Output1 is the processing time and Output2 the setup time. The loader
                        // restores them from TimeProcessing and TimeSetUp, but resets both to 0
                        // for tasks it does not mark as modifiable.
                        ud_cpt.TimeProcessing = task.Output1;

                        // Processing, setup and total costs are copied as already calculated on
                        // the task, and this method does not recompute them. The loader reads none
                        // of these three back.
                        ud_cpt.CostProcessing = task.CostoProporzionale;
                        ud_cpt.TimeSetUp = task.Output2;
                        ud_cpt.CostSetUp = task.CostoInvProporzionale;
                        // The added cost comes from the task's per-unit shape cost. On load, the
                        // CostAddedProcessing element is stored instead in
                        // RecordP22_Lavorazione_Morfo.CostoStandard.
                        ud_cpt.CostAddedProcessing = task.CostoLavorazioneMorfologiaUnitaria;
                        ud_cpt.TotalCostProcess = task.ValoreUnitarioCalcolato;

                        // record Task
                        ud_cpt.idFaseTempo = task.RecordP22_Lavorazione_Value.Codice;
                        ud_cpt.idFaseMorfo = task.RecordP22_Lavorazione_Morfo.Codice;
                        // The shape record's UM must be non-null. Its code is text, and the loader
                        // needs it to be non-blank for the modifiable case.
                        ud_cpt.UM_Morfo = task.RecordP22_Lavorazione_Morfo.UM.Codice;

                        // The four cost-type values are copied as plain text and are read back the
                        // same way, one element each.
                        ud_cpt.TipoCosto1 = task.TipoCosto1;
                        ud_cpt.TipoCosto2 = task.TipoCosto2;
                        ud_cpt.TipoCosto3 = task.TipoCosto3;
                        ud_cpt.TipoCosto4 = task.TipoCosto4;


                        doc.ciclo.Add(ud_cpt);
                    }
                }

                // riepilogo ciclo
                if (record.riepilogoCiclo != null && record.riepilogoCiclo.Count>0)
                {
              
                    // Each summary value updates a row that already exists in the document; no row
                    // is added here. Every DescrizioneIngleseFissa is expected to match the
                    // Descrizione of one pre-built row.
                    foreach(ValoreCiclo valore in record.riepilogoCiclo)
                    {
                        // Each summary value is matched to a pre-built row by its fixed English
                        // description, not by position. The row's localized description is then
                        // replaced with the record's own text.
                        doc.riepilogo_ciclo.lista.Where(r => r.Descrizione == valore.DescrizioneIngleseFissa).FirstOrDefault().Cost = valore.Valore;
                        // The same search runs again for the second assignment. Both lookups must
                        // find the row, or the member access on the null result throws and the
                        // markup section below is never reached.
                        doc.riepilogo_ciclo.lista.Where(r => r.Descrizione == valore.DescrizioneIngleseFissa).FirstOrDefault().DescrizioneInLingua = valore.Descrizione;

                    }
                    // The summary total is read from the first entry alone, so every entry is
                    // expected to carry the same TotaleCosto.
                    doc.riepilogo_ciclo.Totale = record.riepilogoCiclo[0].TotaleCosto;
                }

                // ricarche
                doc.ricariche.lista[0].tipo = "M";
                // The three markup lines get the same type code, and exactly three lines are
                // filled. Any further entries in ricariche.lista are left untouched.
                doc.ricariche.lista[1].tipo = "M";
                doc.ricariche.lista[2].tipo = "M";
                // The starting value is seeded only when a cycle summary exists; otherwise it
                // stays at whatever the document set up.
                if (record.riepilogoCiclo != null && record.riepilogoCiclo.Count>0)
                {
                    // il totale del riepilogo ciclo  è il punto di partenza delle ricariche
                    doc.ricariche.ValoreIniziale = doc.riepilogo_ciclo.Totale;
                }
                // The three percentages are always written, even when there is no cycle summary to
                // seed the starting value.
                doc.ricariche.lista[0].percentuale = record.Ricarica1;
                // The percentages must be stored before the valoreFinale lines below, because
                // those lines read each percentage back from the list rather than from the record.
                doc.ricariche.lista[1].percentuale = record.Ricarica2;
                doc.ricariche.lista[2].percentuale = record.Ricarica3;
                // Each markup line scales its own starting value by its percentage, for example
                // 200 * (1 + 10 / 100) = 220. A percentage of 0 leaves the value as it is.
                doc.ricariche.lista[0].valoreFinale = doc.ricariche.lista[0].valoreIniziale * (1 + doc.ricariche.lista[0].percentuale / 100);
                // Each result is computed from that line's own valoreIniziale. This method does
                // not feed one line's valoreFinale into the next line. For example, a starting
                // value of 220 with 5 percent gives 220 * 1.05 = 231.
                doc.ricariche.lista[1].valoreFinale = doc.ricariche.lista[1].valoreIniziale * (1 + doc.ricariche.lista[1].percentuale / 100);
                doc.ricariche.lista[2].valoreFinale = doc.ricariche.lista[2].valoreIniziale * (1 + doc.ricariche.lista[2].percentuale / 100);
            }

            return doc;
        }
        /// <summary>
        /// Rebuilds a quotation from a saved XML file. Each field sits in its own try block and a
        /// bad value is skipped silently, leaving the default, except for the date and quantity,
        /// which show a message box.
        /// </summary>
        public static PreventivoTalbetro CaricaPreventivo_Brinelio(string filename,string NazioneLingua)
        {

            // The parser writes into record.RecordArticolo2, record.distintaBase and record.ciclo
            // without creating them, so it relies on the PreventivoTalbetro constructor to supply
            // them. Every value missing from the file keeps what the constructor set.
            PreventivoTalbetro record = new PreventivoTalbetro();
            RecordMaterialeDettagli rigaMatPreventivo=null;
            // The main material is built in this one object while the file is read and is attached
            // to the record only after the loop. Its RecordMateriale is written without being
            // created here.
            rigaMatPreventivo=new RecordMaterialeDettagli();
            // One scratch string serves every numeric field. Each parse sets it before use, so a
            // value never leaks from one element into the next.
            string valoreCaricato = "";
            // Only the decimal separator of this culture is used. For example, with "it-IT" the
            // separator is ",", so "12.5" becomes "12,5" and parses to 12.5. An unknown culture
            // name makes the CultureInfo constructor throw before the file is opened.
            NumberFormatInfo nfi = new CultureInfo(NazioneLingua).NumberFormat;
            // The whole file is loaded into memory as a DOM, and every lookup below walks
            // ChildNodes by hand instead of using XPath.
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                // A load failure is swallowed. The document then has no root element, so the loop
                // below fails on a missing or unreadable file.
                doc.Load(filename);
            }
                catch (Exception)
            {
                
            }
            // Each test below compares XmlNode.Name, the qualified name with its prefix. The file
            // must therefore use the exact prefixes cbc, cac and bralarex; the same namespace
            // bound to another prefix is not recognized.
            XmlElement root = doc.DocumentElement;
            // Only direct children of the root are examined, and an element name that is not
            // recognized is ignored.
            foreach(XmlNode node in root.ChildNodes)
            {
                // The date is a direct child of the root. A later IssueDate element would
                // overwrite an earlier one.
                if(node.Name== "cbc:IssueDate")
                {
                    // DATA
                    try
                    {
                        // The creation date is held as an integer, so the text must be a plain
                        // whole number.
                        record.DataCreazione = Convert.ToInt32(node.InnerText);
                    }
                    catch (Exception ex)
                    {

                        // A bad date shows a modal WPF message with the exception text. Loading
                        // resumes after the box is closed, and DataCreazione keeps its default.
                        System.Windows.MessageBox.Show("errre1 " + ex.Message);
                    }
                }

                // Only the cac:Item directly under the root carries the quotation's item. Elements
                // with the same name under MaterialFirst or a component are handled in their own
                // branches and never reach this one.
                if (node.Name == "cac:Item")
                {
                    foreach (XmlNode node1 in node.ChildNodes)
                    {

                        // CODICE
                        if (node1.Name == "cbc:Name")
                        {
                            try
                            {
                                // The item record is expected to be created by the quotation
                                // constructor; if it is null, the name is skipped silently.
                                record.RecordArticolo2.Codice = node1.InnerText;
                            }
                            catch (Exception)
                            {

                            }
                        }
                        // DESCRIZIONE
                        if (node1.Name == "cbc:Description")
                        {
                            try
                            {
                                // The description is copied as raw text, with no trimming or
                                // conversion.
                                record.RecordArticolo2.Descrizione = node1.InnerText;
                            }
                            catch (Exception)
                            {

                            }
                        }
                        // QTA
                        if (node1.Name == "cbc:PackQuantityType")
                        {
                            try
                            {

                                // The quantity is read from cbc:PackQuantityType. For example,
                                // "3.5" with a comma culture becomes "3,5" and then 3.5.
                                valoreCaricato = node1.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                record.QtaOrdinata = Convert.ToDouble(valoreCaricato, nfi);
                            }
                            catch (Exception)
                            {
                                // A bad quantity shows a message without the exception details,
                                // and QtaOrdinata keeps its default.
                                System.Windows.MessageBox.Show("errre3");
                            }
                        }
                    }
                }
                //////////////////////////////////////////////////////////// DATI BRINELIO
 
                if (node.Name == "bralarex:Brinelio")
                {
                    // Only children of bralarex:Brinelio are examined here: the quotation type and
                    // the light- and heavy-work groups.
                    foreach (XmlNode node1 in node.ChildNodes)
                    {

                        // tipo preventivo
                        if (node1.Name == "bralarex:TypeQuotationBrinelio")
                        {

                            // The reset ensures that a failed read leaves an empty string, which
                            // matches no case below.
                            valoreCaricato = "";
                            try
                            {
                                valoreCaricato = node1.InnerText;
                            }
                            catch (Exception)
                            {

                            }

                            // Only these three exact names are accepted; any other text leaves the
                            // type at its default.
                            switch (valoreCaricato)
                            {
                                // The cases are the enum member names exactly as StampaBrinelio
                                // writes them through ToString. Matching is case-sensitive, so
                                // "CarpenteriaLeggera" would fall through.
                                case "nondefinito":
                                    record.tipoPreventivo = TipoPreventivoTalbetro.nondefinito;
                                    break;
                                case "carpenteriaLeggera":
                                    record.tipoPreventivo = TipoPreventivoTalbetro.carpenteriaLeggera;
                                    break;
                                case "carpenteriaPesante":
                                    record.tipoPreventivo = TipoPreventivoTalbetro.carpenteriaPesante;
                                    break;
                            }
                        }

                        // Welding data is read whatever the quotation type, even though
                        // StampaBrinelio writes it only for light work.
                        if (node1.Name == "bralarex:MetalStructuralWork")
                        {

                            foreach (XmlNode node2 in node1.ChildNodes)
                            {

                                // Length and thickness are recognized only inside WeldingProcess
                                // under MetalStructuralWork, not as direct children.
                                if (node2.Name == "bralarex:WeldingProcess")
                                {

                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {

                                        // lunghezza saldatura
                                        if (node3.Name == "bralarex:WeldLength")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Both welding values are doubles parsed with the
                                                // culture's separator. A bad value leaves the field
                                                // at its default without any message.
                                                record.lunghezzaSaldatura = Convert.ToDouble(valoreCaricato, nfi);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }

                                        // spessore saldatura
                                        if (node3.Name == "bralarex:Weldthickness")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                record.spessoreSaldatura = Convert.ToDouble(valoreCaricato, nfi);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }
                                }

                            }
                        }

                        // Heavy-work data is also read whatever the quotation type that was
                        // loaded.
                        if (node1.Name == "bralarex:MetalStructuralWorkHeavy")
                        {

                            foreach (XmlNode node2 in node1.ChildNodes)
                            {

                                // numero componenti max -min
                                if (node2.Name == "bralarex:RangeComponentsNumber")
                                {
                                    // A new range object replaces any previous one, so a range
                                    // element with no Min or Max still yields a range with default
                                    // bounds.
                                    record.RengeNumeroComponenti = new ValoreBetweenInteri();
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "bralarex:Min")
                                        {
                                            try
                                            {   valoreCaricato = "";
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The text must be a plain whole number. For
                                                // example, "4" gives 4, but "4.0" becomes "4,0"
                                                // under a comma culture and fails, so the bound
                                                // keeps its default.
                                                record.RengeNumeroComponenti.Minimo = Convert.ToInt32(valoreCaricato);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        if (node3.Name == "bralarex:Max")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The Max bound follows the same whole-number rule
                                                // as Min, and Min and Max may appear in either
                                                // order.
                                                record.RengeNumeroComponenti.Massimo = Convert.ToInt32(valoreCaricato);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }
                                }
                                // ingombro max -min
                                if (node2.Name == "bralarex:RangeMaximumSize")
                                {
                                    // As with the component range, any earlier size range is
                                    // discarded when this element appears.
                                    record.RengeMassimoIngombro = new ValoreBetweenInteri();
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "bralarex:Min")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Both size bounds are parsed without the culture
                                                // argument, so the thread's current culture applies
                                                // to the integer text.
                                                record.RengeMassimoIngombro.Minimo = Convert.ToInt32(valoreCaricato);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        if (node3.Name == "bralarex:Max")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                record.RengeMassimoIngombro.Massimo = Convert.ToInt32(valoreCaricato);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }
                                }

                                // tipo di collaudo
                                if (node2.Name== "bralarex:TipoCollaudo")
                                {
                                    // Only the code and default description are read back; the
                                    // localized description of the inspection type stays empty.
                                    record.tipoDiCollaudo = new RecordInLingua();
                                    // The inspection type is rebuilt from the id and the default
                                    // description only.
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "bralarex:id")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The inspection id must be a whole number, or the
                                                // code stays at its default.
                                                record.tipoDiCollaudo.Codice = Convert.ToInt32(valoreCaricato);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        if (node3.Name == "bralarex:DefaultDescription")
                                        {
                                            try
                                            {
                                                // The default description is stored as is. It is not
                                                // looked up in the resources, unlike a task's
                                                // DescriptionDefault.
                                                record.tipoDiCollaudo.DescrizioneDefault = node3.InnerText;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }

                                }

                                // numero piazzamenti
                                if (node2.Name == "bralarex:Number_Machining_with_machine_tool")
                                {
                                    // This element sits directly under MetalStructuralWorkHeavy,
                                    // unlike the range and inspection groups, which have children
                                    // of their own.
                                    try
                                    {
                                        valoreCaricato = node2.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                        // The count must be a whole number. A bad value leaves
                                        // numeroDiPiazzamenti unchanged.
                                        record.numeroDiPiazzamenti = Convert.ToInt32(valoreCaricato);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }
                    }
                }

                //////////////////////////////////////////////////////////// LISTA COMPONENTI
                if (node.Name== "bralarex:BillOfMaterial")
                {
                    // Children of the bill are the general waste, the main material and the
                    // component list. They may come in any order.
                    foreach(XmlNode node1 in node.ChildNodes)
                    {
                        // sfrido
                        if (node1.Name == "bralarex:GeneralWaste")
                        {
                            try
                            {
                                valoreCaricato = node1.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                // The general waste is a double, read back into sfridoGenerale,
                                // which StampaBrinelio writes directly to the document.
                                record.sfridoGenerale = Convert.ToDouble(valoreCaricato, nfi);
                            }
                            catch (Exception)
                            {
                                
                            }
                        }


                        // MATERIALE PRINCIPALE
                        if (node1.Name == "bralarex:MaterialFirst")
                        {
                            // The main material is collected into one shared object that is
                            // assigned to the record only at the end. If several MaterialFirst
                            // elements appear, later values overwrite earlier ones field by field.
                            foreach(XmlNode node2 in node1.ChildNodes)
                            {
                                // desc materiale
                                if (node2.Name=="cac:Item")
                                {
                                    // The material description is read from the cac:Item inside
                                    // MaterialFirst.
                                    foreach(XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "cbc:Description")
                                        {
                                            try
                                            {
                                                // The description goes to the pending material
                                                // object, not to the record, until the loop ends.
                                                rigaMatPreventivo.Descrizione = node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }
                                            
                                        }
                                    }
                                }

                                // Pesi
                                if (node2.Name == "bralarex:Item")
                                {
                                    // The weights under bralarex:Item belong to the item record,
                                    // not the material, which mirrors how StampaBrinelio takes
                                    // them from RecordArticolo2.
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        // peso netto
                                        if (node3.Name == "bralarex:NetWeight")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Net and gross weights are doubles parsed with the
                                                // culture's separator, and each is skipped silently
                                                // when it is malformed.
                                                record.RecordArticolo2.PesoNetto = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // peso Lordo
                                        if (node3.Name == "bralarex:GrossWeight")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                record.RecordArticolo2.PesoLordo = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }


                                    }
                                }

                                // MATERIALE
                                if (node2.Name== "bralarex:Material")
                                {
                                    // The material details may sit directly under Material or, for
                                    // the family, inside MaterialFamily.
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        // DescrizioneFamiglia
                                        if (node3.Name == "bralarex:DescrizioneFamiglia")
                                        {
                                            try
                                            {
                                                // DescrizioneFamiglia can appear both here and
                                                // inside MaterialFamily. Both write the same field,
                                                // so the one later in the file wins.
                                                rigaMatPreventivo.RecordMateriale.Descrizione = node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }

                                        }
                                        // IdSubFamily
                                        if (node3.Name == "bralarex:IdSubFamily")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The subfamily id becomes the material's Codice, so
                                                // it must be a whole number.
                                                rigaMatPreventivo.Codice = Convert.ToInt32(valoreCaricato);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // Cost
                                        if (node3.Name == "bralarex:Cost")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Cost and specific weight are doubles and use the
                                                // culture's separator.
                                                rigaMatPreventivo.Costo = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // PesoSpecifico
                                        if (node3.Name == "bralarex:SpecificWeight")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                rigaMatPreventivo.PesoSpecifico = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // FAMIGLIA
                                        if (node3.Name == "bralarex:MaterialFamily")
                                        {
                                            // The family block supplies the family description and
                                            // its integer id.
                                            foreach (XmlNode node4 in node3.ChildNodes)
                                            {
                                                // DescrizioneFamiglia
                                                if (node4.Name == "bralarex:DescrizioneFamiglia")
                                                {
                                                    try
                                                    {
                                                        // This is the second place the family description is
                                                        // read. It overwrites any value taken from the
                                                        // direct child above if it comes later in the file.
                                                        rigaMatPreventivo.RecordMateriale.Descrizione = node4.InnerText;

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                }
                                                // IdFamily
                                                if(node4.Name=="bralarex:IdFamily")
                                                {
                                                    try
                                                    {
                                                        // IdFamily is parsed without swapping the separator,
                                                        // so it must be a plain whole number.
                                                        rigaMatPreventivo.RecordMateriale.Codice= Convert.ToInt32(node4.InnerText);

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        // COMPONENTE
                        if (node1.Name == "bralarex:List")
                        {

                            // The variable is declared once, but each Component_P22 below replaces
                            // it with a new object, so list entries never share an instance.
                            ComponenteP22 comp=null;

                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                if (node2.Name == "bralarex:Component_P22")
                                {
                                    // A new component is started for each Component_P22 element
                                    // and is added to the bill even if none of its fields parse.
                                    comp = new ComponenteP22();
                                    // The fields of a component may appear in any order inside
                                    // Component_P22.
                                    foreach(XmlNode node3 in node2.ChildNodes)
                                    {
                                        // DESC
                                        if(node3.Name== "cac:Item")
                                        {
                                            foreach (XmlNode node4 in node3.ChildNodes)
                                            {
                                                if (node4.Name == "cbc:Description")
                                                {
                                                    try
                                                    {
                                                        // The component's MaterialeDettagli is written
                                                        // without being created here, so it must come from
                                                        // the ComponenteP22 constructor.
                                                        comp.MaterialeDettagli.Descrizione = node4.InnerText;

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }

                                        }

                                        // MATERIALE
                                        if (node3.Name == "bralarex:Material")
                                        {
                                            foreach (XmlNode node4 in node3.ChildNodes)
                                            {
                                                // DescrizioneFamiglia
                                                if (node4.Name == "bralarex:DescrizioneFamiglia")
                                                {
                                                    try
                                                    {
                                                        // As with the main material, the family description
                                                        // can come from two places, and the later one wins.
                                                        comp.MaterialeDettagli.RecordMateriale.Descrizione = node4.InnerText;

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                }
                                                // IdSubFamily
                                                if (node4.Name == "bralarex:IdSubFamily")
                                                {
                                                    try
                                                    {
                                                        valoreCaricato = node4.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                        // The subfamily id must be a whole number.
                                                        comp.MaterialeDettagli.Codice = Convert.ToInt32(valoreCaricato);

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                // Cost
                                                if (node4.Name == "bralarex:Cost")
                                                {
                                                    try
                                                    {
                                                        valoreCaricato = node4.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                        // The component's material cost and specific weight
                                                        // use the same separator swap as the other doubles.
                                                        comp.MaterialeDettagli.Costo = Convert.ToDouble(valoreCaricato, nfi);

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                // PesoSpecifico
                                                if (node4.Name == "bralarex:SpecificWeight")
                                                {
                                                    try
                                                    {
                                                        valoreCaricato = node4.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                        comp.MaterialeDettagli.PesoSpecifico = Convert.ToDouble(valoreCaricato, nfi);

                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                // FAMIGLIA
                                                if (node4.Name == "bralarex:MaterialFamily")
                                                {
                                                    foreach (XmlNode node5 in node4.ChildNodes)
                                                    {
                                                        // DescrizioneFamiglia
                                                        if (node5.Name == "bralarex:DescrizioneFamiglia")
                                                        {
                                                            try
                                                            {
                                                                comp.MaterialeDettagli.RecordMateriale.Descrizione = node5.InnerText;

                                                            }
                                                            catch (Exception)
                                                            {
                                                            }

                                                        }
                                                        // IdFamily
                                                        if (node5.Name == "bralarex:IdFamily")
                                                        {
                                                            try
                                                            {
                                                                // The family id is parsed without the separator
                                                                // swap, as for the main material.
                                                                comp.MaterialeDettagli.RecordMateriale.Codice = Convert.ToInt32(node5.InnerText);

                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // dimensioni
                                        if (node3.Name == "bralarex:Qty")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The component quantity is a double, so fractional
                                                // amounts such as 0.5 are kept.
                                                comp.Qty = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // sfrido
                                        if (node3.Name == "bralarex:Waste")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                comp.Sfrido = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        if (node3.Name == "bralarex:Height")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Height goes into DimX. This matches how
                                                // StampaBrinelio writes DimX, DimY and DimZ.
                                                comp.DimX = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        if (node3.Name == "bralarex:Width")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Width goes into DimY.
                                                comp.DimY = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        if (node3.Name == "bralarex:Thickness")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // Thickness goes into DimZ.
                                                comp.DimZ = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // dati brinelio
                                        if (record.tipoPreventivo == TipoPreventivoTalbetro.carpenteriaLeggera)
                                        {

                                            // This check reads record.tipoPreventivo as it stands
                                            // at this point in the file. A bralarex:Brinelio
                                            // element placed after the bill of materials is seen
                                            // too late, and every component's bend and laser data
                                            // is skipped.
                                            if(node3.Name == "bralarex:MetalStructuralWork_Component")
                                            {
                                                foreach (XmlNode node4 in node3.ChildNodes)
                                                {

                                                    if (node4.Name == "bralarex:BendsNumber")
                                                    {
                                                        try
                                                        {
                                                            valoreCaricato = node4.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                            // The bend count must be a whole number, or it stays
                                                            // at its default.
                                                            comp.NumeroPieghe =Convert.ToInt32 (valoreCaricato);

                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    if (node4.Name == "bralarex:LengthOfLaserCutting")
                                                    {
                                                        try
                                                        {
                                                            valoreCaricato = node4.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                            // The laser-cutting length is a double and uses the
                                                            // culture's separator.
                                                            comp.SviluppoTaglioLaser = Convert.ToDouble(valoreCaricato, nfi);

                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                            
                                            
                                            
                                        }
                                    }
                                    // The component is added after all its children have been
                                    // read, so it carries every field that parsed.
                                    record.distintaBase.Add(comp);
                                }
                            }
                        }
                    }
                    
                }

              // ciclo   
                if (node.Name=="bralarex:WorkProcessP23")
                {
                    // Only ListProcesses inside WorkProcessP23 is read. Any other child is
                    // ignored.
                    foreach (XmlNode node1 in node.ChildNodes)
                    {
                        if (node1.Name == "bralarex:ListProcesses")
                        {
                            // Task here is the alias for LavorazioneP22 declared among the usings,
                            // not a threading task.
                            Task task = null;

                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                if (node2.Name == "bralarex:Fase_P22")
                                {
                                    // A new task is started for each Fase_P22 element and is
                                    // always added to the cycle.
                                    task = new Task();
                                    // A task's fields may appear in any order, except that the
                                    // modifiable rule below sees only the final values.
                                    foreach(XmlNode node3 in node2.ChildNodes)
                                    {

                                        // Codice Fase
                                        if (node3.Name == "bralarex:IdFase")
                                        {
                                            try
                                            {
                                               // The phase id must be plain digits, because the
                                               // separator is not swapped.
                                               task.Codice = Convert.ToInt32(node3.InnerText);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // Codice Fase Tempo
                                        if (node3.Name == "bralarex:IdFaseTempo")
                                        {
                                            try
                                            {
                                               // The time record's code drives the modifiable rule
                                               // below. It must be 0 for the loaded times to be
                                               // kept.
                                               task.RecordP22_Lavorazione_Value.Codice = Convert.ToInt32(node3.InnerText);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // Codice Fase Morfo
                                        if (node3.Name == "bralarex:IdFaseMorfo")
                                        {
                                            try
                                            {
                                                // The shape record's code must be positive for the
                                                // task to be marked modifiable.
                                                task.RecordP22_Lavorazione_Morfo.Codice = Convert.ToInt32(node3.InnerText);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // Codice Fase UM Morfo
                                        if (node3.Name == "bralarex:UM_Morfo")
                                        {
                                            try
                                            {
                                                // The unit code is text. It must be present and
                                                // non-blank for the modifiable case.
                                                task.RecordP22_Lavorazione_Morfo.UM.Codice = node3.InnerText;
                                                    

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // tipocosto1
                                        if (node3.Name == "bralarex:TipoCosto1")
                                        {
                                            try
                                            {
                                                // The four cost types are copied as raw text, one
                                                // element each.
                                                task.TipoCosto1= node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // tipocosto2
                                        if (node3.Name == "bralarex:TipoCosto2")
                                        {
                                            try
                                            {
                                                task.TipoCosto2 = node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // tipocosto3
                                        if (node3.Name == "bralarex:TipoCosto3")
                                        {
                                            try
                                            {
                                                task.TipoCosto3 = node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // tipocosto4
                                        if (node3.Name == "bralarex:TipoCosto4")
                                        {
                                            try
                                            {
                                                task.TipoCosto4 = node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }


                                        // Description
                                        if (node3.Name == "bralarex:Description")
                                        {
                                            // The same text is put on both the time record and the
                                            // shape record.
                                            try
                                            {
                                                // Both records receive the same description. A later
                                                // DescriptionDefault may replace it with localized
                                                // text.
                                                task.RecordP22_Lavorazione_Value.Descrizione = node3.InnerText;
                                                task.RecordP22_Lavorazione_Morfo.Descrizione = node3.InnerText;

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // DescriptionDefault
                                        if (node3.Name == "bralarex:DescriptionDefault")
                                        {
                                            try
                                            {
                                                // The raw text is kept in valoreCaricato so that the
                                                // blank test and the resource lookup use the same
                                                // value.
                                                valoreCaricato = node3.InnerText;
                                                // A blank default description keeps the plain
                                                // Description text. A non-blank one is used as a
                                                // resource key, and the localized text replaces the
                                                // description on both records.
                                                if(valoreCaricato.Trim().Length>0)
                                                {
                                                    // The key is stored before the lookup, so the task
                                                    // keeps it even when the lookup fails.
                                                    task.DescrizioneDefault = valoreCaricato;

                                                    // A key missing from the resources makes GetObject
                                                    // return null; ToString then throws and the catch
                                                    // keeps the earlier description, although
                                                    // DescrizioneDefault is already set.
                                                    task.RecordP22_Lavorazione_Value.Descrizione =Bralarex.Risorse.Vocabolario.ResourceManager.GetObject(valoreCaricato, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();
                                                    // The lookup uses the thread's UI culture, not the
                                                    // NazioneLingua argument. For example, the same key
                                                    // gives a different text when the UI culture
                                                    // changes.
                                                    task.RecordP22_Lavorazione_Morfo.Descrizione =Bralarex.Risorse.Vocabolario.ResourceManager.GetObject(valoreCaricato, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();
                                                }

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // HourlyCost
                                        if (node3.Name == "bralarex:HourlyCost")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                   // HourlyCost returns to the same place
                                                   // StampaBrinelio reads it from.
                                                   task.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // TimeProcessing
                                        if (node3.Name == "bralarex:TimeProcessing")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // TimeProcessing fills Output1, but it is kept only
                                                // if the task ends up modifiable.
                                                task.Output1 = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // TimeSetUp
                                        if (node3.Name == "bralarex:TimeSetUp")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // TimeSetUp fills Output2, under the same rule as
                                                // TimeProcessing.
                                                task.Output2 = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        // CostAddedProcessing
                                        if (node3.Name == "bralarex:CostAddedProcessing")
                                        {
                                            try
                                            {
                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The added cost goes into the shape record's
                                                // standard cost, not the task's per-unit value that
                                                // was printed.
                                                task.RecordP22_Lavorazione_Morfo.CostoStandard = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                    }
                                    // definizione costo stand modif
                                    if (task.RecordP22_Lavorazione_Value.Codice==0 && task.RecordP22_Lavorazione_Morfo.Codice>0 && task.RecordP22_Lavorazione_Morfo.UM.Codice.Trim().Length>0)
                                    {
                                        // A task is modifiable only when the time record code is
                                        // 0, the shape code is positive and the unit is non-blank.
                                        // For example, time code 0, shape code 7 and unit "kg"
                                        // keeps the loaded times. UM.Codice must not be null here,
                                        // because Trim runs outside any try block.
                                        task.CostoStandardModificabile = true;
                                    }
                                    else
                                    {
                                        task.CostoStandardModificabile=false;
                                        // For a task that is not modifiable, both loaded times are
                                        // reset to 0, whatever the file held.
                                        task.Output1 = 0;
                                        task.Output2 = 0;
                                    }
                                    // Every Fase_P22 element yields one task, added after its
                                    // modifiable flag and times are settled.
                                    record.ciclo.Add(task);

                                }

                            }
                        }
                    }
                }

                // DATI QUOTAZIONE
                if(node.Name== "cac:QuotationLine")
                {
                    // The quotation line supplies the note and the gross price.
                    foreach(XmlNode node1 in node.ChildNodes)
                    {
                        // note
                        if(node1.Name== "cbc:Note")
                        {
                            // The note is read without a try block and stored as raw text.
                            record.Note = node1.InnerText;
                        }
                        // prezzo
                        if(node1.Name== "cac:LineItem")
                        {
                            // The price is found only along the path LineItem, then Price, then
                            // PriceAmount.
                            foreach(XmlNode node2 in node1.ChildNodes)
                            {
                                if(node2.Name== "cac:Price")
                                {
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "cbc:PriceAmount")
                                        {
                                            try
                                            {

                                                valoreCaricato = node3.InnerText.Replace(".", nfi.NumberDecimalSeparator);
                                                // The gross price is a double. For example, "99.9"
                                                // under a comma culture becomes "99,9" and then
                                                // 99.9.
                                                record.PrezzoLordo = Convert.ToDouble(valoreCaricato, nfi);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    
                }

            }


            // The main material is always assigned, even when the file has no MaterialFirst, in
            // which case it is an empty material object.
            record.MaterialeUnico = rigaMatPreventivo;

            // The returned quotation holds only what the file supplied plus constructor defaults.
            // Computed costs, such as per-task costs and totals, are not rebuilt here.
            return record;
        }
    }
}
