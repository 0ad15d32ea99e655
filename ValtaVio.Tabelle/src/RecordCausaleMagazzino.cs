/*
 * Holds one warehouse movement reason keyed by a string code. It carries load, unload and
 * opening-stock type codes, a reversal reason, two opposite reasons and three linked
 * RecordMagazzino objects. The constructors create those three objects and pass empty strings
 * through the setters, so six of the padded properties start as a single space. CaricaDati fills
 * the record by querying TabellaMagazzinoCausali for the row whose TACMCO equals Codice, then
 * copying values from the entry returned by Item(0). CaricaDati does not replace the linked
 * warehouse objects; it only rewrites their Codice, so references a caller already holds stay
 * pointed at the same objects.
 */
using System;

namespace ValtaVio.Tabelle
{
    public class RecordCausaleMagazzino : RecordCodiceStringa
    {
        #region  Dichiarazione Variabili private

            private string sCausaleStorno="";

            /// <summary>
            /// Every constructor creates these three, so they are non-null after construction
            /// unless a caller assigns null through the property.
            /// </summary>
            private RecordMagazzino _RecordMagazzino1;
            private RecordMagazzino _MagazzinoOpposta1;			
            private RecordMagazzino _MagazzinoOpposta2;	
            
            private string sTipoCarico="";
            private string sTipoScarico="";
            private string sTipoGiacenzaInizio="";

            
            private string sCausaleOpposta1="";
            private string sCausaleOpposta2="";
            /// <summary>
            /// Stays 0 unless a caller sets it; neither the constructors nor CaricaDati assign it.
            /// </summary>
            private int iTipoAnagraficoDefault= 0;
            /// <summary>
            /// Unlike the other strings this one is not padded. An empty value is stored as is, and
            /// it keeps its empty initial value until CaricaDati or a caller sets it.
            /// </summary>
            private string sAggiungiCostoUltimo="";
            /// <summary>
            /// Its setter pads empty to a space, but the constructors do not call it, so it reads
            /// as an empty string until set.
            /// </summary>
            private string sTipoValoreFornitore="";

        #endregion		
        #region Property

            public string TipoValoreFornitore
            {
                get {return sTipoValoreFornitore;}
                // An empty string is stored as a single space, so once assigned this property
                // never reads back as empty. A null value fails on the Length check before
                // anything is stored.
                set {
                        if (value.Length == 0)
                        {
                            value = " ";
                        }
                        sTipoValoreFornitore = value;	
                    }
            }   
            public string AggiungiCostoUltimo
            {
                get {return sAggiungiCostoUltimo;}
                set {sAggiungiCostoUltimo = value;}
            }
            public int TipoAnagraficoDefault
            {
                get {return iTipoAnagraficoDefault;}
                set {iTipoAnagraficoDefault = value;}
            }
            
            /// <summary>
            /// Exposes the warehouse object created in the constructor; CaricaDati and the (string,
            /// int) constructor write its Codice rather than replacing the object.
            /// </summary>
            public RecordMagazzino RecordMagazzino1
            {
                get {return _RecordMagazzino1;}
                set {_RecordMagazzino1 = value;}
            }
            public RecordMagazzino MagazzinoOpposta1
            {
                get {return _MagazzinoOpposta1;}
                set {_MagazzinoOpposta1 = value;}
            }
            public RecordMagazzino MagazzinoOpposta2
            {
                get {return _MagazzinoOpposta2;}
                set {_MagazzinoOpposta2 = value;}
            }


            public string CausaleOpposta1
            {
                get {return sCausaleOpposta1;}
                set {
                    if (value.Length == 0)
                    {
                        value = " ";
                    }
                    sCausaleOpposta1 = value;
                    }
            }
            public string CausaleOpposta2
            {
                get {return sCausaleOpposta2;}
                set {
                        if (value.Length == 0)
                        {
                            value = " ";
                        }
                        sCausaleOpposta2 = value;
                    }
            }

            public string CausaleStorno
            {
                get {return sCausaleStorno;}
                set {
                        if (value.Length == 0)
                        {
                            value = " ";
                        }
                        sCausaleStorno = value;
                    }
            }
            public string TipoCarico
            {
                get {return sTipoCarico;}
                set {
                        if (value.Length == 0)
                        {
                            value = " ";
                        }
                        sTipoCarico = value;
                    }
            }
            public string TipoScarico
            {
                get {return sTipoScarico;}
                set {
                        if (value.Length == 0)
                        {
                            value = " ";
                        }
                        sTipoScarico = value;
                    }
            }
            public string TipoGiacenzaInizio
            {
                get {return sTipoGiacenzaInizio;}
                set {
                        if (value.Length == 0)
                        {
                            value = " ";
                        }
                        sTipoGiacenzaInizio = value;
                    }
            }
	
        #endregion	

        #region Costruttore e Distruttore

            /// <summary>
            /// Assigning "" through the properties instead of relying on the field initializers
            /// makes CausaleOpposta1, CausaleOpposta2, CausaleStorno, TipoCarico, TipoScarico and
            /// TipoGiacenzaInizio all read " " after construction.
            /// </summary>
            public RecordCausaleMagazzino()
            {
                _RecordMagazzino1 = new RecordMagazzino();
                _MagazzinoOpposta1 = new RecordMagazzino();
                _MagazzinoOpposta2 = new RecordMagazzino();
                CausaleOpposta1="";
                CausaleOpposta2="";
                CausaleStorno="";
                TipoCarico="";
                TipoScarico="";
                TipoGiacenzaInizio="";
            }

            /// <summary>
            /// Same initial state as the parameterless constructor, with cod handed to the base
            /// class first.
            /// </summary>
            public RecordCausaleMagazzino(string cod)
                : base(cod)
            {
                _RecordMagazzino1 = new RecordMagazzino();
                _MagazzinoOpposta1 = new RecordMagazzino();
                _MagazzinoOpposta2 = new RecordMagazzino();
                CausaleOpposta1="";
                CausaleOpposta2="";
                CausaleStorno="";
                TipoCarico="";
                TipoScarico="";
                TipoGiacenzaInizio="";
            }
            /// <summary>
            /// Chaining to the (string) constructor guarantees _RecordMagazzino1 exists before its
            /// Codice is set. For example, new RecordCausaleMagazzino("V01", 3) yields
            /// RecordMagazzino1.Codice 3.
            /// </summary>
            public RecordCausaleMagazzino(string cod, int magaz): this(cod)
            {
                _RecordMagazzino1.Codice = magaz;
            }
            

        #endregion
        #region Metodi Pubblici
        
            
            /// <summary>
            /// Loads the reason matching Codice into this instance. When no row matches, every
            /// property keeps its current value.
            /// </summary>
            public void CaricaDati()
            {
                TabellaMagazzinoCausali oRecordMagazzinoCausaleColl = new TabellaMagazzinoCausali(this.DatabaseBralarex);
                string sRicercaCausali="TACAM00F.TACMCO = '{0}'";
                // Single quotes in the code are doubled so the value stays inside the SQL literal:
                // a code A'B becomes TACAM00F.TACMCO = 'A''B'. A null Codice is formatted as an
                // empty string, giving TACMCO = ''.
                sRicercaCausali = String.Format(sRicercaCausali, this.Codice == null ? null : this.Codice.Replace("'", "''"));
                string[] criteri = {sRicercaCausali};
                oRecordMagazzinoCausaleColl.CreaCollezione(criteri);
                // Values go through this class's setters, so empty strings are again stored as a
                // single space, except for AggiungiCostoUltimo.
                if (oRecordMagazzinoCausaleColl.Count >0)
                {
                    this.TipoCarico = oRecordMagazzinoCausaleColl.Item(0).TipoCarico;
                    this.TipoScarico = oRecordMagazzinoCausaleColl.Item(0).TipoScarico;
                    this.TipoGiacenzaInizio = oRecordMagazzinoCausaleColl.Item(0).TipoGiacenzaInizio;
                    this.CausaleOpposta1 = oRecordMagazzinoCausaleColl.Item(0).CausaleOpposta1;
                    this.CausaleOpposta2 = oRecordMagazzinoCausaleColl.Item(0).CausaleOpposta2;
                    this.CausaleStorno = oRecordMagazzinoCausaleColl.Item(0).CausaleStorno;
                    // Only the Codice of each linked warehouse is copied; the three
                    // RecordMagazzino objects keep their identity, and their other fields are not
                    // refreshed.
                    this.RecordMagazzino1.Codice = oRecordMagazzinoCausaleColl.Item(0).RecordMagazzino1.Codice;
                    this.MagazzinoOpposta1.Codice = oRecordMagazzinoCausaleColl.Item(0).MagazzinoOpposta1.Codice;
                    this.MagazzinoOpposta2.Codice = oRecordMagazzinoCausaleColl.Item(0).MagazzinoOpposta2.Codice;
                    this.AggiungiCostoUltimo = oRecordMagazzinoCausaleColl.Item(0).AggiungiCostoUltimo;
                    this.TipoValoreFornitore = oRecordMagazzinoCausaleColl.Item(0).TipoValoreFornitore;
                }
            }
        #endregion
    }
}
