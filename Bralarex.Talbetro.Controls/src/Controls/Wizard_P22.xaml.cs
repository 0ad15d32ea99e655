using ValtaVio.Tabelle;
using Bralarex.UserControls;

using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Bralarex.Talbetro.Repository;
using System.Threading;
using Bralarex.UserControls.Cs;
using Bralarex.Talbetro.Data;
using Quotaci.Models;
using Xceed.Wpf.Toolkit;

using ControlliMekerp;
using Xceed.Wpf.Toolkit.Core;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Logica di interazione per Wizard_P22.xaml
    /// </summary>
    public partial class Wizard_P22: UserControl
    {
        /// <summary>
        /// The quotation being priced. Calcola and the later recompute steps write into it on every
        /// pass, and CaricaFileXmlSalvato replaces it with the loaded object.
        /// Observable_distinta_CollectionChanged reads its tipoPreventivo, so it must be set before
        /// any component row is added, which is why the constructor creates it before the component
        /// collection.
        /// </summary>
        public PreventivoTalbetro quotation { get; set; }

        public string sottoTitolo { get; set; }

        /// <summary>
        /// Path of the quotation last loaded by CaricaFileXmlSalvato. The constructor and the Help
        /// handler set it back to an empty string, so an empty value means the inputs do not come
        /// from a saved file.
        /// </summary>
        public string fileName { get; set; }

        /// <summary>
        /// Bill-of-materials rows used by CarpenteriaLeggera quotations. The collection is created
        /// once in the constructor and afterwards only cleared and refilled, so the instance that
        /// GrigliaDistintaBase holds stays valid. Its change handler stamps the quotation type on
        /// every row.
        /// </summary>
        ObservableCollection<ComponenteP22> Observable_distinta;

        /// <summary>
        /// Production-cycle rows. The field stays null until the first call of ImpostaDati with a
        /// type creates it. Until then CalcolaLavorazioni does nothing, CaricaFileXmlSalvato does
        /// not copy saved rows and the per-process parts of the settings readers fail into their
        /// catches. Later calls clear and refill the same instance.
        /// </summary>
        ObservableCollection<LavorazioneP22> Observable_ciclo;
        public ObservableCollection<ModelRisultato> Collection { get; set; }
        /// <summary>
        /// Five summary rows with ids 1 to 5: material, production cycle, setup, other data and the
        /// total. CalcoloRiepilogo finds each row by id and takes the total as the row whose id
        /// equals Count, so the total must stay last and the ids must stay consecutive.
        /// </summary>
        ObservableCollection<ValoreCiclo> Observable_riepilogoCiclo;
        /// <summary>
        /// Markup rows shared with panneloMarkup. Calcola copies the percentages of the first three
        /// into Ricarica1 to Ricarica3, and the Markups entries of the settings file overwrite them
        /// each time the file is read.
        /// </summary>
        ObservableCollection<ScontoMaggiorazione> Observable_Markup;
        /// <summary>
        /// Component-count ranges offered by P24Carpenteria1Pesante1. The range chosen there comes
        /// back through Calcola as quotation.RengeNumeroComponenti, and its Minimo and Massimo are
        /// the first two arguments of every range-based time table.
        /// </summary>
        ObservableCollection<ValoreBetweenInteri> Observable_NumerositaDistinta;
        /// <summary>
        /// Largest-dimension ranges offered by P24Carpenteria1Pesante1. The chosen one returns as
        /// quotation.RengeMassimoIngombro and supplies the third and fourth arguments of the
        /// range-based tables.
        /// </summary>
        ObservableCollection<ValoreBetweenInteri> Observable_MassimoIngombro;
        /// <summary>
        /// Inspection types with Codice 0 to 5, shared by both additional-data panels. The one
        /// chosen becomes quotation.tipoDiCollaudo, and its Codice is passed to the machining,
        /// inspection and facing time tables.
        /// </summary>
        ObservableCollection<RecordInLingua> Observable_QualitàCollaudo;
        /// <summary>
        /// Wiring bill rows, each with a preset Tempo1. For cycle code 18, CalcolaLavorazioni sums
        /// Qta times MoltiplicatoreQta1 times Tempo1 over all of them.
        /// </summary>
        ObservableCollection<RecordRigaDBPlus> Observable_distinta_Plus;
        /// <summary>
        /// Lathe list with Codice 0 to 6. CalcolaDistinta picks from it the smallest lathe that
        /// covers the part diameter, and the settings file may overwrite CostoOrario of lathes 1
        /// and 2.
        /// </summary>
        ObservableCollection<Tornio> Observable_listaTorni;

        /// <summary>
        /// One data context created in the constructor and handed to four child controls, so they
        /// all work on the same data.
        /// </summary>
        public Quotaci.Models.MekDBContext_NODB MyDatabase { get; set; }

        /// <summary>
        /// Chart series rebuilt by CreaGrafico, one per cost group, each holding six points.
        /// </summary>
        public ObservableCollection<ModelPuntoGrafico> CollezioneMaterialeXGrafico { get; set; }
        public ObservableCollection<ModelPuntoGrafico> CollezioneMacchinaXGrafico { get; set; }
        public ObservableCollection<ModelPuntoGrafico> CollezioneSetupXGrafico { get; set; }
        public ObservableCollection<ModelPuntoGrafico> CollezioneExtraXGrafico { get; set; }

        /// <summary>
        /// Default material given to three child controls by AssegnaDatiAiControlli.
        /// CalcolaDistinta reads the controls' own copies and, when a copy is null, takes the item
        /// selected in that control's main material combo.
        /// </summary>
        public RecordMaterialeDettagli materialePredefinito { get; set; }


        /// <summary>
        /// Time tables for the CarpenteriaLeggera cycle: PiegaCN for code 2, SaldaturaTIGMIGMAG for
        /// code 4, TaglioLaser for code 1, StaffaggioPuntatura for code 3 and FinituraManuale for
        /// code 5. Each yields a processing time, stored in Output1, and a setup time, stored in
        /// Output2.
        /// </summary>
        PiegaCN piegaCN                             = new PiegaCN();
        SaldaturaTIGMIGMAG saldaturaTIG             = new SaldaturaTIGMIGMAG();
        TaglioLaser taglioLaser                     = new TaglioLaser();
        StaffaggioPuntatura staffaggioPuntatura     = new StaffaggioPuntatura();
        FinituraManuale finituraManuale             = new FinituraManuale();

        /// <summary>
        /// Range-based tables for the Carpenteria cycle. They take the Minimo and Massimo of the
        /// count and size ranges, plus the inspection Codice for the machining table;
        /// CalcolaLavorazioni then divides several of their results by fixed factors before
        /// rounding.
        /// </summary>
        TaglioDimensioniQuantita taglioPerDimensioneEnumeroComponenti   = new TaglioDimensioniQuantita();
        StaffaggioPuntaturaDimensioniQuantita staffaggioPerQuqnatita    = new StaffaggioPuntaturaDimensioniQuantita();
        SaldaturaMIGMAGQuantita               saldaturaMIGMAGQuantita   = new SaldaturaMIGMAGQuantita();
        SaldaturaTIGQuantita                  saldaturaTIGQuantita      = new SaldaturaTIGQuantita();
        LavorazioneMUsuCollaudoIngombroQuantita lavorazioneMU_Collaudo_Quantita = new LavorazioneMUsuCollaudoIngombroQuantita();

        /// <summary>
        /// Inspection time by inspection Codice, used only for cycle code 15.
        /// </summary>
        CollaudoPerTipo collaudoPerTipo = new CollaudoPerTipo();

        /// <summary>
        /// Facing time from inspection Codice and part length, used only for cycle code 19 in
        /// Tornitura.
        /// </summary>
        Sfacciatura sfacciatura = new Sfacciatura();


        /// <summary>
        /// Fills the fixed lookup lists, reads the settings file once, links the shared data
        /// context and the translations, then hands the collections to the child controls and runs
        /// a first recompute. The cycle stays empty until ImpostaDati is called with a type.
        /// </summary>
        public Wizard_P22()
        {
            InitializeComponent();
            fileName        = "";
            // A fresh quotation dated today with an ordered quantity of 1. The header box is set
            // to the same 1 further down, because Calcola reads the quantity back from that box on
            // every recompute.
            quotation       = new PreventivoTalbetro();
            quotation.DataCreazione = quotation.DataOggi;
            quotation.QtaOrdinata   = 1;

            Observable_distinta = new ObservableCollection<ComponenteP22>();
            // Subscribed before any row is added, so every row, including those added later by
            // CaricaFileXmlSalvato, receives the current quotation type.
            Observable_distinta.CollectionChanged += Observable_distinta_CollectionChanged;

            //----------------------------Numerosita/NumbeOfUnits------------
            if (Observable_NumerositaDistinta == null)
            {
                Observable_NumerositaDistinta = new ObservableCollection<ValoreBetweenInteri>();
            }
            // Count ranges are added in ascending order: 0 to 0 first, then 1-3, 4-6, 7-9, 10-14,
            // 15-19, 20-24, 25-30 and 31-99999. Only the chosen entry's Minimo and Massimo reach
            // the time tables, so editing a bound here changes the arguments those tables receive.
            ValoreBetweenInteri valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 0;
            valorebi.Massimo = 0;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 1;
            valorebi.Massimo = 3;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 4;
            valorebi.Massimo = 6;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 7;
            valorebi.Massimo = 9;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 10;
            valorebi.Massimo = 14;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 15;
            valorebi.Massimo = 19;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 20;
            valorebi.Massimo = 24;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 25;
            valorebi.Massimo = 30;
            Observable_NumerositaDistinta.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 31;
            valorebi.Massimo = 99999;
            Observable_NumerositaDistinta.Add(valorebi);

            //------------------Massimo Ingombro/Max Size--------------------
            if (Observable_MassimoIngombro == null)
            {
                Observable_MassimoIngombro = new ObservableCollection<ValoreBetweenInteri>();
            }
            // Size ranges: 0 to 0, then 0-419, 420-619, 620-1049, 1050-1599 and 1600-2500. As with
            // the count ranges, only the chosen entry's bounds reach the time tables.
            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 0;
            valorebi.Massimo = 0;
            Observable_MassimoIngombro.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 0;
            valorebi.Massimo = 419;
            Observable_MassimoIngombro.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 420;
            valorebi.Massimo = 619;
            Observable_MassimoIngombro.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 620;
            valorebi.Massimo = 1049;
            Observable_MassimoIngombro.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 1050;
            valorebi.Massimo = 1599;
            Observable_MassimoIngombro.Add(valorebi);

            valorebi = new ValoreBetweenInteri();
            valorebi.Minimo = 1600;
            valorebi.Massimo = 2500;
            Observable_MassimoIngombro.Add(valorebi);


            // Each summary row gets the next id, from 1 to 5, a translated Descrizione and a fixed
            // English key. Traduci looks the key up again in the resources, so the row text
            // follows a change of culture while ids and values stay put.
            int countRiepilogoVal = 0;
            Observable_riepilogoCiclo = new ObservableCollection<ValoreCiclo>();
            ValoreCiclo rigaRiepilogoVal = new ValoreCiclo();
            rigaRiepilogoVal.Descrizione = Bralarex.Risorse.Vocabolario.Material;
            rigaRiepilogoVal.DescrizioneIngleseFissa = "Material";
            rigaRiepilogoVal.Valore = 0;
            countRiepilogoVal += 1;
            rigaRiepilogoVal.id = countRiepilogoVal;
            Observable_riepilogoCiclo.Add(rigaRiepilogoVal);

            rigaRiepilogoVal = new ValoreCiclo();
            rigaRiepilogoVal.Descrizione = Bralarex.Risorse.Vocabolario.ProductionCycle;
            rigaRiepilogoVal.DescrizioneIngleseFissa = "ProductionCycle";
            rigaRiepilogoVal.Valore = 0;
            countRiepilogoVal += 1;
            rigaRiepilogoVal.id = countRiepilogoVal;
            Observable_riepilogoCiclo.Add(rigaRiepilogoVal);

            rigaRiepilogoVal = new ValoreCiclo();
            rigaRiepilogoVal.Descrizione = Bralarex.Risorse.Vocabolario.Setup;
            rigaRiepilogoVal.DescrizioneIngleseFissa = "Setup";
            rigaRiepilogoVal.Valore = 0;
            countRiepilogoVal += 1;
            rigaRiepilogoVal.id = countRiepilogoVal;
            Observable_riepilogoCiclo.Add(rigaRiepilogoVal);

            rigaRiepilogoVal = new ValoreCiclo();
            rigaRiepilogoVal.Descrizione = Bralarex.Risorse.Vocabolario.Otherdata;
            rigaRiepilogoVal.DescrizioneIngleseFissa = "Otherdata";
            rigaRiepilogoVal.Valore = 0;
            countRiepilogoVal += 1;
            rigaRiepilogoVal.id = countRiepilogoVal;
            Observable_riepilogoCiclo.Add(rigaRiepilogoVal);

            rigaRiepilogoVal = new ValoreCiclo();
            rigaRiepilogoVal.Descrizione = Bralarex.Risorse.Vocabolario.Total;
            rigaRiepilogoVal.DescrizioneIngleseFissa = "Total";
            rigaRiepilogoVal.Valore = 0;
            // The total row is flagged IsTotal and starts at an Incidenza of 100; CalcoloRiepilogo
            // sets 100 again on every pass.
            rigaRiepilogoVal.IsTotal = true;
            rigaRiepilogoVal.Incidenza = 100;
            countRiepilogoVal += 1;
            rigaRiepilogoVal.id = countRiepilogoVal;
            Observable_riepilogoCiclo.Add(rigaRiepilogoVal);


            Observable_Markup = new ObservableCollection<ScontoMaggiorazione>();
            // The panel receives this instance before any row is added, so it sees every row added
            // below and the percentages the settings file later writes into them.
            panneloMarkup.Observable_Markup = Observable_Markup;

            // One zero markup per row of the panel's grid. Calcola and the settings reader index
            // rows 0 to 2 directly inside try blocks, so with fewer than three rows the missing
            // ones are silently skipped.
            for (int i = 0; i < panneloMarkup.numeroMarkupInGriglia; i++)
            {
                Observable_Markup.Add(new ScontoMaggiorazione { valoreIniziale = 0, percentuale = 0, tipo = TipoScontoMaggiorazione.Markup });
            }



            RecordInLingua recInLinguaCollaudo;
            int tempCodiceCollaudoCount = 0;
            if (Observable_QualitàCollaudo == null)
            {
                Observable_QualitàCollaudo = new ObservableCollection<RecordInLingua>();
            }
            //TMSquality_inspection
            recInLinguaCollaudo = null;
            // Codice equals the list position, from 0 to 5. It is the Codice, not the position,
            // that the time tables receive through quotation.tipoDiCollaudo.
            tempCodiceCollaudoCount = 0;
            recInLinguaCollaudo = new RecordInLingua();
            recInLinguaCollaudo.Codice = tempCodiceCollaudoCount;
            recInLinguaCollaudo.DescrizioneDefault = "unknown";
            Observable_QualitàCollaudo.Add(recInLinguaCollaudo);
            recInLinguaCollaudo = new RecordInLingua();
            tempCodiceCollaudoCount += 1;
            recInLinguaCollaudo.Codice = tempCodiceCollaudoCount;
            recInLinguaCollaudo.DescrizioneDefault = "test_not_significant";
            Observable_QualitàCollaudo.Add(recInLinguaCollaudo);
            recInLinguaCollaudo = new RecordInLingua();
            tempCodiceCollaudoCount += 1;
            recInLinguaCollaudo.Codice = tempCodiceCollaudoCount;
            recInLinguaCollaudo.DescrizioneDefault = "operator_on_machine";
            Observable_QualitàCollaudo.Add(recInLinguaCollaudo);
            recInLinguaCollaudo = new RecordInLingua();
            tempCodiceCollaudoCount += 1;
            recInLinguaCollaudo.Codice = tempCodiceCollaudoCount;
            recInLinguaCollaudo.DescrizioneDefault = "inspector_on_machine";
            Observable_QualitàCollaudo.Add(recInLinguaCollaudo);
            recInLinguaCollaudo = new RecordInLingua();
            tempCodiceCollaudoCount += 1;
            recInLinguaCollaudo.Codice = tempCodiceCollaudoCount;
            recInLinguaCollaudo.DescrizioneDefault = "inspector_on_testing_area";
            Observable_QualitàCollaudo.Add(recInLinguaCollaudo);
            recInLinguaCollaudo = new RecordInLingua();
            tempCodiceCollaudoCount += 1;
            recInLinguaCollaudo.Codice = tempCodiceCollaudoCount;
            recInLinguaCollaudo.DescrizioneDefault = "coordinate_measuring_machine_3d";
            Observable_QualitàCollaudo.Add(recInLinguaCollaudo);


            RecordRigaDBPlus rigaDB;
            if (Observable_distinta_Plus == null)
            {
                Observable_distinta_Plus = new ObservableCollection<RecordRigaDBPlus>();
            }

            // Default wiring items. Each Tempo1 is the per-unit time that code 18 multiplies by
            // the row's Qta and MoltiplicatoreQta1; a Qta of 4 with a multiplier of 1 on the first
            // row adds 4 × 1 × 0.125 = 0.5.
            rigaDB = new RecordRigaDBPlus();
            rigaDB.DescrizioneDefault = "Power_supply";
            rigaDB.Tempo1 = 0.125;
            Observable_distinta_Plus.Add(rigaDB);
            rigaDB = new RecordRigaDBPlus();
            rigaDB.DescrizioneDefault = "Digital_Input";
            rigaDB.Tempo1 = 0.1375;
            Observable_distinta_Plus.Add(rigaDB);
            rigaDB = new RecordRigaDBPlus();
            rigaDB.DescrizioneDefault = "Analogic_Input";
            rigaDB.Tempo1 = 0.125;
            Observable_distinta_Plus.Add(rigaDB);
            rigaDB = new RecordRigaDBPlus();
            rigaDB.DescrizioneDefault = "Digital_Output";
            rigaDB.Tempo1 = 0.5833;
            Observable_distinta_Plus.Add(rigaDB);
            rigaDB = new RecordRigaDBPlus();
            rigaDB.DescrizioneDefault = "Batteries";
            rigaDB.Tempo1 = 0.125;
            Observable_distinta_Plus.Add(rigaDB);
            rigaDB = new RecordRigaDBPlus();
            rigaDB.DescrizioneDefault = "Operator_Panel";
            rigaDB.Tempo1 = 0.125;
            Observable_distinta_Plus.Add(rigaDB);



            if (Observable_listaTorni == null)
            {
                Observable_listaTorni = new ObservableCollection<Tornio>();
            }

            // Lathe 0 has DiametroMassimoDiLavoro 0 and no numeric control. The selection in
            // CalcolaDistinta requires a diameter above 0, so lathe 0 is never proposed.
            Tornio torno;
            int contatoreTorni = 0;
            torno = null;
            contatoreTorni = 0;
            //torno manuale
            torno = new Tornio();
            torno.Codice = 0;
            torno.DiametroMassimoDiLavoro = 0;
            torno.ControlloNumerico = false;
            Observable_listaTorni.Add(torno);
            // Lathes 1 to 6 come in pairs with working diameters 250, 400 and 600; the second of
            // each pair has MandrinoMototizzato set. They share one cutting time per millimetre
            // and differ in hourly cost: 45, 55, 50, 50, 60 and 70.
            torno = new Tornio();
            contatoreTorni += 1;
            torno.Codice = contatoreTorni;//1
            torno.DiametroMassimoDiLavoro = 250;
            torno.ControlloNumerico = true;
            torno.TempoTaglioCentesimoMinutoSuMM = 0.000483;
            torno.CostoOrario = 45;
            Observable_listaTorni.Add(torno);

            torno = new Tornio();
            contatoreTorni += 1;
            torno.Codice = contatoreTorni;//2
            torno.DiametroMassimoDiLavoro = 250;
            torno.ControlloNumerico = true;
            torno.MandrinoMototizzato = true;
            torno.CostoOrario = 55;
            torno.TempoTaglioCentesimoMinutoSuMM = 0.000483;
            Observable_listaTorni.Add(torno);

            torno = new Tornio();
            contatoreTorni += 1;
            torno.Codice = contatoreTorni;//3
            torno.DiametroMassimoDiLavoro = 400;
            torno.ControlloNumerico = true;
            torno.CostoOrario = 50;
            torno.TempoTaglioCentesimoMinutoSuMM = 0.000483;
            Observable_listaTorni.Add(torno);

            torno = new Tornio();
            contatoreTorni += 1;
            torno.Codice = contatoreTorni;//4
            torno.DiametroMassimoDiLavoro = 400;
            torno.ControlloNumerico = true;
            torno.MandrinoMototizzato = true;
            torno.CostoOrario = 50;
            torno.TempoTaglioCentesimoMinutoSuMM = 0.000483;
            Observable_listaTorni.Add(torno);

            torno = new Tornio();
            contatoreTorni += 1;
            torno.Codice = contatoreTorni;//5
            torno.DiametroMassimoDiLavoro = 600;
            torno.ControlloNumerico = true;
            torno.CostoOrario = 60;
            torno.TempoTaglioCentesimoMinutoSuMM = 0.000483;
            Observable_listaTorni.Add(torno);

            torno = new Tornio();
            contatoreTorni += 1;
            torno.Codice = contatoreTorni;//6
            torno.DiametroMassimoDiLavoro = 600;
            torno.ControlloNumerico = true;
            torno.MandrinoMototizzato = true;
            torno.CostoOrario = 70;
            torno.TempoTaglioCentesimoMinutoSuMM = 0.000483;
            Observable_listaTorni.Add(torno);

            // Observable_ciclo is still null here, so every per-process block of the file throws
            // inside its empty catch and is skipped. Only DecimalSeparator, the lathe costs and the
            // Markups section take effect now. ImpostaDati reads the file again after the cycle
            // rows exist.
            LeggiFileDBXml();
            //Precarica database
            P24Header1.txtQuantita.Text = "1";
            // Calcola copies this control's DataMatematicaINT into quotation.DataCreazione on
            // every recompute, so the control decides the date kept in the quotation, not the
            // value set at the top.
            P24Header1.txtDataCreazione.Now();



            if (MyDatabase == null)
            {
                MyDatabase = new Quotaci.Models.MekDBContext_NODB();
            }

            // The four controls receive the same context instance, so material and cycle data
            // loaded through one of them are the same objects the others see.
            GrigliaDistintaBase.CurrentDatabase = MyDatabase;
            RiepilogoMateriale1.CurrentDatabase = MyDatabase;
            GrigliaCiclo.CurrentDatabase = MyDatabase;
            PannelMorfologiaMeccanica1.CurrentDatabase2 = MyDatabase;

            // Only the summary control's markup box is hidden here; in CarpenteriaLeggera the
            // markup is read from the summary inside GrigliaDistintaBase instead.
            RiepilogoMateriale1.txtRicarica.Visibility = Visibility.Hidden;
            // Traduci runs before the first recompute, so summary rows, labels and button texts
            // are already translated when the wizard is first shown.
            Traduci();


            // Observable_ciclo is still null here, so GrigliaCiclo receives null for its cycle and
            // the first recompute leaves every cycle cost total at 0.
            AssegnaDatiAiControlli();
            CalcolaDatiPreventivo();

        }

        /// <summary>
        /// Hands each shared collection and the default material to the child controls by
        /// reference. It must run again after any of these fields is created or replaced, as
        /// ImpostaDati does after creating Observable_ciclo; otherwise a control keeps the old
        /// instance or null.
        /// </summary>
        private void AssegnaDatiAiControlli()
        {
            GrigliaCiclo.Observable_ciclo = Observable_ciclo;
            // The same summary collection goes to both GrigliaCiclo and Griglia_Output, so both
            // show the values CalcoloRiepilogo writes into its rows.
            GrigliaCiclo.Observable_riepilogoCiclo = Observable_riepilogoCiclo;
            GrigliaDistintaBase.Observable_distinta = Observable_distinta;
            Griglia_Output.Observable_riepilogoCiclo = Observable_riepilogoCiclo;
            GrigliaDistintaBase.materialePredefinito = materialePredefinito;
            PannelMorfologiaMeccanica1.materialePredefinito = materialePredefinito;
            PannelMorfologiaMeccanicaTornituraAPeso1.materialePredefinito = materialePredefinito;
            P24Carpenteria1Pesante1.Observable_NumerositaDistinta = Observable_NumerositaDistinta;
            P24Carpenteria1Pesante1.Observable_MassimoIngombro = Observable_MassimoIngombro;
            P24Carpenteria1Pesante1.Observable_QualitàCollaudo = Observable_QualitàCollaudo;

            P24TornituraAPeso1.Observable_listaTorni = Observable_listaTorni;
            P24TornituraAPeso1.Observable_QualitàCollaudo = Observable_QualitàCollaudo;

            // The wiring grid exposes a property named Observable_distinta but receives the wiring
            // rows, not the component rows.
            GrigliaDistintaBaseCablaggio.Observable_distinta = Observable_distinta_Plus;
        }


        /// <summary>
        /// Recomputes the whole quotation every time the event this handler is attached to fires.
        /// </summary>
        private void Ciclo_eseguitoAggiornamento(object sender, EventArgs e)
        {
            CalcolaDatiPreventivo();
        }

        /// <summary>
        /// Metodo per caricare il file salvato precedentemente
        /// </summary>
        /// <param name="filename"></param>
        public void CaricaFileXmlSalvato(string filename)
        {
            // Restores a saved quotation: replaces the quotation object, pushes its values into
            // the header, material panels, bill grids and additional-data panels, refills the
            // shared collections in place and recomputes. Calcola later reads these controls back
            // into the quotation, so they must be filled before the recompute at the end.
            fileName = filename;

            AssegnaDatiAiControlli();

            // The loader receives the current culture's name. The returned object replaces
            // quotation, so totals and choices held by the previous object are no longer used.
            quotation = WrapperUBLServer.CaricaPreventivo_Brinelio(filename: fileName, NazioneLingua: System.Globalization.CultureInfo.CurrentCulture.Name);

            P24Header1.txtArticolo.Text = quotation.RecordArticolo2.Codice;
            P24Header1.txtDescrizione.Text = quotation.RecordArticolo2.Descrizione;
            P24Header1.txtQuantita.Text = quotation.QtaOrdinata.ToString();
            P24Header1.txtDataCreazione.DataMatematicaINT = quotation.DataCreazione;
            GrigliaDistintaBase.tipoDistinta = quotation.tipoPreventivo;
            GrigliaDistintaBase.mySfrido = quotation.sfridoGenerale;

            PannelMorfologiaMeccanica1.tipoDistinta = quotation.tipoPreventivo;
            PannelMorfologiaMeccanica1.mySfrido2 = quotation.sfridoGenerale;

            PannelMorfologiaMeccanicaTornituraAPeso1.tipoDistinta = quotation.tipoPreventivo;
            PannelMorfologiaMeccanicaTornituraAPeso1.mySfrido2 = quotation.sfridoGenerale;

            GrigliaDistintaBaseCablaggio.tipoDistinta = quotation.tipoPreventivo;



            // Material combos and net weights are set only when the saved quotation carries a
            // single material; otherwise the combos keep their current selection.
            if (quotation.MaterialeUnico != null)
            {

                GrigliaDistintaBase.ComboMaterialePrincipale.SelectedValue = quotation.MaterialeUnico;
                GrigliaDistintaBase.ComboMaterialePrincipale.Text = quotation.MaterialeUnico.Descrizione;

                PannelMorfologiaMeccanica1.ComboMaterialePrincipale.SelectedValue = quotation.MaterialeUnico;
                PannelMorfologiaMeccanica1.ComboMaterialePrincipale.Text = quotation.MaterialeUnico.Descrizione;
                PannelMorfologiaMeccanica1.txtPesoNetto.Text = quotation.RecordArticolo2.PesoNetto.ToString();

                PannelMorfologiaMeccanicaTornituraAPeso1.ComboMaterialePrincipale.SelectedValue = quotation.MaterialeUnico;
                PannelMorfologiaMeccanicaTornituraAPeso1.ComboMaterialePrincipale.Text = quotation.MaterialeUnico.Descrizione;
                PannelMorfologiaMeccanicaTornituraAPeso1.txtPesoNetto.Text = quotation.RecordArticolo2.PesoNetto.ToString();

            }


            // Refilled in place rather than replaced, so GrigliaDistintaBase keeps the instance it
            // was given. Each Add raises the change handler, which stamps the loaded quotation's
            // type on every row.
            Observable_distinta.Clear();
            foreach (ComponenteP22 rec in quotation.distintaBase)
            {
                Observable_distinta.Add(rec);
            }

            // Saved cycle rows replace the built ones only when the file has some and
            // Observable_ciclo already exists, which is after ImpostaDati; an empty saved cycle
            // keeps the rows ImpostaDati built.
            if (quotation.ciclo.Count > 0)
            {
                if (Observable_ciclo != null)
                {
                    Observable_ciclo.Clear();
                    foreach (LavorazioneP22 rec in quotation.ciclo)
                    {
                        Observable_ciclo.Add(rec);
                    }
                }
            }

            GrigliaDistintaBase.Impostazioni();

            // Weld length and thickness go back into the text boxes because CalcolaLavorazioni
            // parses them from there for codes 4 and 5 rather than reading the quotation fields.
            P24Carpenteria11.txtLunghezzaSaldatura.Text = quotation.lunghezzaSaldatura.ToString();
            P24Carpenteria11.txtSpessore.Text = quotation.spessoreSaldatura.ToString();


            txtPrezzoCliente.Text = quotation.PrezzoLordo.ToString();
            txtNote.Text = quotation.Note;

            // The saved material markup goes to the summary and to all three material panels;
            // which of them CalcolaDistinta reads back depends on the quotation type.
            RiepilogoMateriale1.myRicarica = quotation.RicaricaCostoMatPreventivo;
            GrigliaDistintaBase.myRicaricaMateriale = quotation.RicaricaCostoMatPreventivo;
            PannelMorfologiaMeccanica1.myRicaricaMateriale = quotation.RicaricaCostoMatPreventivo;
            PannelMorfologiaMeccanicaTornituraAPeso1.myRicaricaMateriale = quotation.RicaricaCostoMatPreventivo;

            P24Carpenteria1Pesante1.RengeNumeroComponenti = quotation.RengeNumeroComponenti;
            P24Carpenteria1Pesante1.RengeMassimoIngombro = quotation.RengeMassimoIngombro;
            P24Carpenteria1Pesante1.TipoDiCollaudo = quotation.tipoDiCollaudo;
            // Setting 0 first means the control's value always passes through 0 before ending at
            // the saved numeroDiPiazzamenti, even when that number was already shown.
            P24Carpenteria1Pesante1.txtNumeroPiazzamenti.Value = 0;
            P24Carpenteria1Pesante1.txtNumeroPiazzamenti.Value = quotation.numeroDiPiazzamenti;


            // Only the inspection type is restored on the Tornitura page; the proposed lathe is
            // chosen again by CalcolaDistinta from the part diameter during the recompute.
            P24TornituraAPeso1.TipoDiCollaudo = quotation.tipoDiCollaudo;

            CalcolaDatiPreventivo();
        }

        //Imposta la sola testata della pagina
        public void ImpostaDati(string Titolo)
        {
            // Title-only overload: sets the intro title and clears its description without
            // touching the cycle, the pages or the quotation type.
            IntroPage.Title = Bralarex.Risorse.Vocabolario.Quotation;
            IntroPage.Title += " - ";

            IntroPage.Title += Titolo;
            IntroPage.Description = "";

        }

        //Imposta la testata e il contenuto delle pagine
        public void ImpostaDati(string Titolo, TipoPreventivoTalbetro TipoCalcolo)
        {
            //Impostazione Titolo
            IntroPage.Title = Bralarex.Risorse.Vocabolario.Quotation;
            // Prepares the wizard for one quotation type: builds that type's cycle rows,
            // translates them, reads their costs from the settings file, hands the collections to
            // the controls and links only the pages that type uses. Calling it again with another
            // type rebuilds the cycle inside the same collection.
            IntroPage.Title += " - ";

            IntroPage.Title += Titolo;
            // The type is stored before the rows are built because every branch below, the
            // settings reader and CalcolaLavorazioni all test quotation.tipoPreventivo.
            quotation.tipoPreventivo = TipoCalcolo;

            if (Observable_ciclo == null)
            {
                Observable_ciclo = new ObservableCollection<LavorazioneP22>();
            }

            //----------------------
            GrigliaCiclo.Observable_riepilogoCiclo = Observable_riepilogoCiclo;
            // Cleared rather than replaced, so GrigliaCiclo keeps its instance; earlier rows,
            // including any loaded from a file, are dropped.
            Observable_ciclo.Clear();
            if (quotation != null)
            {
                // Each row sets Codice and the same code on either RecordP22_Lavorazione_Value or
                // RecordP22_Lavorazione_Morfo. CalcolaLavorazioni dispatches on the inner codes
                // and the settings reader matches Codice, so the two must agree. In this branch
                // every Value row starts at a zero hourly cost, with TipoCosto1 "P", TipoCosto2
                // "IP" and a fixed standard cost.
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.CarpenteriaLeggera)
                {
                    LavorazioneP22 riga;

                    // CarpenteriaLeggera builds Value rows 1 to 5, whose times come from the
                    // component rows and the weld data, then Morfo rows 6 to 9 with unit NR and an
                    // editable standard cost.
                    riga = new LavorazioneP22();
                    riga.Codice = 1;
                    riga.RecordP22_Lavorazione_Value.Codice = 1;
                    riga.DescrizioneDefault = "LaserCutting";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 2;
                    riga.RecordP22_Lavorazione_Value.Codice = 2;
                    riga.DescrizioneDefault = "Bending";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 3;
                    riga.RecordP22_Lavorazione_Value.Codice = 3;
                    riga.DescrizioneDefault = "StaffaggioPuntatura";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 4;
                    riga.RecordP22_Lavorazione_Value.Codice = 4;
                    riga.DescrizioneDefault = "WeldingProcess";
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 5;
                    riga.RecordP22_Lavorazione_Value.Codice = 5;
                    riga.DescrizioneDefault = "ManualFinishing";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    // Rows 6 to 8 are also added to the Carpenteria cycle, and 6 and 7 to
                    // Torniture, with the same settings. CalcolaLavorazioni has no branch for
                    // them, so they reach CalcolaValoreUnitario and the cost sums with both times
                    // at 0.
                    riga = new LavorazioneP22();
                    riga.Codice = 6;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 6;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 7;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 7;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 8;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 8;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                    // Code 9 starts with a standard cost of 1.0, which the MeasurementParts entry
                    // under ProcessCostQuantity in the settings file replaces when present.
                    riga = new LavorazioneP22();
                    riga.Codice = 9;
                    riga.TipoCosto1 = "";
                    riga.RecordP22_Lavorazione_Morfo.Codice = 9;
                    riga.RecordP22_Lavorazione_Morfo.CostoStandard = 1.0;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);
                }

                // Carpenteria builds range-priced Value rows 11 to 14 and 16, weight-priced Morfo
                // rows 17 and 10, the inspection row 15 and rows 6 to 8. They are added in the
                // order 11, 12, 13, 14, 16, 17, 10, 15, 6, 7, 8, which is also the order
                // CalcolaLavorazioni visits them.
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria)
                {
                    LavorazioneP22 riga;

                    riga = new LavorazioneP22();
                    riga.Codice = 11;
                    riga.RecordP22_Lavorazione_Value.Codice = 11;
                    riga.DescrizioneDefault = "CuttingComponents";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 12;
                    riga.RecordP22_Lavorazione_Value.Codice = 12;
                    riga.DescrizioneDefault = "StaffaggioPuntaturaComponents";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 13;
                    riga.RecordP22_Lavorazione_Value.Codice = 13;
                    riga.DescrizioneDefault = "WeldingProcessComponents";
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 14;
                    riga.RecordP22_Lavorazione_Value.Codice = 14;
                    riga.DescrizioneDefault = "Machining_with_machine_tool";
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 16;
                    riga.RecordP22_Lavorazione_Value.Codice = 16;
                    riga.DescrizioneDefault = "Deburring_Cleaning";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 17;
                    riga.TipoCosto1 = "";
                    riga.RecordP22_Lavorazione_Morfo.Codice = 17;
                    riga.RecordP22_Lavorazione_Morfo.CostoStandard = 0;
                    // With unit KG, this row's weight is what CalcolaLavorazioni writes into
                    // UnCodiceInDistinta.PesoNetto: the panel's total for material 3 and 0 for any
                    // other material. Its standard cost comes from the Satin_finishKg weightcost
                    // in the settings file.
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "KG";
                    riga.RecordP22_Lavorazione_Morfo.TipoCalcoloPeso = "N";
                    riga.CostoStandardModificabile = false;
                    riga.DescrizioneDefault = "Satin_finish";
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 10;
                    riga.TipoCosto1 = "";
                    riga.RecordP22_Lavorazione_Morfo.Codice = 10;
                    riga.RecordP22_Lavorazione_Morfo.CostoStandard = 0;
                    // Built like code 17, but CalcolaLavorazioni gives it the panel's total weight
                    // for materials 2 and 3, and its standard cost comes from the DecappaggioKg
                    // entry.
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "KG";
                    riga.RecordP22_Lavorazione_Morfo.TipoCalcoloPeso = "N";
                    riga.CostoStandardModificabile = false;
                    riga.DescrizioneDefault = "Decapaggio";
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 15;
                    riga.RecordP22_Lavorazione_Value.Codice = 15;
                    riga.DescrizioneDefault = "mechanical_inspection";
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 6;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 6;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 7;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 7;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 8;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 8;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);
                }

                // Torniture gets one wiring row, whose built-in hourly cost of 24 stays in place
                // because no settings entry targets code 18, plus rows 6 and 7. Its time is the
                // sum over the wiring bill.
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Torniture)
                {
                    LavorazioneP22 riga;

                    riga = new LavorazioneP22();
                    riga.Codice = 18;
                    riga.RecordP22_Lavorazione_Value.Codice = 18;
                    riga.DescrizioneDefault = "Wiring";
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 24;
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);


                    riga = new LavorazioneP22();
                    riga.Codice = 6;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 6;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 7;
                    riga.RecordP22_Lavorazione_Morfo.Codice = 7;
                    riga.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
                    riga.CostoStandardModificabile = true;
                    Observable_ciclo.Add(riga);

                }
                // Tornitura gets cutting (code 11) and facing (code 19) only. Code 11 is shared
                // with Carpenteria's CuttingComponents, so CalcolaLavorazioni tells them apart by
                // quotation type, and the Cutting entry of the settings file prices code 11 for
                // both types. Code 19 takes the chosen lathe's hourly cost on every recompute.
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Tornitura)
                {
                    LavorazioneP22 riga;

                    riga = new LavorazioneP22();
                    riga.Codice = 11;
                    riga.RecordP22_Lavorazione_Value.Codice = 11;
                    riga.DescrizioneDefault = "Cutting";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);

                    riga = new LavorazioneP22();
                    riga.Codice = 19;
                    riga.RecordP22_Lavorazione_Value.Codice = 19;
                    riga.DescrizioneDefault = "sfacciaturaDiTornio";
                    riga.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 0;
                    riga.TipoCosto1 = "P";
                    riga.TipoCosto2 = "IP";
                    riga.CostoStandardModificabile = false;
                    Observable_ciclo.Add(riga);
                }
            }

            // Runs after the rows exist; for several codes it also rewrites DescrizioneDefault
            // before looking up the translated text.
            TraduciDatabase();
            GrigliaCiclo.quotation = quotation;
            // Second read of the settings file, now with cycle rows to fill. Hourly and per-unit
            // costs land in the rows built above, and lathes 1 and 2 and the markups are read
            // again, so markups typed since the constructor are replaced wherever the file holds a
            // value.
            LeggiFileDBXml();



            //----------------------


            GrigliaDistintaBase.tipoDistinta = TipoCalcolo;

            PannelMorfologiaMeccanica1.tipoDistinta = TipoCalcolo;

            PannelMorfologiaMeccanicaTornituraAPeso1.tipoDistinta = TipoCalcolo;

            IntroPage.Description = "";

            // Called after Observable_ciclo exists, so GrigliaCiclo now receives the collection
            // instead of the null it got in the constructor.
            AssegnaDatiAiControlli();

            // Each type shows its own pages and links them into a chain that ends at PaginaCiclo
            // and then LastPage. CarpenteriaLeggera runs intro, components, additional data,
            // cycle.
            if (TipoCalcolo == TipoPreventivoTalbetro.CarpenteriaLeggera)
            {
                PaginaComponenti.Visibility = Visibility.Visible;
                PaginaCiclo.Visibility = Visibility.Visible;
                PaginaDatiAggiuntiviCarpenteria.Visibility = Visibility.Visible;
                PaginaDatiAggiuntiviCarpenteriaPesante.Visibility = Visibility.Collapsed;


                PaginaMorfologiaMeccanica.Visibility = Visibility.Collapsed;
                PaginaMorfologiaMeccanica2.Visibility = Visibility.Collapsed;
                PaginaDistintaBaseCablaggio.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviTornituraAPeso.Visibility = Visibility.Collapsed;

                IntroPage.NextPage = PaginaComponenti;

                PaginaComponenti.PreviousPage = IntroPage;
                PaginaComponenti.NextPage = PaginaDatiAggiuntiviCarpenteria;

                PaginaDatiAggiuntiviCarpenteria.PreviousPage = PaginaComponenti;
                PaginaDatiAggiuntiviCarpenteria.NextPage = PaginaCiclo;

                PaginaCiclo.PreviousPage = PaginaDatiAggiuntiviCarpenteria;

            }
            // Carpenteria runs intro, material morphology, heavy additional data, cycle.
            if (TipoCalcolo == TipoPreventivoTalbetro.Carpenteria)
            {
                PaginaComponenti.Visibility = Visibility.Collapsed;
                PaginaCiclo.Visibility = Visibility.Visible;
                PaginaDatiAggiuntiviCarpenteria.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviCarpenteriaPesante.Visibility = Visibility.Visible;


                PaginaMorfologiaMeccanica.Visibility = Visibility.Visible;
                PaginaMorfologiaMeccanica2.Visibility = Visibility.Collapsed;
                PaginaDistintaBaseCablaggio.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviTornituraAPeso.Visibility = Visibility.Collapsed;

                IntroPage.NextPage = PaginaMorfologiaMeccanica;

                PaginaMorfologiaMeccanica.PreviousPage = IntroPage;
                PaginaMorfologiaMeccanica.NextPage = PaginaDatiAggiuntiviCarpenteriaPesante;

                PaginaDatiAggiuntiviCarpenteriaPesante.PreviousPage = PaginaMorfologiaMeccanica;
                PaginaDatiAggiuntiviCarpenteriaPesante.NextPage = PaginaCiclo;

                PaginaCiclo.PreviousPage = PaginaDatiAggiuntiviCarpenteriaPesante;
            }
            // Tornitura runs intro, second morphology page, turning additional data, cycle.
            if (TipoCalcolo == TipoPreventivoTalbetro.Tornitura)
            {
                PaginaComponenti.Visibility = Visibility.Collapsed;
                PaginaCiclo.Visibility = Visibility.Visible;
                PaginaDatiAggiuntiviCarpenteria.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviCarpenteriaPesante.Visibility = Visibility.Collapsed;


                PaginaMorfologiaMeccanica.Visibility = Visibility.Collapsed;
                PaginaMorfologiaMeccanica2.Visibility = Visibility.Visible;
                PaginaDistintaBaseCablaggio.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviTornituraAPeso.Visibility = Visibility.Visible;

                IntroPage.NextPage = PaginaMorfologiaMeccanica2;

                PaginaMorfologiaMeccanica2.PreviousPage = IntroPage;
                PaginaMorfologiaMeccanica2.NextPage = PaginaDatiAggiuntiviTornituraAPeso;

                PaginaDatiAggiuntiviTornituraAPeso.PreviousPage = PaginaMorfologiaMeccanica2;
                PaginaDatiAggiuntiviTornituraAPeso.NextPage = PaginaCiclo;

                PaginaCiclo.PreviousPage = PaginaDatiAggiuntiviTornituraAPeso;
            }
            // Torniture runs intro, wiring bill, cycle.
            if (TipoCalcolo == TipoPreventivoTalbetro.Torniture)
            {
                PaginaComponenti.Visibility = Visibility.Collapsed;
                PaginaCiclo.Visibility = Visibility.Visible;
                PaginaDatiAggiuntiviCarpenteria.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviCarpenteriaPesante.Visibility = Visibility.Collapsed;

                PaginaMorfologiaMeccanica.Visibility = Visibility.Collapsed;
                PaginaMorfologiaMeccanica2.Visibility = Visibility.Collapsed;
                PaginaDistintaBaseCablaggio.Visibility = Visibility.Visible;
                PaginaDatiAggiuntiviTornituraAPeso.Visibility = Visibility.Collapsed;

                IntroPage.NextPage = PaginaDistintaBaseCablaggio;

                PaginaDistintaBaseCablaggio.PreviousPage = IntroPage;
                PaginaDistintaBaseCablaggio.NextPage = PaginaCiclo;

                PaginaCiclo.PreviousPage = PaginaDistintaBaseCablaggio;
            }
            // Every type's cycle page leads to the result page.
            PaginaCiclo.NextPage = LastPage;
            LastPage.PreviousPage = PaginaCiclo;


            // Nessuno hides every content page; the Next and Previous links set by an earlier call
            // stay as they were.
            if (TipoCalcolo == TipoPreventivoTalbetro.Nessuno)
            {
                PaginaComponenti.Visibility = Visibility.Collapsed;
                PaginaMorfologiaMeccanica.Visibility = Visibility.Collapsed;
                PaginaMorfologiaMeccanica2.Visibility = Visibility.Collapsed;
                PaginaCiclo.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviCarpenteria.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviCarpenteriaPesante.Visibility = Visibility.Collapsed;
                PaginaDistintaBaseCablaggio.Visibility = Visibility.Collapsed;
                PaginaDatiAggiuntiviTornituraAPeso.Visibility = Visibility.Collapsed;
            }
            // A page of another type is now hidden, so the wizard starts again from the intro.
            if (myWizard.CurrentPage.Visibility == Visibility.Collapsed)
            {
                myWizard.CurrentPage = IntroPage;
            }


            // Both grids read their settings again now that tipoDistinta is set; this runs for
            // every type, whether the grid's page is visible or not.
            GrigliaDistintaBase.Impostazioni();

            GrigliaDistintaBaseCablaggio.Impostazioni();

        }

        /// <summary>
        /// The single recompute path, and the order matters. Calcola copies the controls into the
        /// quotation; CalcolaDistinta uses that to fix material, lathe and material costs and to
        /// reload per-material hourly costs; CalcolaLavorazioni uses all of it for cycle times and
        /// the three cost totals; CalcoloRiepilogo writes those totals into the summary; and
        /// CreaGrafico charts them.
        /// </summary>
        public void CalcolaDatiPreventivo()
        {
            Calcola();
            CalcolaDistinta();
            CalcolaLavorazioni();
            CalcoloRiepilogo();
            CreaGrafico(quotation);

        }

        /// <summary>
        /// Copies header, price, notes and markups from the controls into the quotation. It then
        /// clears the type-specific fields and fills them again only from the current type's panel,
        /// so choices made under another type never reach the cycle calculation.
        /// </summary>
        private void Calcola()
        {
            if (quotation != null)
            {
                quotation.RecordArticolo2.Codice = P24Header1.txtArticolo.Text;
                quotation.RecordArticolo2.Descrizione = P24Header1.txtDescrizione.Text;
                quotation.DataCreazione = P24Header1.txtDataCreazione.DataMatematicaINT;

                try
                {
                    quotation.QtaOrdinata = Convert.ToDouble(P24Header1.txtQuantita.Text);
                }
                catch
                {
                    quotation.QtaOrdinata = 1;
                    if (P24Header1.txtQuantita.Text.Trim().Length == 0)
                    {
                        P24Header1.txtQuantita.Text = quotation.QtaOrdinata.ToString();
                    }
                }

                lblFinale_Articolo.Content = quotation.RecordArticolo2.Codice;
                lblFinale_Descrizione.Content = quotation.RecordArticolo2.Descrizione;
                lblFinale_Quantita.Content = quotation.QtaOrdinata.ToString();

                try
                {
                    // An empty or unparsable price counts as 0, and the box is left as typed.
                    quotation.PrezzoLordo = Convert.ToDouble(txtPrezzoCliente.Text);
                }
                catch
                {
                    quotation.PrezzoLordo = 0;
                }

                quotation.Note = txtNote.Text;


                try
                {
                    // Each markup is copied in its own try block, so a missing row skips only its
                    // own copy and the quotation keeps its earlier value for that markup.
                    quotation.Ricarica1 = Observable_Markup[0].percentuale;
                }
                catch { }

                try
                {
                    quotation.Ricarica2 = Observable_Markup[1].percentuale;
                }
                catch { }

                try
                {
                    quotation.Ricarica3 = Observable_Markup[2].percentuale;
                }
                catch { }

                // Cleared on every pass so that only the current type's panel sets them; for
                // CarpenteriaLeggera and Torniture they stay null and 0.
                quotation.RengeMassimoIngombro = null;
                quotation.RengeNumeroComponenti = null;
                quotation.tipoDiCollaudo = null;
                quotation.numeroDiPiazzamenti = 0;

                // Cleared here and chosen again by CalcolaDistinta for Tornitura only, so a lathe
                // never carries over into another quotation type.
                quotation.tornioPrincipale = null;

                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria)
                {
                    quotation.RengeMassimoIngombro = P24Carpenteria1Pesante1.RengeMassimoIngombro;
                    quotation.RengeNumeroComponenti = P24Carpenteria1Pesante1.RengeNumeroComponenti;
                    quotation.tipoDiCollaudo = P24Carpenteria1Pesante1.TipoDiCollaudo;
                    // An empty count field gives null, taken as 0, which zeroes codes 14 and 15
                    // and the machining part of code 16.
                    quotation.numeroDiPiazzamenti = P24Carpenteria1Pesante1.txtNumeroPiazzamenti.Value ?? 0;
                }
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Tornitura)
                {
                    // Tornitura takes only the inspection type from its panel; the ranges and the
                    // count stay cleared.
                    quotation.tipoDiCollaudo = P24TornituraAPeso1.TipoDiCollaudo;
                }
            }
        }

        /// <summary>
        /// Calcolo della distinta
        /// </summary>
        private void CalcolaDistinta()
        {
            // Computes material cost and weight for the current type and stores them in the
            // quotation and in RiepilogoMateriale1. CarpenteriaLeggera sums its component rows,
            // while Carpenteria and Tornitura take their morphology panel's totals. The two
            // carpentry types also fix MaterialeUnico and reload welding and laser hourly costs
            // for its material code, and Tornitura picks a lathe instead. Gross and net weight
            // start at 0, and CarpenteriaLeggera leaves them there.
            if (quotation != null)
            {
                double pesoTotale = 0;
                double costoMateriale = 0;
                double areaMetroQuadroTotale = 0;
                quotation.RecordArticolo2.PesoNetto = 0;
                quotation.RecordArticolo2.PesoLordo = 0;


                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.CarpenteriaLeggera)
                {
                    if (GrigliaDistintaBase.materialePredefinito == null)
                    {
                        // The grid's own material wins; the combo selection is used only when none
                        // is set, and when both are missing MaterialeUnico keeps its earlier
                        // value.
                        GrigliaDistintaBase.materialePredefinito = (RecordMaterialeDettagli)GrigliaDistintaBase.ComboMaterialePrincipale.SelectedItem;
                    }
                    if (quotation != null)
                    {
                        if (GrigliaDistintaBase.materialePredefinito != null)
                        {
                            quotation.MaterialeUnico = GrigliaDistintaBase.materialePredefinito;
                        }
                    }
                    if (quotation != null)
                    {
                        if (Observable_distinta != null)
                        {
                            quotation.sfridoGenerale = GrigliaDistintaBase.mySfrido;
                            // The quotation gets a new list holding the same row objects, not the
                            // live collection.
                            quotation.distintaBase = Observable_distinta.ToList();
                        }
                    }


                    if (quotation != null)
                    {
                        // Gross weight, material cost and Area1 are summed over the rows; with no
                        // rows all three stay 0.
                        foreach (ComponenteP22 row in Observable_distinta.ToList())
                        {
                            pesoTotale += row.PesoLordo;
                            costoMateriale += row.CostoMateriale;
                            areaMetroQuadroTotale += row.Area1;
                        }

                        GrigliaDistintaBase.CalcolaDistinta();

                        if (quotation != null)
                        {
                            try
                            {
                                // When the grid's summary cannot supply a markup, 0 is used and
                                // the cost stays unmarked.
                                quotation.RicaricaCostoMatPreventivo = GrigliaDistintaBase.RiepilogoMateriale1.myRicarica;
                            }
                            catch
                            {
                                quotation.RicaricaCostoMatPreventivo = 0;
                            }

                            quotation.CostoMatPreventivoNoRicarica = costoMateriale;
                            // The markup is a percentage: a raw cost of 200 with a markup of 10
                            // becomes 200 × 1.10 = 220, while the unmarked 200 is kept in
                            // CostoMatPreventivoNoRicarica.
                            costoMateriale = costoMateriale * (1.0 + (quotation.RicaricaCostoMatPreventivo / 100.0));
                        }

                        //FINE. CALCOLO RICARICA-MARKUP MATERIALE

                        RiepilogoMateriale1.CostoTotale = Math.Round(costoMateriale, 2);
                        // Cost and weight are shown to 2 decimals and area to 3; the quotation
                        // keeps the unrounded cost.
                        RiepilogoMateriale1.PesoTotale = Math.Round(pesoTotale, 2);
                        RiepilogoMateriale1.AreaTotale = Math.Round(areaMetroQuadroTotale, 3);
                        RiepilogoMateriale1.lblFinale_SuperficeTotale.Visibility = Visibility.Visible;
                        RiepilogoMateriale1.lblArea.Visibility = Visibility.Visible;

                        quotation.CostoMatPreventivo = costoMateriale;

                        if (quotation != null)
                        {
                            if (quotation.tipoPreventivo == TipoPreventivoTalbetro.CarpenteriaLeggera)
                            {
                                if (quotation.MaterialeUnico != null)
                                {
                                    // The material code chooses the settings entries: 1 reads the
                                    // MIGMAG welding and Oxygen laser costs, 4 the MIGMAG and
                                    // Azote ones, any other the TIG and Azote ones. Each read
                                    // falls back to the unsuffixed entry when the suffixed one is
                                    // missing.
                                    switch (quotation.MaterialeUnico.RecordMateriale.Codice)
                                    {
                                        case 1: //Acciaio
                                            LeggiFileDBXml_Saldatura("MIGMAG");
                                            LeggiFileDBXml_TaglioLaser("Oxygen");
                                            break;
                                        case 4: //Alluminio
                                            LeggiFileDBXml_Saldatura("MIGMAG");
                                            LeggiFileDBXml_TaglioLaser("Azote");
                                            break;

                                        default:
                                            LeggiFileDBXml_Saldatura("TIG");
                                            LeggiFileDBXml_TaglioLaser("Azote");
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Carpenteria takes cost, weight, scrap and markup from
                // PannelMorfologiaMeccanica1, whose CostoPesoTotale and CostoPesoNoRicarica fill
                // the two cost fields that CarpenteriaLeggera computes itself; no markup is
                // applied here. The area is 0 and its labels are hidden.
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria)
                {
                    if (PannelMorfologiaMeccanica1.materialePredefinito == null)
                    {
                        PannelMorfologiaMeccanica1.materialePredefinito = (RecordMaterialeDettagli)PannelMorfologiaMeccanica1.ComboMaterialePrincipale.SelectedItem;
                    }

                    if (quotation != null)
                    {
                        if (PannelMorfologiaMeccanica1.materialePredefinito != null)
                        {
                            quotation.MaterialeUnico = PannelMorfologiaMeccanica1.materialePredefinito;

                            if (quotation.MaterialeUnico != null)
                            {
                                switch (quotation.MaterialeUnico.RecordMateriale.Codice)
                                {
                                    case 1: //Acciaio
                                        LeggiFileDBXml_Saldatura("MIGMAG");
                                        LeggiFileDBXml_TaglioLaser("Oxygen");
                                        break;
                                    case 4: //Alluminio
                                        LeggiFileDBXml_Saldatura("MIGMAG");
                                        LeggiFileDBXml_TaglioLaser("Azote");
                                        break;

                                    default:
                                        LeggiFileDBXml_Saldatura("TIG");
                                        LeggiFileDBXml_TaglioLaser("Azote");
                                        break;
                                }
                            }
                        }
                    }

                    // The panel's total becomes the gross weight, and the net weight comes from
                    // the panel's own myPesoNetto.
                    pesoTotale = PannelMorfologiaMeccanica1.PesoTotale;

                    if (quotation != null)
                    {
                        quotation.sfridoGenerale = PannelMorfologiaMeccanica1.mySfrido2;

                        quotation.CostoMatPreventivo = PannelMorfologiaMeccanica1.CostoPesoTotale;
                        costoMateriale = quotation.CostoMatPreventivo;

                        quotation.RecordArticolo2.PesoLordo = Math.Round(pesoTotale, 2);
                        quotation.RecordArticolo2.PesoNetto = PannelMorfologiaMeccanica1.myPesoNetto;

                        quotation.CostoMatPreventivoNoRicarica = PannelMorfologiaMeccanica1.CostoPesoNoRicarica;
                        quotation.RicaricaCostoMatPreventivo = PannelMorfologiaMeccanica1.myRicaricaMateriale;
                    }

                    areaMetroQuadroTotale = 0;
                    RiepilogoMateriale1.CostoTotale = Math.Round(costoMateriale, 2);
                    RiepilogoMateriale1.PesoTotale = Math.Round(pesoTotale, 2);
                    RiepilogoMateriale1.AreaTotale = Math.Round(areaMetroQuadroTotale, 3);
                    RiepilogoMateriale1.lblFinale_SuperficeTotale.Visibility = Visibility.Hidden;
                    RiepilogoMateriale1.lblArea.Visibility = Visibility.Hidden;
                }

                // Tornitura builds one synthetic component carrying the material and the panel's
                // maximum diameter, replaces the quotation's bill with it and picks a lathe from
                // that diameter. The rest mirrors the Carpenteria branch using
                // PannelMorfologiaMeccanicaTornituraAPeso1.
                if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Tornitura)
                {
                    if (PannelMorfologiaMeccanicaTornituraAPeso1.materialePredefinito == null)
                    {
                        PannelMorfologiaMeccanicaTornituraAPeso1.materialePredefinito = (RecordMaterialeDettagli)PannelMorfologiaMeccanicaTornituraAPeso1.ComboMaterialePrincipale.SelectedItem;
                    }

                    if (quotation != null)
                    {
                        if (PannelMorfologiaMeccanicaTornituraAPeso1.materialePredefinito != null)
                        {
                            quotation.MaterialeUnico = PannelMorfologiaMeccanicaTornituraAPeso1.materialePredefinito;

                            if (quotation.MaterialeUnico != null)
                            {
                                ComponenteP22 riga = new ComponenteP22{ MaterialeDettagli = quotation.MaterialeUnico };
                                riga.DiametroMax = PannelMorfologiaMeccanicaTornituraAPeso1.myDiaMax;

                                // Smallest lathe whose working diameter reaches the part's,
                                // ignoring lathe 0. With the constructor's list, a diameter of 300
                                // matches the 400 and 600 lathes and OrderBy, which keeps list
                                // order on ties, returns lathe 3; a diameter of 0 returns lathe 1,
                                // and anything over 600 returns null.
                                var torno = Observable_listaTorni.Where(o => o.DiametroMassimoDiLavoro >= riga.DiametroMax && o.DiametroMassimoDiLavoro > 0).OrderBy( o => o.DiametroMassimoDiLavoro ).FirstOrDefault();

                                quotation.tornioPrincipale = torno;

                                // The bill ends holding the one synthetic row, so code 11 in
                                // CalcolaLavorazioni can read DiametroMax at index 0.
                                if (quotation.distintaBase != null && quotation.distintaBase.Count > 0)
                                {
                                    quotation.distintaBase.Clear();
                                }
                                quotation.distintaBase.Add(riga);

                                // With no lathe found, quotation.tornioPrincipale is null while
                                // the page keeps its previous proposal.
                                if (torno != null)
                                {
                                    P24TornituraAPeso1.TornioProposto = torno;
                                    P24TornituraAPeso1.myTornioPropostoStringa = torno.Descrizione;
                                    
                                }
                            }

                        }
                    }

                    pesoTotale = PannelMorfologiaMeccanicaTornituraAPeso1.PesoTotale;

                    if (quotation != null)
                    {
                        quotation.sfridoGenerale = PannelMorfologiaMeccanicaTornituraAPeso1.mySfrido2;

                        quotation.CostoMatPreventivo = PannelMorfologiaMeccanicaTornituraAPeso1.CostoPesoTotale;
                        costoMateriale = quotation.CostoMatPreventivo;

                        quotation.RecordArticolo2.PesoLordo = Math.Round(pesoTotale, 2);
                        quotation.RecordArticolo2.PesoNetto = PannelMorfologiaMeccanicaTornituraAPeso1.myPesoNetto;

                        quotation.CostoMatPreventivoNoRicarica = PannelMorfologiaMeccanicaTornituraAPeso1.CostoPesoNoRicarica;
                        quotation.RicaricaCostoMatPreventivo = PannelMorfologiaMeccanicaTornituraAPeso1.myRicaricaMateriale;
                    }

                    areaMetroQuadroTotale = 0;
                    RiepilogoMateriale1.CostoTotale = Math.Round(costoMateriale, 2);
                    RiepilogoMateriale1.PesoTotale = Math.Round(pesoTotale, 2);
                    RiepilogoMateriale1.AreaTotale = Math.Round(areaMetroQuadroTotale, 3);
                    RiepilogoMateriale1.lblFinale_SuperficeTotale.Visibility = Visibility.Hidden;
                    RiepilogoMateriale1.lblArea.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Calcolo lavorazioni
        /// </summary>
        private void CalcolaLavorazioni()
        {
            // Resets the three cost totals, then for each cycle row computes Output1 from the
            // tables' TempoLavorazione and Output2 from their TempoSetup, lets the row compute its
            // values and adds them to the totals. A branch whose inputs are missing leaves both
            // outputs at 0, so that row then adds cost only from its standard data.
            if (quotation != null)
            {

                quotation.CostoOperatoriPreventivo = 0;
                quotation.CostoTempiCDLPreventivo = 0;
                quotation.CostoLavEsternePreventivo = 0;

                //Ciclo di lavorazione. Calcolo del tempo
                if (Observable_ciclo != null)
                {
                    foreach (LavorazioneP22 lavo in Observable_ciclo)
                    {
                        lavo.Output1 = 0;
                        lavo.Output2 = 0;
                        // Every row is priced for the ordered quantity; QtaLotto is set before
                        // CalcolaValoreUnitario runs at the end of the loop body.
                        lavo.QtaLotto = quotation.QtaOrdinata;

                        // Bending: each component with bends adds the table's time per bend times
                        // its bends and quantity to Output1, and one setup to Output2. Two
                        // components with 3 and 0 bends give one setup and 3 × Qty bend times.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 2) //Piega
                        {
                            lavo.Output1 = 0;
                            lavo.Output2 = 0;
                            foreach (ComponenteP22 comp in Observable_distinta)
                            {
                                if (comp.NumeroPieghe > 0)
                                {
                                    lavo.Output1 += piegaCN.TempoLavorazione(comp.NumeroPieghe, comp.PesoLordo, comp.DimX) * comp.NumeroPieghe * comp.Qty;
                                    lavo.Output2 += piegaCN.TempoSetup(comp.NumeroPieghe, comp.PesoLordo, comp.DimX);
                                }
                            }
                        }


                        // Welding: both boxes must parse to values above 0, otherwise both times
                        // stay 0. The parsed values stay in the quotation and are read again by
                        // code 5, which follows this row in the CarpenteriaLeggera cycle.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 4) //Saldatura
                        {
                            lavo.Output1 = 0;
                            lavo.Output2 = 0;

                            try
                            {
                                // An unparsable value becomes 0, and the box is rewritten with 0
                                // only when it was blank.
                                quotation.lunghezzaSaldatura = Convert.ToDouble(P24Carpenteria11.txtLunghezzaSaldatura.Text);
                            }
                            catch
                            {
                                quotation.lunghezzaSaldatura = 0;
                                if (P24Carpenteria11.txtLunghezzaSaldatura.Text.Trim().Length == 0)
                                {
                                    P24Carpenteria11.txtLunghezzaSaldatura.Text = quotation.lunghezzaSaldatura.ToString();
                                }
                            }

                            try
                            {
                                quotation.spessoreSaldatura = Convert.ToDouble(P24Carpenteria11.txtSpessore.Text);
                            }
                            catch
                            {
                                quotation.spessoreSaldatura = 0;
                                if (P24Carpenteria11.txtSpessore.Text.Trim().Length == 0)
                                {
                                    P24Carpenteria11.txtSpessore.Text = quotation.spessoreSaldatura.ToString();
                                }
                            }
                            if (quotation.spessoreSaldatura > 0 && quotation.lunghezzaSaldatura > 0)
                            {
                                lavo.Output1 = saldaturaTIG.TempoLavorazione(quotation.lunghezzaSaldatura, quotation.spessoreSaldatura);
                                lavo.Output2 = saldaturaTIG.TempoSetup(quotation.lunghezzaSaldatura, quotation.spessoreSaldatura);
                            }
                        }


                        // Laser cutting: Output1 sums a cut time for each component with a
                        // positive cut length, times its quantity; Output2 adds one setup per
                        // distinct thickness. Components with DimZ 2, 2 and 3 give two setups,
                        // each using the material of the first component with that thickness.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 1) //Taglio laser
                        {
                            lavo.Output1 = 0;
                            lavo.Output2 = 0;

                            ObservableCollection<double> setUpLista = new ObservableCollection<double>();
                            // noPresente turns true when the thickness is already listed, so each
                            // thickness is added once; a DimZ of 0 or less is never listed.
                            bool noPresente = false;

                            foreach (ComponenteP22 comp in Observable_distinta)
                            {
                                noPresente = false;
                                if (comp.DimZ > 0)
                                {
                                    foreach(double s in setUpLista)
                                    {
                                        if(s == comp.DimZ)
                                        {
                                            noPresente = true;
                                            break;
                                        }
                                    }
                                    if (!noPresente)
                                    {
                                        setUpLista.Add(comp.DimZ);
                                    }
                                }
                            }

                            foreach (ComponenteP22 comp in Observable_distinta)
                            {
                                if (comp.SviluppoTaglioLaser > 0)
                                {
                                    // The cut time depends on each component's own material code,
                                    // thickness and cut length, not on the quotation's single
                                    // material.
                                    lavo.Output1 += taglioLaser.TempoLavorazione( comp.MaterialeDettagli.RecordMateriale.Codice, comp.DimZ,  comp.SviluppoTaglioLaser) * comp.Qty;
                                }
                            }

                            for (int i = 0; i < setUpLista.Count; i++)
                            {
                                lavo.Output2 += taglioLaser.TempoSetup(Observable_distinta.First(c => c.DimZ == setUpLista[i]).MaterialeDettagli.RecordMateriale.Codice, setUpLista[i]);
                            }
                        }

                        // StaffaggioPuntatura: Output1 sums each component's time for its
                        // quantity, and Output2 is the mean of the per-component setups because
                        // each is divided by the row count. Setups of 0.3, 0.3 and 0.6 give 0.4.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 3) //Staffaggio puntatura
                        {
                            lavo.Output1 = 0;
                            lavo.Output2 = 0;
                            if (Observable_distinta != null)
                            {
                                foreach (ComponenteP22 comp in Observable_distinta.ToList())
                                {
                                    lavo.Output1 += staffaggioPuntatura.TempoLavorazione(comp.MaterialeDettagli.RecordMateriale.Codice, comp.Qty);
                                    lavo.Output2 += staffaggioPuntatura.TempoSetup(comp.MaterialeDettagli.RecordMateriale.Codice) / Observable_distinta.Count;
                                }
                            }
                        }


                        // ManualFinishing uses the weld length and thickness parsed for code 4 and
                        // the single material; both results are rounded to 4 decimals, and without
                        // weld data or material both stay 0.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 5) //Finitura manuale
                        {
                            lavo.Output1 = 0;
                            lavo.Output2 = 0;
                            if (quotation.spessoreSaldatura > 0 && quotation.lunghezzaSaldatura > 0)
                            {
                                if (quotation.MaterialeUnico != null)
                                {
                                    lavo.Output1 = finituraManuale.TempoLavorazione(quotation.MaterialeUnico.RecordMateriale.Codice, quotation.spessoreSaldatura, quotation.lunghezzaSaldatura);
                                    lavo.Output2 = finituraManuale.TempoSetup();
                                    lavo.Output1 = Math.Round(lavo.Output1, 4);
                                    lavo.Output2 = Math.Round(lavo.Output2, 4);
                                }
                            }
                        }


                        // Decapaggio, Carpenteria only: the row's weight is the panel's total for
                        // materials 2 and 3 and 0 for any other; no time is computed. Without a
                        // material the weight keeps its earlier value.
                        if(lavo.RecordP22_Lavorazione_Morfo.Codice == 10) //Decapaggio
                        {
                            if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria)
                            {
                                if (quotation.MaterialeUnico != null)
                                {
                                    switch( quotation.MaterialeUnico.RecordMateriale.Codice)
                                    {
                                        case 2:
                                            lavo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = PannelMorfologiaMeccanica1.PesoTotale;
                                            break;
                                        case 3:
                                            lavo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = PannelMorfologiaMeccanica1.PesoTotale;
                                            break;
                                        default:
                                            lavo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = 0;
                                            break;
                                    }

                                }
                            }
                        }

                        // Code 11 covers two rows: CuttingComponents in Carpenteria, from the
                        // count and size ranges, and Cutting in Tornitura, from the lathe. In
                        // Tornitura a 300 diameter picks lathe 3, giving Output1 = 0.000483 × 300
                        // = 0.1449 and Output2 = 0.17 because Output1 is positive.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 11) //Taglio/Cutting
                        {
                            if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria)
                            {
                                if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null)
                                {


                                    lavo.Output1 = taglioPerDimensioneEnumeroComponenti.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                    lavo.Output2 = taglioPerDimensioneEnumeroComponenti.TempoSetup(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);

                                    // Only the time is divided; the table's setup is kept as it is
                                    // before both are rounded to 3 decimals.
                                    lavo.Output1 /= 17.5;

                                    lavo.Output1 = Math.Round(lavo.Output1, 3);
                                    lavo.Output2 = Math.Round(lavo.Output2, 3);
                                }
                            }
                            if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Tornitura)
                            {
                                if (quotation.tornioPrincipale != null)
                                {
                                    if( quotation.tornioPrincipale.TempoTaglioCentesimoMinutoSuMM > 0)
                                    {
                                        if( quotation.distintaBase != null)
                                        {
                                            if (quotation.distintaBase.Count > 0)
                                            {
                                                lavo.Output1 = quotation.tornioPrincipale.TempoTaglioCentesimoMinutoSuMM * quotation.distintaBase[0].DiametroMax;

                                                if(lavo.Output1 > 0)
                                                {
                                                    lavo.Output2 = 0.17;
                                                }

                                            }

                                        }
                                    }
                                }
                            }

                        }

                        // StaffaggioPuntaturaComponents divides both time and setup from the range
                        // table by 40 and rounds them to 3 decimals; it needs both ranges, which
                        // only Carpenteria sets.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 12) //StaffaggioPuntaturaComponents
                        {
                            if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null)
                            {
                                lavo.Output1 = staffaggioPerQuqnatita.TempoLavorazione( quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                lavo.Output2 = staffaggioPerQuqnatita.TempoSetup(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);

                                lavo.Output1 /= 40;
                                lavo.Output1 = Math.Round(lavo.Output1, 3);
                                
                                lavo.Output2 /= 40;
                                lavo.Output2 = Math.Round(lavo.Output2, 3);
                            }
                        }



                        // WeldingProcessComponents uses the MIGMAG table divided by 40 for
                        // materials 1 and 4 and the TIG table divided by 50 for others, the same
                        // split LeggiFileDBXml_Saldatura uses for the hourly cost. Only Output1 is
                        // set, so the setup stays 0.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 13) //WeldingProcessComponents
                        {
                            if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null)
                            {
                                if (quotation.MaterialeUnico != null)
                                {
                                    switch (quotation.MaterialeUnico.RecordMateriale.Codice)
                                    {
                                        case 1: //Acciaio
                                            lavo.Output1 = saldaturaMIGMAGQuantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                            lavo.Output1 /= 40;
                                            break;
                                        case 4: //Alluminio
                                            lavo.Output1 = saldaturaMIGMAGQuantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                            lavo.Output1 /= 40;
                                            break;

                                        default:
                                            lavo.Output1 = saldaturaTIGQuantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                            lavo.Output1 /= 50;
                                            break;
                                    }
                                    lavo.Output1 = Math.Round(lavo.Output1, 3);
                                }
                            }
                        }

                        // Machining_with_machine_tool multiplies both time and setup by
                        // numeroDiPiazzamenti, so a count of 0 gives 0; it needs both ranges and
                        // an inspection type.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 14) //Machining_with_machine_tool
                        {
                            if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null && quotation.tipoDiCollaudo != null)
                            {
                                lavo.Output1 = lavorazioneMU_Collaudo_Quantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo, quotation.tipoDiCollaudo.Codice);
                                lavo.Output2 = lavorazioneMU_Collaudo_Quantita.TempoSetup(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo, quotation.tipoDiCollaudo.Codice);
                                lavo.Output1 *= quotation.numeroDiPiazzamenti;
                                lavo.Output2 *= quotation.numeroDiPiazzamenti;
                            }
                        }

                        // The inspection table time is halved and multiplied by
                        // numeroDiPiazzamenti: a table time of 0.8 with a count of 3 gives 1.2.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 15) //mechanical_inspection
                        {
                            if (quotation.tipoDiCollaudo != null)
                            {
                                lavo.Output1 = collaudoPerTipo.TempoLavorazione(quotation.tipoDiCollaudo.Codice);
                                lavo.Output1 /= 2;
                                lavo.Output1 *= quotation.numeroDiPiazzamenti;
                                lavo.Output1 = Math.Round(lavo.Output1, 3);
                            }
                        }


                        // Deburring_Cleaning averages up to three contributions: the cutting time
                        // divided by 17.5, counted once; the welding time by material, counted
                        // once; and the machining time times numeroDiPiazzamenti, counted that
                        // many times. Cutting 35, MIGMAG welding 80 and machining 3 with a count
                        // of 2 give (2 + 2 + 6) / 4 = 2.5. Output2 keeps the 0 from the reset.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 16) //Deburring_Cleaning
                        {
                            double temporaneo = 0;
                            int contatoreTemporaneo = 0;

                            lavo.Output1 = 0;

                            if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null)
                            {
                                temporaneo = taglioPerDimensioneEnumeroComponenti.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                lavo.Output1 += temporaneo / 17.5;//17.5 e' il rendimento della lavorazione
                                contatoreTemporaneo += 1;
                            }

                            if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null)
                            {
                                if (quotation.MaterialeUnico != null)
                                {
                                    temporaneo = 0;
                                    switch (quotation.MaterialeUnico.RecordMateriale.Codice)
                                    {
                                        case 1: //Acciaio
                                            temporaneo = saldaturaMIGMAGQuantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                            temporaneo /= 40;
                                            break;
                                        case 4: //Alluminio
                                            temporaneo = saldaturaMIGMAGQuantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                            temporaneo /= 40;
                                            break;

                                        default:
                                            temporaneo = saldaturaTIGQuantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo);
                                            temporaneo /= 50;
                                            break;
                                    }
                                    lavo.Output1 += temporaneo;
                                    contatoreTemporaneo += 1;
                                }
                            }

                            if (quotation.RengeNumeroComponenti != null && quotation.RengeMassimoIngombro != null && quotation.tipoDiCollaudo != null)
                            {
                                temporaneo = lavorazioneMU_Collaudo_Quantita.TempoLavorazione(quotation.RengeNumeroComponenti.Minimo, quotation.RengeNumeroComponenti.Massimo, quotation.RengeMassimoIngombro.Minimo, quotation.RengeMassimoIngombro.Massimo, quotation.tipoDiCollaudo.Codice);
                                lavo.Output1 += temporaneo * quotation.numeroDiPiazzamenti;
                                contatoreTemporaneo += quotation.numeroDiPiazzamenti;
                            }

                            // Without any input the counter stays 0, and Output1 stays 0 without a
                            // division.
                            if (contatoreTemporaneo > 0)
                            {
                                lavo.Output1 = lavo.Output1 / contatoreTemporaneo;
                                lavo.Output1 = Math.Round(lavo.Output1, 3);
                            }
                        }


                        // Satin_finish gives the panel's weight only to material 3, whereas code
                        // 10 also gives it to material 2.
                        if (lavo.RecordP22_Lavorazione_Morfo.Codice == 17) //Satinatura
                        {
                            if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria)
                            {
                                if (quotation.MaterialeUnico != null)
                                {
                                    switch (quotation.MaterialeUnico.RecordMateriale.Codice)
                                    {
                                        case 3:
                                            lavo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = PannelMorfologiaMeccanica1.PesoTotale;
                                            break;
                                        default:
                                            lavo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = 0;
                                            break;
                                    }

                                }
                            }
                        }


                        // Wiring adds Qta × MoltiplicatoreQta1 × Tempo1 for each wiring row onto
                        // the reset Output1; no setup time is set.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 18) //Wiring
                        {
                            foreach (RecordRigaDBPlus rec in Observable_distinta_Plus)
                            {
                                lavo.Output1 += (rec.Qta * rec.MoltiplicatoreQta1 * rec.Tempo1);
                            }
                        }


                        // Facing, Tornitura only: on every pass the row's hourly cost becomes the
                        // chosen lathe's CostoOrario, including costs for lathes 1 and 2 read from
                        // the settings; the time comes from the inspection Codice and the panel's
                        // length. Without a lathe the previous rate stays.
                        if (lavo.RecordP22_Lavorazione_Value.Codice == 19) //sfacciaturaDiTornio
                        {
                            if (quotation.tipoPreventivo == TipoPreventivoTalbetro.Tornitura)
                            {
                                if (quotation.tornioPrincipale != null)
                                {
                                    lavo.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = quotation.tornioPrincipale.CostoOrario;
                                }
                                if (quotation.tipoDiCollaudo != null)
                                {
                                    lavo.Output1 = sfacciatura.TempoLavorazione(quotation.tipoDiCollaudo.Codice, PannelMorfologiaMeccanicaTornituraAPeso1.myLunghezza);
                                }
                            }
                        }

                        // The row turns its times and rates into costs. CostoProporzionale is
                        // added to CostoTempiCDLPreventivo, shown in summary row 2, and
                        // CostoInvProporzionale to CostoOperatoriPreventivo, shown in row 3.
                        lavo.CalcolaValoreUnitario();
                        quotation.CostoTempiCDLPreventivo += lavo.CostoProporzionale;
                        quotation.CostoOperatoriPreventivo += lavo.CostoInvProporzionale;


                        // In Carpenteria the weight-priced rows 17 and 10 add
                        // ValoreUnitarioCalcolato to the cycle total; every other row adds
                        // CostoOperazioneMorfologia to CostoLavEsternePreventivo, shown in summary
                        // row 4.
                        if ((lavo.RecordP22_Lavorazione_Morfo.Codice == 17 && quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria) || (lavo.RecordP22_Lavorazione_Morfo.Codice == 10 && quotation.tipoPreventivo == TipoPreventivoTalbetro.Carpenteria) )
                        {
                            quotation.CostoTempiCDLPreventivo += lavo.ValoreUnitarioCalcolato;
                        }
                        else
                        {
                            quotation.CostoLavEsternePreventivo += lavo.CostoOperazioneMorfologia;
                        }

                    }//chiude foreach lavorazioneP22 lavo in Observable_ciclo

                    // The quotation stores a new list of the same row objects for saving.
                    quotation.ciclo = Observable_ciclo.ToList();
                    // The cycle rows raise no change notification, so the grid is redrawn to show
                    // the costs just computed, once a row still in edit is committed.
                    GrigliaCiclo.GrigliaFasi1.CommitEdit(DataGridEditingUnit.Row, true);
                    GrigliaCiclo.GrigliaFasi1.Items.Refresh();
                }//chiude if (Observable_ciclo != null)

            }//chiude if quotation
        }

        /// <summary>
        /// Metodo per la popolazione della griglia di riepilogo
        /// </summary>
        private void CalcoloRiepilogo()
        {
            // Writes the four cost groups, each rounded to 2 decimals, into summary rows 1 to 4
            // and their sum into the total row. The total adds the rounded values, so 10.004 and
            // 5.004 show a total of 15.00, not 15.01. Rows 1 to 4 also get the total as
            // TotaleCosto, and the markup panel starts from it.
            if (Observable_riepilogoCiclo != null)
            {
                if (Observable_riepilogoCiclo.Count > 0)
                {
                    if (quotation != null)
                    {
                        // Rows are found by id, not position, so reordering the summary does not
                        // change which value lands where.
                        Observable_riepilogoCiclo.Where(v => v.id == 1).FirstOrDefault().Valore = Math.Round(quotation.CostoMatPreventivo, 2);
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(2)).FirstOrDefault().Valore = Math.Round(quotation.CostoTempiCDLPreventivo, 2);
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(3)).FirstOrDefault().Valore = Math.Round(quotation.CostoOperatoriPreventivo, 2);
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(4)).FirstOrDefault().Valore = Math.Round(quotation.CostoLavEsternePreventivo, 2);
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(Observable_riepilogoCiclo.Count)).FirstOrDefault().Valore = Math.Round(quotation.CostoMatPreventivo, 2) + Math.Round(quotation.CostoTempiCDLPreventivo, 2) + Math.Round(quotation.CostoOperatoriPreventivo, 2) + Math.Round(quotation.CostoLavEsternePreventivo, 2);

                        double totaleTemp = Math.Round(quotation.CostoMatPreventivo, 2) + Math.Round(quotation.CostoTempiCDLPreventivo, 2) + Math.Round(quotation.CostoOperatoriPreventivo, 2) + Math.Round(quotation.CostoLavEsternePreventivo, 2);

                        Observable_riepilogoCiclo.Where(v => v.id.Equals(Observable_riepilogoCiclo.Count)).FirstOrDefault().Incidenza = 100;
                        Observable_riepilogoCiclo.Where(v => v.id == 1).FirstOrDefault().TotaleCosto = totaleTemp;
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(2)).FirstOrDefault().TotaleCosto = totaleTemp;
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(3)).FirstOrDefault().TotaleCosto = totaleTemp;
                        Observable_riepilogoCiclo.Where(v => v.id.Equals(4)).FirstOrDefault().TotaleCosto = totaleTemp;

                        // The markup panel's starting value is the same rounded total shown in the
                        // summary.
                        panneloMarkup.valoreIniziale = totaleTemp;

                        quotation.riepilogoCiclo = Observable_riepilogoCiclo.ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Finish only recomputes; Traduci sets this button's text to New, yet nothing is cleared
        /// here.
        /// </summary>
        private void Wizard_Finish(object sender, RoutedEventArgs e)
        {
            CalcolaDatiPreventivo();
        }

        private void Wizard_PageChanged(object sender, RoutedEventArgs e)
        {
            // Tells listeners the name of the page now shown, then recomputes so every page shows
            // current totals; when CurrentPage is null only the recompute runs.
            Xceed.Wpf.Toolkit.WizardPage wizardTemp = myWizard.CurrentPage;

            if (wizardTemp != null)
            {
                if (CambiataWizardPage != null)
                {
                    CambiataWizardPage(this, new CambiaStringaEventArgs(wizardTemp.Name));
                }
            }
            CalcolaDatiPreventivo();
        }

        private void Wizard_Next(object sender, Xceed.Wpf.Toolkit.Core.CancelRoutedEventArgs e)
        {

        }

        private void Wizard_Previous(object sender, Xceed.Wpf.Toolkit.Core.CancelRoutedEventArgs e)
        {

        }

        //Metodi visibili all'esterno
        public void ForzaPagina(string nomePagina)
        {
            // Selects the page whose Name equals nomePagina; with several matches the last one
            // wins, and an unknown name leaves the current page. Visibility and the Next and
            // Previous links are not checked.
            foreach (WizardPage wip in myWizard.Items)
            {
                if (wip.Name == nomePagina)
                {
                    myWizard.CurrentPage = wip;
                }
            }
        }

        /// <summary>
        /// Raised by Wizard_PageChanged with the Name of the page just shown.
        /// </summary>
        public event CambiaStringa CambiataWizardPage;

        public int Indietro()
        {
            // Moves one page back along the PreviousPage links that ImpostaDati sets; when the
            // link is null nothing changes, and the method always returns 0.
            Xceed.Wpf.Toolkit.WizardPage wizardTemp = myWizard.CurrentPage;

            if (wizardTemp.PreviousPage != null)
            {
                myWizard.CurrentPage = wizardTemp.PreviousPage;
            }

            return 0;
        }
        public int Avanti()
        {
            // Moves one page forward along NextPage; when the link is null nothing changes, and
            // the method always returns 0.
            Xceed.Wpf.Toolkit.WizardPage wizardTemp = myWizard.CurrentPage;

            if (wizardTemp.NextPage != null)
            {
                myWizard.CurrentPage = wizardTemp.NextPage;
            }
            return 0;
        }

        /// <summary>
        /// Help handler, whose button Traduci labels New: clears the file name, resets the header,
        /// the component grid, the summary and P24Carpenteria11, empties price and notes, then
        /// recomputes. Cycle rows, markups and the quotation type are left as they are.
        /// </summary>
        private void myWizard_Help(object sender, RoutedEventArgs e)
        {
            fileName = "";
            P24Header1.DefaultInizio();
            GrigliaDistintaBase.DefaultInizio();
            RiepilogoMateriale1.DefaultInizio();
            P24Carpenteria11.DefaultInizio();

            txtNote.Text = "";
            txtPrezzoCliente.Text = "";

            CalcolaDatiPreventivo();
        }

        /// <summary>
        /// After any change, stamps the current quotation type on every row, not only the added
        /// ones; it reads quotation, so quotation must be set before rows are added.
        /// </summary>
        private void Observable_distinta_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            foreach (ComponenteP22 col in Observable_distinta)
            {
                col.tipoDistinta = quotation.tipoPreventivo;
            }
        }

        /// <summary>
        /// With aggiunge true, adds a calculator to the component page's stackpanel2, one more on
        /// each call; with false, removes calculators found among its children. Names other than
        /// PaginaComponenti, and blank ones, do nothing.
        /// </summary>
        public void CaricaCalcolatrice(string NomePagina, bool aggiunge)
        {
            if (NomePagina.Trim().Length > 0)
            {
                if (NomePagina == "PaginaComponenti")
                {
                    if (aggiunge)
                    {
                        Xceed.Wpf.Toolkit.Calculator cal = new Xceed.Wpf.Toolkit.Calculator();
                        GrigliaDistintaBase.stackpanel2.Children.Add(cal);
                    }
                    else
                    {
                        if (GrigliaDistintaBase.stackpanel2.Children.Count > 0)
                        {
                            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(GrigliaDistintaBase.stackpanel2); i++)
                            {
                                Visual visualChild = (Visual)VisualTreeHelper.GetChild(GrigliaDistintaBase.stackpanel2, i);
                                // Children are recognised by the type-name prefix of the Xceed
                                // calculator.
                                if (visualChild.GetType().ToString().StartsWith("Xceed.Wpf.Toolkit.Calculator"))
                                {
                                    GrigliaDistintaBase.stackpanel2.Children.Remove((UIElement)visualChild);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the shared settings XML and copies its values into the current objects: hourly
        /// costs by process name into Value rows, per-kilogram and per-quantity costs into Morfo
        /// rows, hourly costs into lathes 1 and 2, and markup percentages. Numbers are read as text
        /// with the file's decimal separator swapped for the culture's, so "45,5" becomes 45.5
        /// under a culture that uses a point. Each entry has its own catch, so a bad entry keeps
        /// the previous value while the rest still load.
        /// </summary>
        private void LeggiFileDBXml()
        {
            #region Blocco per la leggittura del file xml

            // The settings file lives in the shared application-data folder under
            // Bralarex\Brinelio\data\db_TALBETRO.xml. The folders are created even when the file is
            // missing.
            string workingFolderApp = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string workingFolderDatiCondivisi = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

            string myPath = workingFolderDatiCondivisi;

            string mystring = System.IO.Path.Combine(myPath, "Bralarex");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }
            mystring = System.IO.Path.Combine(mystring, "Brinelio");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }
            mystring = System.IO.Path.Combine(mystring, "data");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }


            string fileNameDB = System.IO.Path.Combine(mystring, "db_TALBETRO.xml");

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, the load fetches no external DTDs or entities.
            doc.XmlResolver = null;
            try
            {
                // A missing or malformed file shows its message and leaves the document empty, so
                // the null root below ends the read with every value unchanged.
                doc.Load(fileNameDB);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

            System.Xml.XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                return;
            }
            // A comma is assumed until a DecimalSeparator node is met. Nodes are read in file
            // order, so that node must come before the cost sections to apply to them.
            char carDecimale = ',';
            System.Globalization.CultureInfo ciTemp = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            System.Globalization.NumberFormatInfo nfi = ciTemp.NumberFormat;
            char carDecimaleConvertitore = Convert.ToChar(nfi.NumberDecimalSeparator);


            // Top-level nodes are dispatched by name; any other name is ignored.
            foreach (System.Xml.XmlNode node in root.ChildNodes)
            {
                if (node.Name == "DecimalSeparator")
                {
                    try
                    {
                        // A missing attribute, or a value not exactly one character long, falls
                        // back to a comma.
                        carDecimale = Convert.ToChar(node.Attributes["value"].Value);
                    }
                    catch
                    {
                        carDecimale = ',';
                    }
                }
                #region Lettura xml parte 2
                // ProcessHourlyCost entries set Lavorazione.CostoStandard of Value rows from their
                // hourlycost attribute. The groups of names sit in separate try blocks, so a
                // failure in one group does not stop the others for the same entry.
                if (node.Name == "ProcessHourlyCost")
                {
                    foreach (System.Xml.XmlNode nodeProcessHourlyCost in node.ChildNodes)
                    {
                        #region if per carpenteria carpenteria leggera e tornitura
                        try
                        {
                            // Rows are matched on Codice, which ImpostaDati sets equal to the
                            // inner code. The search stops at the first match, except for
                            // StaffaggioPuntatura, which writes both code 3 and code 12.
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "LaserCutting")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 1)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "Bending")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 2)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "StaffaggioPuntatura")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 3)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }

                                    if (lav.Codice == 12)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }
                                }
                            }
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "WeldingProcess")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 4)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "ManualFinishing")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 5)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                        #endregion

                        #region if per carpenteria
                        try
                        {
                            // MeasurementParts in this section prices Value row 15; the same name
                            // under ProcessCostQuantity prices Morfo row 9.
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "MeasurementParts")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 15)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                        #endregion

                        #region if per torniture

                        try
                        {
                            // Cutting prices any row with Codice 11, so both Tornitura's Cutting
                            // and Carpenteria's CuttingComponents take this cost.
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "Cutting")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 11)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }

                        try
                        {
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "Machining_with_machine_tool")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 14)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }


                        try
                        {
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == "Deburring_Cleaning")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 16)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }

                        try
                        {
                            // The lathes 1 (CNC, 250) and 2 (CNC, 250, motorized) take the
                            // configuration's hourly costs.
                            string nomeTornio = nodeProcessHourlyCost.Attributes["name"].Value.ToString();
                            // Any other name gives 0, which matches no lathe, so lathes 3 to 6
                            // keep their built-in costs.
                            int codiceTornio = nomeTornio == "LatheCNC250" ? 1 : nomeTornio == "LatheCNC250Motorized" ? 2 : 0;
                            foreach (Tornio torno in Observable_listaTorni)
                            {
                                if (codiceTornio > 0 && torno.Codice == codiceTornio)
                                {
                                    torno.CostoOrario = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    break;
                                }
                            }
                        }
                        catch { }
                        #endregion
                    }
                }
                #endregion

                #region Lettura xml parte 3
                if (node.Name == "General")
                {
                    foreach (System.Xml.XmlNode nodeGeneral in node.ChildNodes)
                    {
                        if (nodeGeneral.Name == "Markups")
                        {
                            foreach (System.Xml.XmlNode nodeGeneralMarkups in nodeGeneral.ChildNodes)
                            {
                                if (nodeGeneralMarkups.Name == "Markup")
                                {
                                    try
                                    {
                                        // Ids 1 to 3 map to markup rows 0 to 2 and other ids are
                                        // ignored; unlike the cost entries, a failure here is
                                        // shown in a message box.
                                        if (nodeGeneralMarkups.Attributes["id"].Value.ToString() == "1")
                                        {
                                            Observable_Markup[0].percentuale = Convert.ToDouble(nodeGeneralMarkups.Attributes["value"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                        if (nodeGeneralMarkups.Attributes["id"].Value.ToString() == "2")
                                        {
                                            Observable_Markup[1].percentuale = Convert.ToDouble(nodeGeneralMarkups.Attributes["value"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                        if (nodeGeneralMarkups.Attributes["id"].Value.ToString() == "3")
                                        {
                                            Observable_Markup[2].percentuale = Convert.ToDouble(nodeGeneralMarkups.Attributes["value"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.MessageBox.Show(ex.Message);
                                    }


                                }
                            }
                        }
                    }
                }

                #endregion

                #region Torna a lettura xml parte 1
                if (node.Name == "ProcessCostWeight")
                {
                    foreach (System.Xml.XmlNode nodeProcessHourlyCostWeight in node.ChildNodes)
                    {
                        try
                        {
                            // Per-kilogram costs come from the weightcost attribute into the Morfo
                            // CostoStandard of rows 10 and 17. Names are compared with ==, so they
                            // must match the file exactly, case included.
                            if (nodeProcessHourlyCostWeight.Attributes["name"].Value.ToString() == "DecappaggioKg")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 10)
                                    {
                                        lav.RecordP22_Lavorazione_Morfo.CostoStandard = Convert.ToDouble(nodeProcessHourlyCostWeight.Attributes["weightcost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            if (nodeProcessHourlyCostWeight.Attributes["name"].Value.ToString() == "Satin_finishKg")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 17)
                                    {
                                        lav.RecordP22_Lavorazione_Morfo.CostoStandard = Convert.ToDouble(nodeProcessHourlyCostWeight.Attributes["weightcost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                #endregion

                #region Lettura xml parte 4
                if (node.Name == "ProcessCostQuantity")
                {
                    foreach (System.Xml.XmlNode nodeProcessHourlyCostWeight in node.ChildNodes)
                    {
                        try
                        {
                            if (nodeProcessHourlyCostWeight.Attributes["name"].Value.ToString() == "CuttingComponents")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 11)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }

                        try
                        {
                            // quantitycost sets the Morfo standard cost of row 9, replacing the
                            // 1.0 ImpostaDati gives it.
                            if (nodeProcessHourlyCostWeight.Attributes["name"].Value.ToString() == "MeasurementParts")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 9)
                                    {
                                        lav.RecordP22_Lavorazione_Morfo.CostoStandard = Convert.ToDouble(nodeProcessHourlyCostWeight.Attributes["quantitycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }

                        try
                        {
                            if (nodeProcessHourlyCostWeight.Attributes["name"].Value.ToString() == "StaffaggioPuntaturaComponents")
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 12)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Rereads the welding and StaffaggioPuntatura hourly costs for one process, tipoSaldatura
        /// being the suffix CalcolaDistinta picks from the material. It looks for WeldingProcess
        /// plus suffix, for rows 4 and 13, and StaffaggioPuntatura plus suffix, for rows 3 and 12;
        /// a name not found, or one that fails to parse, falls back to the unsuffixed entry. With
        /// "MIGMAG" it tries WeldingProcessMIGMAG first, then WeldingProcess. It reads the file on
        /// every carpentry recompute that has a material.
        /// </summary>
        private void LeggiFileDBXml_Saldatura(string tipoSaldatura)
        {
            string nomeWeldingProcess = "WeldingProcess" + tipoSaldatura;
            string nomeStaffaggioPuntatura = "StaffaggioPuntatura" + tipoSaldatura;
            bool trovatoWeld = false;
            bool trovatoStaff = false;

            #region Blocco per la leggittura del file xml

            string workingFolderApp = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string workingFolderDatiCondivisi = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

            string myPath = workingFolderDatiCondivisi;

            string mystring = System.IO.Path.Combine(myPath, "Bralarex");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }
            mystring = System.IO.Path.Combine(mystring, "Brinelio");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }
            mystring = System.IO.Path.Combine(mystring, "data");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }


            // Same file and folders as LeggiFileDBXml; a failed load shows a message and leaves
            // every cost unchanged.
            string fileNameDB = System.IO.Path.Combine(mystring, "db_TALBETRO.xml");

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileNameDB);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

            System.Xml.XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                return;
            }
            // Here too the DecimalSeparator node must precede ProcessHourlyCost in the file to
            // apply.
            char carDecimale = ',';
            System.Globalization.CultureInfo ciTemp = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            System.Globalization.NumberFormatInfo nfi = ciTemp.NumberFormat;
            char carDecimaleConvertitore = Convert.ToChar(nfi.NumberDecimalSeparator);

            foreach (System.Xml.XmlNode node in root.ChildNodes)
            {
                if (node.Name == "DecimalSeparator")
                {
                    try
                    {
                        carDecimale = Convert.ToChar(node.Attributes["value"].Value);
                    }
                    catch
                    {
                        carDecimale = ',';
                    }
                }
                if (node.Name == "ProcessHourlyCost")
                {
                    foreach (System.Xml.XmlNode nodeProcessHourlyCost in node.ChildNodes)
                    {
                        try
                        {
                            // Both suffixed entries are looked for in one pass, which stops once
                            // both have been found.
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == nomeWeldingProcess)
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 4)
                                    {
                                        // As in LeggiFileDBXml, the file's separator is swapped for
                                        // the current culture's. If it does not parse, the empty
                                        // catch leaves the rows with the cost read earlier.
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }
                                    if (lav.Codice == 13)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }
                                }
                                // The flag is set only after every row was written, so a failed
                                // conversion skips it and the unsuffixed entry is tried below.
                                trovatoWeld = true;
                                if (trovatoStaff)
                                {
                                    break;
                                }
                            }

                        }
                        catch { }

                        try
                        {
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == nomeStaffaggioPuntatura)
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 3)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }
                                    if (lav.Codice == 12)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }
                                }
                                trovatoStaff = true;
                                if (trovatoWeld)
                                {
                                    break;
                                }
                            }

                        }
                        catch { }
                    }
                    // Fallback to the unsuffixed entry; the first match ends the search.
                    if (!trovatoWeld)
                    {
                        nomeWeldingProcess = "WeldingProcess";
                        foreach (System.Xml.XmlNode nodeProcessHourlyCost in node.ChildNodes)
                        {
                            try
                            {
                                if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == nomeWeldingProcess)
                                {
                                    foreach (LavorazioneP22 lav in Observable_ciclo)
                                    {
                                        if (lav.Codice == 4)
                                        {
                                            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                        if (lav.Codice == 13)
                                        {
                                            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                    }
                                    break;
                                }

                            }
                            catch { }
                        }

                    }

                    if (!trovatoStaff)
                    {
                        nomeStaffaggioPuntatura = "StaffaggioPuntatura";
                        foreach (System.Xml.XmlNode nodeProcessHourlyCost in node.ChildNodes)
                        {
                            try
                            {
                                if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == nomeStaffaggioPuntatura)
                                {
                                    foreach (LavorazioneP22 lav in Observable_ciclo)
                                    {
                                        if (lav.Codice == 3)
                                        {
                                            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                        if (lav.Codice == 12)
                                        {
                                            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                    }
                                    break;
                                }

                            }
                            catch { }
                        }

                    }
                }
            }
            #endregion

        }

        /// <summary>
        /// Same pattern for laser cutting: LaserCutting plus the suffix ("Oxygen" or "Azote" from
        /// CalcolaDistinta) sets the hourly cost of row 1, otherwise the plain LaserCutting entry
        /// does. A failed conversion leaves trovato false, so it also falls back to the plain
        /// entry.
        /// </summary>
        private void LeggiFileDBXml_TaglioLaser(string tipoLaser)
        {
            string nomeLaser = "LaserCutting" + tipoLaser;

            bool trovato = false;

            #region Blocco per la leggittura del file xml

            string workingFolderApp = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string workingFolderDatiCondivisi = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

            string myPath = workingFolderDatiCondivisi;

            string mystring = System.IO.Path.Combine(myPath, "Bralarex");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }
            mystring = System.IO.Path.Combine(mystring, "Brinelio");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }
            mystring = System.IO.Path.Combine(mystring, "data");
            if (!System.IO.Directory.Exists(mystring))
            {
                System.IO.Directory.CreateDirectory(mystring);
            }


            string fileNameDB = System.IO.Path.Combine(mystring, "db_TALBETRO.xml");

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileNameDB);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

            System.Xml.XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                return;
            }
            char carDecimale = ',';
            System.Globalization.CultureInfo ciTemp = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            System.Globalization.NumberFormatInfo nfi = ciTemp.NumberFormat;
            char carDecimaleConvertitore = Convert.ToChar(nfi.NumberDecimalSeparator);

            foreach (System.Xml.XmlNode node in root.ChildNodes)
            {
                if (node.Name == "DecimalSeparator")
                {
                    try
                    {
                        carDecimale = Convert.ToChar(node.Attributes["value"].Value);
                    }
                    catch
                    {
                        carDecimale = ',';
                    }
                }
                if (node.Name == "ProcessHourlyCost")
                {
                    foreach (System.Xml.XmlNode nodeProcessHourlyCost in node.ChildNodes)
                    {
                        try
                        {
                            // On a match every row with Codice 1 is written and the search stops.
                            if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == nomeLaser)
                            {
                                foreach (LavorazioneP22 lav in Observable_ciclo)
                                {
                                    if (lav.Codice == 1)
                                    {
                                        lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                    }
                                }
                                trovato = true;
                                break;
                            }

                        }
                        catch { }
                    }

                    // Only when no suffixed entry succeeded is the plain name tried.
                    if (!trovato)
                    {
                        nomeLaser = "LaserCutting";
                        foreach (System.Xml.XmlNode nodeProcessHourlyCost in node.ChildNodes)
                        {
                            try
                            {
                                if (nodeProcessHourlyCost.Attributes["name"].Value.ToString() == nomeLaser)
                                {
                                    foreach (LavorazioneP22 lav in Observable_ciclo)
                                    {
                                        if (lav.Codice == 1)
                                        {
                                            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = Convert.ToDouble(nodeProcessHourlyCost.Attributes["hourlycost"].Value.ToString().Trim().Replace(carDecimale, carDecimaleConvertitore));
                                        }
                                    }
                                    break;
                                }

                            }
                            catch { }
                        }

                    }

                }
            }
            #endregion
        }

        /// <summary>
        /// Metodo per tradurre
        /// </summary>
        public void Traduci()
        {
            // Sets page titles, labels and button texts from the resource vocabulary for the
            // current UI culture, asks each child control to translate itself, then refreshes the
            // text of the summary, inspection and wiring rows.
            IntroPage.Title = Bralarex.Risorse.Vocabolario.GettingStarted;
            PaginaComponenti.Title = Bralarex.Risorse.Vocabolario.BillOfMaterials;
            PaginaDatiAggiuntiviCarpenteria.Title = Bralarex.Risorse.Vocabolario.AdditionalData;
            PaginaDatiAggiuntiviCarpenteriaPesante.Title = Bralarex.Risorse.Vocabolario.AdditionalData;
            PaginaDatiAggiuntiviTornituraAPeso.Title = Bralarex.Risorse.Vocabolario.AdditionalData;
            PaginaMorfologiaMeccanica.Title = Bralarex.Risorse.Vocabolario.Material;
            PaginaMorfologiaMeccanica2.Title = Bralarex.Risorse.Vocabolario.Material;
            PaginaCiclo.Title = Bralarex.Risorse.Vocabolario.ProductionCycle;
            LastPage.Title = Bralarex.Risorse.Vocabolario.Result;
            PaginaDistintaBaseCablaggio.Title = Bralarex.Risorse.Vocabolario.BillOfMaterials;


            lblFinale_Articolo1.Text = Bralarex.Risorse.Vocabolario.Item;
            lblFinale_Descrizione1.Text = Bralarex.Risorse.Vocabolario.Description;
            lblFinale_Quantita1.Text = Bralarex.Risorse.Vocabolario.Qty;
            lblNote.Content = Bralarex.Risorse.Vocabolario.Comments;
            lblPrezzoCliente.Content = Bralarex.Risorse.Vocabolario.PriceForCustomer;


            // TraduciDatabase runs here too, so cycle and material texts follow the culture; in
            // the constructor it finds no cycle rows yet.
            TraduciDatabase();

            P24Header1.Traduci();
            GrigliaDistintaBase.Traduci();
            GrigliaCiclo.Traduci();
            P24Carpenteria11.Traduci();
            PannelMorfologiaMeccanica1.Traduci();
            PannelMorfologiaMeccanicaTornituraAPeso1.Traduci();
            P24Carpenteria1Pesante1.Traduci();
            P24TornituraAPeso1.Traduci();
            RiepilogoMateriale1.Traduci();
            Griglia_Output.Traduci();
            panneloMarkup.Traduci();
            GrigliaDistintaBaseCablaggio.Traduci();

            myWizard.NextButtonContent = Bralarex.Risorse.Vocabolario.Next;
            myWizard.BackButtonContent = Bralarex.Risorse.Vocabolario.Previous;
            // Finish and Help both show New, yet only the Help handler clears the inputs.
            myWizard.FinishButtonContent = Bralarex.Risorse.Vocabolario.New;
            myWizard.HelpButtonContent = Bralarex.Risorse.Vocabolario.New;


            if (Observable_riepilogoCiclo != null)
            {
                if (Observable_riepilogoCiclo.Count > 0)
                {
                    foreach (ValoreCiclo val in Observable_riepilogoCiclo)
                    {
                        // Each row's fixed English key is looked up, so ids and values stay
                        // unchanged while only Descrizione changes.
                        val.Descrizione = Bralarex.Risorse.Vocabolario.ResourceManager.GetObject(val.DescrizioneIngleseFissa, Thread.CurrentThread.CurrentUICulture).ToString();
                    }
                }
            }

            if (Observable_QualitàCollaudo != null)
            {
                if (Observable_QualitàCollaudo.Count > 0)
                {
                    foreach (RecordInLingua rec in Observable_QualitàCollaudo)
                    {
                        rec.Refresh();
                    }

                }

            }

            if (Observable_distinta_Plus != null)
            {
                foreach (RecordRigaDBPlus rec in Observable_distinta_Plus)
                {
                    rec.Refresh();
                }
            }
        }

        public void TraduciDatabase()
        {
            #region Database ciclo

            // Sets each cycle row's DescrizioneDefault key by Codice, then looks that key up for
            // the current UI culture; a missing key keeps the current Descrizione. Codes 1, 3 and
            // 5 first get their text directly, and the lookup replaces it when ImpostaDati's key
            // exists. Codes 9 and 15 both become Measurement_parts, and code 11 becomes
            // CuttingComponents whichever type built it.
            if (Observable_ciclo != null)
            {
                if (Observable_ciclo.Count > 0)
                {
                    foreach (LavorazioneP22 ciclo in Observable_ciclo)
                    {
                        if (ciclo.Codice == 1)
                        {
                            ciclo.Descrizione = Bralarex.Risorse.Vocabolario.LaserCutting;
                        }

                        if (ciclo.Codice == 2)
                        {
                            ciclo.DescrizioneDefault = "Bending";
                            ciclo.Descrizione = Bralarex.Risorse.Vocabolario.Bending;
                        }
                        if (ciclo.Codice == 3)
                        {
                            ciclo.Descrizione = Bralarex.Risorse.Vocabolario.StaffaggioPuntatura;
                        }
                        if (ciclo.Codice == 4)
                        {
                            ciclo.DescrizioneDefault = "WeldingProcess";
                            ciclo.Descrizione = Bralarex.Risorse.Vocabolario.WeldingProcess;
                        }
                        if (ciclo.Codice == 5)
                        {
                            ciclo.Descrizione = Bralarex.Risorse.Vocabolario.ManualFinishing;
                        }
                        if (ciclo.Codice == 9)
                        {
                            ciclo.DescrizioneDefault = "Measurement_parts";
                            ciclo.Descrizione = Bralarex.Risorse.Vocabolario.Measurement_parts;
                        }

                        if (ciclo.Codice == 10)
                        {
                            ciclo.DescrizioneDefault = "Decapaggio";
                        }

                        if (ciclo.Codice == 11)
                        {
                            ciclo.DescrizioneDefault = "CuttingComponents";
                        }

                        if (ciclo.Codice == 12)
                        {
                            ciclo.DescrizioneDefault = "StaffaggioPuntaturaComponents";
                        }

                        if (ciclo.Codice == 13)
                        {
                            ciclo.DescrizioneDefault = "WeldingProcessComponents";
                        }

                        if (ciclo.Codice == 14)
                        {
                            ciclo.DescrizioneDefault = "Machining_with_machine_tool";
                        }

                        if (ciclo.Codice == 15)
                        {
                            ciclo.DescrizioneDefault = "Measurement_parts";
                        }

                        if (ciclo.Codice == 16)
                        {
                            ciclo.DescrizioneDefault = "Deburring_Cleaning";
                        }

                        if (ciclo.Codice == 17)
                        {
                            ciclo.DescrizioneDefault = "Satin_finish";
                        }
                        // GetString returns null for a key missing from the resources, and the
                        // fallback keeps the text already shown.
                        ciclo.Descrizione = Bralarex.Risorse.Vocabolario.ResourceManager.GetString(ciclo.DescrizioneDefault, Thread.CurrentThread.CurrentUICulture) ?? ciclo.Descrizione;
                    }
                }
            }

            #endregion

            if (Observable_distinta != null)
            {
                if (Observable_distinta.Count > 0)
                {
                    foreach (ComponenteP22 comp in Observable_distinta)
                    {
                        // Component materials are relabelled by code: 1 Steel, 2 SteelStainless, 3
                        // SteelSatin, 4 Aluminum, 5 SteelRolled, 6 Plastics; any other code keeps
                        // its description.
                        comp._ListaMaterialiDettagli.Traduci();
                        if( comp.MaterialeDettagli.RecordMateriale.Codice == 1)
                        {
                            comp.MaterialeDettagli.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Steel;
                        }
                        if( comp.MaterialeDettagli.RecordMateriale.Codice == 2)
                        {
                            comp.MaterialeDettagli.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
                        }
                        if(comp.MaterialeDettagli.RecordMateriale.Codice == 3)
                        {
                            comp.MaterialeDettagli.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelSatin;
                        }
                        if(comp.MaterialeDettagli.RecordMateriale.Codice == 4)
                        {
                            comp.MaterialeDettagli.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum;
                        }
                        if(comp.MaterialeDettagli.RecordMateriale.Codice == 5)
                        {
                            comp.MaterialeDettagli.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelRolled;
                        }
                        if(comp.MaterialeDettagli.RecordMateriale.Codice == 6)
                        {
                            comp.MaterialeDettagli.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Shows every cycle row's ToString, one per line, in a message box; it does nothing when
        /// there are no cycle rows.
        /// </summary>
        public void ToString_Ciclo()
        {
            if (Observable_ciclo != null)
            {
                if (Observable_ciclo.Count > 0)
                {
                    string tempRiepilogo = "";
                    foreach (LavorazioneP22 lav in Observable_ciclo)
                    {
                        tempRiepilogo += lav.ToString() + Environment.NewLine;
                    }
                    System.Windows.MessageBox.Show(tempRiepilogo);
                }
            }
        }


        /// <summary>
        /// metodo per la visualizzazione del grafico
        /// </summary>
        /// <param name="record"></param>
        private void CreaGrafico(PreventivoTalbetro record)
        {
            // Builds four six-point series, one per cost group, each zero except at its own
            // position: material at 1, cycle at 2, setup at 3 and other costs at 4, matching
            // summary rows 1 to 4. Points 0 and 5 are always 0. Nothing is drawn until the chart
            // control has loaded, and later recomputes refresh it.
            if (Grafico.IsLoaded == true)
            {
                if (CollezioneMaterialeXGrafico != null)
                {
                    // Existing collections are cleared and reused; a new one is made only the
                    // first time.
                    CollezioneMaterialeXGrafico.Clear();
                }
                else
                {
                    CollezioneMaterialeXGrafico = new ObservableCollection<ModelPuntoGrafico>();
                }

                for (int i = 0; i < 6; i++)
                {
                    if (i == 1)
                    {
                        CollezioneMaterialeXGrafico.Add(new ModelPuntoGrafico(i, record.CostoMatPreventivo));
                    }
                    else
                    {
                        CollezioneMaterialeXGrafico.Add(new ModelPuntoGrafico(i, 0));
                    }
                }

                GrafNomeMateriale.PointsSource = CollezioneMaterialeXGrafico;

                if (CollezioneMacchinaXGrafico != null)
                {
                    CollezioneMacchinaXGrafico.Clear();
                }
                else
                {
                    CollezioneMacchinaXGrafico = new ObservableCollection<ModelPuntoGrafico>();
                }

                for (int i = 0; i < 6; i++)
                {
                    if (i == 2)
                    {
                        CollezioneMacchinaXGrafico.Add(new ModelPuntoGrafico(i, record.CostoTempiCDLPreventivo));
                    }
                    else
                    {
                        CollezioneMacchinaXGrafico.Add(new ModelPuntoGrafico(i, 0));
                    }
                }

                GrafNomeLavorazione.PointsSource = CollezioneMacchinaXGrafico;

                if (CollezioneSetupXGrafico != null)
                {
                    CollezioneSetupXGrafico.Clear();
                }
                else
                {
                    CollezioneSetupXGrafico = new ObservableCollection<ModelPuntoGrafico>();
                }

                for (int i = 0; i < 6; i++)
                {
                    if (i == 3)
                    {
                        CollezioneSetupXGrafico.Add(new ModelPuntoGrafico(i, record.CostoOperatoriPreventivo));
                    }
                    else
                    {
                        CollezioneSetupXGrafico.Add(new ModelPuntoGrafico(i, 0));
                    }
                }

                GrafNomeSetup.PointsSource = CollezioneSetupXGrafico;

                if (CollezioneExtraXGrafico != null)
                {
                    CollezioneExtraXGrafico.Clear();
                }
                else
                {
                    CollezioneExtraXGrafico = new ObservableCollection<ModelPuntoGrafico>();
                }

                for (int i = 0; i < 6; i++)
                {
                    if (i == 4)
                    {
                        CollezioneExtraXGrafico.Add(new ModelPuntoGrafico(i, record.CostoLavEsternePreventivo));
                    }
                    else
                    {
                        CollezioneExtraXGrafico.Add(new ModelPuntoGrafico(i, 0));
                    }
                }

                GrafNomeExtra.PointsSource = CollezioneExtraXGrafico;
            }


        }

        private void GeneraDatiGrafico(int LunghezzaSerie, int PosizioneValore, double valore, ObservableCollection<ModelPuntoGrafico> col)
        {
            if (col != null)
            {
                col.Clear();
            }
            else
            {
                col = new ObservableCollection<ModelPuntoGrafico>();
            }

            for (int i = 0; i < LunghezzaSerie-1; i++)
            {
                if (i != PosizioneValore)
                {
                    col.Add(new ModelPuntoGrafico(i, valore));
                }
                else
                {
                    col.Add(new ModelPuntoGrafico(i, 0));
                }
            }
        }

    }
}
