/*
 * Shows and totals a WPF bill of materials, one row per component, with a summary panel of total
 * cost, weight and area. At construction, material costs are read from an XML file in the common
 * application data folder and merged into the material list that feeds the material pickers. Once
 * loaded, grid edits, row deletions, collection changes, waste edits and markup updates from the
 * summary panel all end in CalcolaDistinta, which sums the rows and writes the totals to the
 * panel. In Laser mode one material and one waste percentage chosen above the grid are pushed onto
 * every row, replacing the per-row material column.
 */
#pragma warning disable CS1591

namespace Bralarex.Talbetro.Controls
{
    using ValtaVio;
    using ValtaVio.Tabelle;
    using Bralarex.Risorse;
    using Quotaci.Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.IO;
    using System.Xml;
    using System.Linq;

    /// <summary>
    /// Logica di interazione per DistintaBaseP22.xaml
    /// </summary>
    public partial class DistintaBaseP22 : UserControl
    {
		
		/// <summary>
		/// Decides the layout in Impostazioni, so it must be set before the grid's Loaded event
		/// fires.
		/// </summary>
		public ValtaVio.Tabelle.TipoPreventivoTalbetro tipoDistinta {get; set;}
		
		/// <summary>
		/// Must be assigned before the grid loads: DataGrid_Loaded binds it and subscribes to its
		/// CollectionChanged event.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<ComponenteP22> Observable_distinta {get; set;}
		
		public SottoFamiglieMateriali listaMateriali {get; set;}
		private bool EditCommited = false;
		
		/// <summary>
		/// Registered under the name "mySfrido" and read and written only through the mySfrido
		/// property, with a default of 0.0.
		/// </summary>
		public static readonly DependencyProperty myTextProperty = DependencyProperty.Register("mySfrido", typeof(double), typeof(DistintaBaseP22), new PropertyMetadata(0.0));
		
		/// <summary>
		/// Set from the main material combo and copied onto every row in Laser mode.
		/// </summary>
		public ValtaVio.Tabelle.RecordMaterialeDettagli materialePredefinito {get;set;}
		
		/// <summary>
		/// Stored in the summary panel, so CalcolaDistinta reads the same value the panel shows.
		/// </summary>
		public double myRicaricaMateriale {
			get {return RiepilogoMateriale1.myRicarica;}
			set {RiepilogoMateriale1.myRicarica = value;}
		}
		
		public double mySfrido {
			get {return (double)this.GetValue(myTextProperty);}
			set {this.SetValue(myTextProperty, value);}
		}
		
		public static readonly DependencyProperty CurrentDBProperty = DependencyProperty.Register("CurrentDatabase", typeof(MekDBContext_NODB), typeof(DistintaBaseP22), new PropertyMetadata(null));
        /// <summary>
        /// Get or set the right database on this user control with the right traslation for <see cref="Risorse.Vocabolario"/>, depending by the current language.
        /// </summary>
        public MekDBContext_NODB CurrentDatabase
        {
            get
            {
                return (MekDBContext_NODB)this.GetValue(CurrentDBProperty);
            }

            set
            {
                // Only assignments through this CLR setter reach the summary panel; a binding that
                // sets the dependency property directly does not call this code.
                this.SetValue(CurrentDBProperty, value);
                RiepilogoMateriale1.CurrentDatabase = value;
          
            }
        }
		
		
		
        public static void OnCurrentOrderPropertyChanged(DependencyObject Sender, DependencyPropertyChangedEventArgs e)
        {
            
        }
        public DistintaBaseP22()
        {
            // The named XAML elements used below exist only after this call.
            this.InitializeComponent();
			
			listaMateriali = new SottoFamiglieMateriali();
			if (this != null)
			{ 
			  // Material costs are merged into listaMateriali before it becomes the combo's
			  // source.
			  CaricaFieXml();
			}
			ComboMaterialePrincipale.ItemsSource = listaMateriali;
			tipoDistinta = TipoPreventivoTalbetro.Normal;
			// XAML bindings on this control resolve against its own properties.
			this.DataContext = this;
			mySfrido = 0;
        }
		
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {

            // Laser-specific visibility is applied here rather than in the constructor, so a
            // tipoDistinta set after construction still takes effect.
            Impostazioni();
			GrigliaComponenti1.ItemsSource = Observable_distinta;

            Observable_distinta.CollectionChanged += Observable_distinta_CollectionChanged;
            // Markup changes made in the summary panel trigger a full recalculation, so the cost
            // total reflects the new percentage.
            RiepilogoMateriale1.eseguitoAggiornamentoMarkup += RiepilogoMateriale1_eseguitoAggiornamentoMarkup;
			Traduci();
        }

        private void RiepilogoMateriale1_eseguitoAggiornamentoMarkup(object sender, EventArgs e)
        {
            CalcolaDistinta();
        }

        public void Impostazioni()
        {
            // Visibility is reset to the Normal layout first, and the Laser block below then
            // overrides it.
            ColSviluppoTaglioLaser.Visibility = System.Windows.Visibility.Hidden;
            labelSelezionaIlMateriale.Visibility = System.Windows.Visibility.Hidden;
            ComboMaterialePrincipale.Visibility = System.Windows.Visibility.Hidden;
            GrigliaComponenti1.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
            TemplateColMateriale.Visibility = System.Windows.Visibility.Visible;
            if (tipoDistinta == TipoPreventivoTalbetro.Laser)
            {
                ColSviluppoTaglioLaser.Visibility = System.Windows.Visibility.Visible;
                labelSelezionaIlMateriale.Visibility = System.Windows.Visibility.Visible;
                ComboMaterialePrincipale.Visibility = System.Windows.Visibility.Visible;
                TemplateColMateriale.Visibility = System.Windows.Visibility.Collapsed;
                ColSfrido.Visibility = System.Windows.Visibility.Collapsed;
                GrigliaComponenti1.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;

            }

            if (tipoDistinta == TipoPreventivoTalbetro.Laser)
            {
                // In Laser mode the main combo offers only materials whose geometry code is 2,
                // sorted by description.
                ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == 2).OrderBy(m => m.Descrizione).ToList();
            }

        }

		/// <summary>
		/// Runs on every add, remove or clear of rows, then recalculates the totals.
		/// </summary>
		private void Observable_distinta_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
		
		  
			if (materialePredefinito!=null)
			{
				// SE tipo di distinta laser e combolist non a vuoto aggiorno i tipi di materiali di tutti i componenti
				if (tipoDistinta==TipoPreventivoTalbetro.Laser && materialePredefinito!=null)
				{
				 // Because this runs on every change, a newly added row also receives the shared
				 // material and waste percentage.
				 foreach (ComponenteP22 item in Observable_distinta)
				 {
					 item.MaterialeDettagli = materialePredefinito;
					 item.Sfrido = mySfrido;
				 }
				}
				
			}
			
		  CalcolaDistinta();
		}


        private void MyDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            CalcolaDistinta();

        }

        private void GrigliaComponenti1_CurrentCellChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ricalcola tutto.
        /// </summary>
        public void CalcolaDistinta()
        {
            // Running totals for gross weight, material cost and area.
            double tp = 0;
            double tc = 0;
            double ta = 0;
            if (this.Observable_distinta != null && this.Observable_distinta.Count > 0)
            {
                // Iterates over a ToList copy of the rows, not the live collection.
                foreach (ComponenteP22 item in this.Observable_distinta.ToList<ComponenteP22>())
                {
                    tp += item.PesoLordo;
                    tc += item.CostoMateriale;
                    ta += item.Area1;
                }
            }

            double myric = RiepilogoMateriale1.myRicarica;
            // Markup is a percentage applied to the summed cost only: a 100 cost with a 20 markup
            // gives 100 × 1.2 = 120; weight and area are not marked up.
            tc = tc * (1 + myric / 100);
            // All three totals are rounded to two decimals before they are shown.
            RiepilogoMateriale1.CostoTotale = Math.Round(tc, 2);
            RiepilogoMateriale1.PesoTotale = Math.Round(tp, 2);
            RiepilogoMateriale1.AreaTotale = Math.Round(ta, 2);

        }

        /// <summary>
        /// The row is committed before recalculating, so the edited cell value counts in the
        /// totals.
        /// </summary>
        private void GrigliaComponenti1_CellEditEnding(object snder, DataGridCellEditEndingEventArgs e)
        {
            CommitEdit();
            CalcolaDistinta();
        }
        private void CommitEdit()
        {
            // Guard against re-entry: committing the row can raise CellEditEnding again, which
            // would call this method recursively.
            if (EditCommited == false)
            {
                EditCommited = true;
                this.GrigliaComponenti1.CommitEdit(DataGridEditingUnit.Row, true);
                EditCommited = false;
            }
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // With two or more rows the current row is removed; removing it raises
            // CollectionChanged, which recalculates as well.
            if (this.Observable_distinta.Count > 1)
            {
                ComponenteP22 td = (ComponenteP22)GrigliaComponenti1.CurrentItem;
                // With no current row nothing is removed, but the totals are still recalculated.
                if (td != null)
                {
                    Observable_distinta.Remove(td);
                }

                CalcolaDistinta();
            }
            else
            if (this.Observable_distinta.Count == 1)
            {
                // The last row is never removed by this handler: its dimensions, bends, laser cut
                // length and quantity are zeroed instead, so the grid keeps one row.
                Observable_distinta[0].DimX = 0;
                Observable_distinta[0].DimY = 0;
                Observable_distinta[0].DimZ = 0;
                Observable_distinta[0].NumeroPieghe = 0;
                Observable_distinta[0].SviluppoTaglioLaser = 0;
                Observable_distinta[0].Qty = 0;
                CalcolaDistinta();
            }
        }

        /// <summary>
        /// Per-row material picker: the chosen record is assigned to the grid's current row, not to
        /// the row the combo belongs to.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            ComponenteP22 td = (ComponenteP22)GrigliaComponenti1.CurrentItem;
            RecordMaterialeDettagli record = (RecordMaterialeDettagli)cb.SelectedItem;
            if (td != null && record != null)
            {
                td.MaterialeDettagli = record;

            }
            CalcolaDistinta();
        }

        private void GrigliaComponenti1_AddingNewItem(object sender, EventArgs e)
        {

        }

        private void ComboMaterialePrincipale_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (CurrentDatabase==null)
            {
                // Creates a default context when none has been supplied.
                CurrentDatabase = new MekDBContext_NODB();
            }
            
            // A null selection, as set by DefaultInizio, leaves materialePredefinito and all rows
            // unchanged.
            RecordMaterialeDettagli record = (RecordMaterialeDettagli)ComboMaterialePrincipale.SelectedValue;
            if (record!=null)
            {
                materialePredefinito = record;
                if (tipoDistinta ==TipoPreventivoTalbetro.Laser)
                {    
                  
                  lblPesoSpecificoGenerale.Visibility = System.Windows.Visibility.Visible;  
                  // The specific weight and cost per weight of the chosen material appear above
                  // the grid.
                  lblPesoSpecificoGenerale_Valore.Content = record.PesoSpecifico;
                  lblCostoPesoGenerale.Visibility = System.Windows.Visibility.Visible;  
                  lblCostoPesoGenerale_Valore.Content = record.Costo;
                    if (Observable_distinta != null && Observable_distinta.Count > 0)
                    {
                        // Every existing row takes the new material; rows added later get it from
                        // the CollectionChanged handler.
                        foreach (ComponenteP22 item in this.Observable_distinta)
                        {
                            item.MaterialeDettagli = record;
                        }
                        // Redraws the grid so each row shows its replaced material.
                        GrigliaComponenti1.Items.Refresh();
                    }
                }
                CalcolaDistinta();
       
            }

        }
        
		/// <summary>
		/// Builds one line per row from each component's ToString and shows them in a message box;
		/// nothing is shown for an empty list.
		/// </summary>
		public void ToString()
		{
			if(Observable_distinta!=null && Observable_distinta.Count > 0 )
			{ string t="";
			    foreach (ComponenteP22 item in this.Observable_distinta)
			    {
				  t = t + item.ToString() +  System.Environment.NewLine;
				}
				MessageBox.Show(t);
			}
			
		}

        public void Traduci()
        {
			// The cost labels include the currency code of the database's default currency, so
			// they are translated only once a database is set.
			if (CurrentDatabase!=null)
			{
			  ColCosto.Header = Bralarex.Risorse.Vocabolario.CostKg + Environment.NewLine + "(" + CurrentDatabase.ValutaDefault.CURRCODE3 + ")";
			  lblCostoPesoGenerale.Content = Bralarex.Risorse.Vocabolario.CostKg + " (" + CurrentDatabase.ValutaDefault.CURRCODE3 + ")";	
			}

            ColAltezza.Header = Bralarex.Risorse.Vocabolario.Height + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";
            ColLarghezza.Header = Bralarex.Risorse.Vocabolario.Width + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";
            ColSpessore.Header = Bralarex.Risorse.Vocabolario.thickness + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";
            ColSviluppoTaglioLaser.Header = Bralarex.Risorse.Vocabolario.length_of_the_laser_cutting + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";
			labelDefinisciDimensioni.Text = Bralarex.Risorse.Vocabolario.BillOfMaterialSelect;
            TemplateColMateriale.Header = Bralarex.Risorse.Vocabolario.Material;
            ColQty.Header = Bralarex.Risorse.Vocabolario.Qty;
            TemplateColNumeroPieghe.Header = Bralarex.Risorse.Vocabolario.BendsNumber;
            ColPesoLordo.Header = Bralarex.Risorse.Vocabolario.weight;
            // This later assignment replaces the header set above with one that has no millimetre
            // unit.
            ColSviluppoTaglioLaser.Header = Bralarex.Risorse.Vocabolario.length_of_the_laser_cutting;
			labelSelezionaIlMateriale.Text = Bralarex.Risorse.Vocabolario.MaterialSelect;
			lblPesoSpecificoGenerale.Content = Bralarex.Risorse.Vocabolario.SpecificWeight;
			ColArea.Header = "Area" + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Squaremeter + ")";
			ColSfrido.Header = Bralarex.Risorse.Vocabolario.Waste+ "(%)";
			lblSfridoGenerale.Text = Bralarex.Risorse.Vocabolario.Waste + "(%)";
			// The summary panel and the material list are translated along with the control's own
			// labels.
			RiepilogoMateriale1.Traduci();
			if (listaMateriali!=null)
			{
				listaMateriali.Traduci();
			}
        }

        public void DefaultInizio()
        {
            // Clearing raises CollectionChanged, which recalculates the totals over an empty list.
            Observable_distinta.Clear();
            RiepilogoMateriale1.DefaultInizio();
			// A null selection is ignored by ComboMaterialePrincipale_SelectionChanged, so the row
			// materials are left as they were.
			ComboMaterialePrincipale.SelectedValue = null;
			lblPesoSpecificoGenerale_Valore.Content = 0;
		    lblCostoPesoGenerale_Valore.Content = 0;
			
        }

        private void txtSfrido_TextChanged(object sender, TextChangedEventArgs e)
        {
			double mysfrido = 0;
			// An empty box, or text that does not parse under the current culture, gives 0: "5"
			// gives 5, "abc" gives 0.
			if(txtSfrido.Text.Trim().Length>0)
			{ 
			   double.TryParse(txtSfrido.Text.Trim(), out mysfrido);
			}
			
			mySfrido = mysfrido;
			
			if(Observable_distinta!=null)
            {
                foreach(ComponenteP22 item in Observable_distinta)
                {
					// The waste percentage replaces any per-row value on every component.
					item.Sfrido = mysfrido;
				}
				
				// Runs only when rows exist; with no collection the new value is still stored in
				// mySfrido.
				CalcolaDistinta();
            }
        }
		
		
        /// <summary>
        /// Caricamento file XML mi legge i dati da db_material_TALBETRO.xml e li converte in una lista
        /// </summary>
        public void CaricaFieXml()
        {
            string appDataRoaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string appDataCommonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);


                // stessa directory dei programmi Bralarex
                if (this != null)
                {
                        // Builds the folder path Bralarex\Brinelio\data under the common
                        // application data folder, creating each missing level.
                        string mydir = appDataCommonApplicationData;
                        string myDirBralarex = System.IO.Path.Combine(mydir, "Bralarex");
                        if (!System.IO.Directory.Exists(myDirBralarex))
                        {
                            System.IO.Directory.CreateDirectory(myDirBralarex);
                        }

                        myDirBralarex = System.IO.Path.Combine(myDirBralarex, "Brinelio");
                        if (!System.IO.Directory.Exists(myDirBralarex))
                        {
                            System.IO.Directory.CreateDirectory(myDirBralarex);
                        }

                        myDirBralarex = System.IO.Path.Combine(myDirBralarex, "data");
                        if (!System.IO.Directory.Exists(myDirBralarex))
                        {
                            System.IO.Directory.CreateDirectory(myDirBralarex);
                        }

                        // Lettura file di configurazione XML di tabella database DI MATERIALE.
                        string FileXml = System.IO.Path.Combine(myDirBralarex, "db_material_TALBETRO.xml");
						
						// Any exception thrown while reading the file, including one from a failed
						// XML load, is dropped here, and the material list keeps its current
						// costs.
						try
						{
                        if (System.IO.File.Exists(FileXml))
                        {
                            LeggiFileConfigXml(FileXml);
                        }
						}
						catch
						{
							
						}
						finally{}

                }
        }

        /// <summary>
        /// It reads information from xml file and loads information in listaMateriali List.
        /// </summary>
        /// <param name="nomefile">It is the name of xml file to be read.</param>
        public virtual void LeggiFileConfigXml(string nomefile)
        {
           

            System.Xml.XmlDocument myxml = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            myxml.XmlResolver = null;

            
            try
            {
                // If loading fails, DocumentElement below is null and reading its ChildNodes
                // throws back to the caller.
                myxml.Load(nomefile);
            }
            catch (Exception)
            {
            }
           
            XmlElement radice = myxml.DocumentElement;
            List<RecordMaterialeDettagli> listCosti = new List<RecordMaterialeDettagli>();
			// carattere di separazione decimali standard
            char sepDecimal = ',';
            NumberFormatInfo nfi = new CultureInfo(CultureInfo.CurrentCulture.Name).NumberFormat;

            char sepDecimaleRegionale = Convert.ToChar(nfi.NumberDecimalSeparator);
			
			string myCodice="";
			int codMateriale = 0;
			int codGeometria = 0;
			int codtotal = 0;
			string mytext = "";
			
			RecordMaterialeDettagli st = null;
 
            // leggo tutti figli di root di XML: solo quelli di materials (vedi oltre) interessano.
           
			foreach (XmlNode node in radice.ChildNodes)
            {
                if (node.Name == ("Application"))
                {
                    // leggo informazioni sul gestionale che ha fatto il salvataggio del documento xml. La lascio pronta per eventuale lettura ma in realtà non la uso.
                       
                }
                else
                if (node.Name == ("DecimalSeparator"))
                {
                    try
                    {
                        // Convert.ToChar needs a string of exactly one character; any other value,
                        // or a missing attribute, falls back to a comma.
                        sepDecimal = Convert.ToChar(node.Attributes["value"].Value);
                    }
                    catch
                    {
                        sepDecimal = ',';
                    }

                }
                else
                if (node.Name == "Materials")
                {
                    // leggo tutti figli del nodo attuale. Tutti i nodi di tipo materiale
                    foreach (XmlNode itemMateriali in node.ChildNodes)
                    {
						myCodice="";
						
						try
                        {

                          // A material with no name attribute throws here and is skipped silently
                          // by the outer catch.
                          myCodice = itemMateriali.Attributes["name"].Value.ToString();
						  st = new RecordMaterialeDettagli();
                          try
                          {
							// The name is split by position, for example "10521003": "105" − 100
							// gives material 5, "2" gives geometry 2, and "1003" − 1000 gives code
							// 3.
							codMateriale = Convert.ToInt32(myCodice.Substring(0, 3))-100;
							codGeometria = Convert.ToInt32(myCodice.Substring(3, 1));
							codtotal = Convert.ToInt32(myCodice.Substring(4, 4))-1000;
                                
							((RecordCodiceIntero)st.RecordMateriale).Codice = codMateriale;
							((RecordCodiceIntero)st.GeometriaMateriali).Codice = codGeometria;
                            st.Codice =codtotal;

                            mytext = "";
                            // Rewrites the file's decimal separator to the regional one: with a
                            // comma in the file and a regional dot, "12,5" becomes "12.5" and
                            // parses as 12.5.
                            mytext = itemMateriali.Attributes["cost"].Value.ToString().Trim().Replace(sepDecimal, sepDecimaleRegionale);
                            st.Costo= Convert.ToDouble(mytext);
                            // A record is added only when its code and cost both parse; a name
                            // shorter than eight characters, a non-numeric part or a missing cost
                            // shows the error in a message box instead.
                            listCosti.Add(st);
                                
                          }
                          catch (Exception error)
                          {
                            System.Windows.MessageBox.Show(error.Message);
                          }
                        }
                        catch
                        {

                        }



                    }
                    
                }
            }

            
            
            // Costs are merged only when the file gave at least one record and the material list
            // is not empty.
            if (listCosti.Count > 0 && listaMateriali.Count > 0)
            {
               
              
                  double c = 0;
                  
                foreach (RecordMaterialeDettagli item in listaMateriali)
                {
                   c = 0;
                   try
                {   
                   // A material matches when its material, geometry and code numbers all equal
                   // those of a file record; the first match supplies the cost.
                   c = listCosti
                    .Where(m => m.RecordMateriale.Codice == item.RecordMateriale.Codice)
                     .Where(m => m.GeometriaMateriali.Codice == item.GeometriaMateriali.Codice)
                     .Where(m => m.Codice == item.Codice).FirstOrDefault().Costo;
                     // When nothing matches, FirstOrDefault returns null, reading Costo throws,
                     // and the catch leaves the material's existing cost unchanged.
                     item.Costo = c;
                }
                catch
                    {
                        
                    }
                 
                }
            }
        }      
		
    }
}
