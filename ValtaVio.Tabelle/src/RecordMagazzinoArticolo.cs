using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ValtaVio.Utente;

namespace ValtaVio.Tabelle
{
    /// <summary>
	/// Record della tabella Magazzino degli Articoli MAGAZ00F
    /// </summary>
    public class RecordMagazzinoArticolo : RecordBralarex
    {
        #region campi
		private string	_Articolo;
		private string	_DescrizioneArticolo;
		private double	dValCiclo;
		private double	dValDB;
        private string	_UM;
		private int		_Magazzino;
		private string	_DescrizioneMagazzino="";
        private double	dUltimoCosto;
        private int		iDataUltimoCosto;
        private int		iFornitoreUltimoCosto;
        private double	dScortaMinima;

        private double dQtaGiacIniz;
		private double dQtaCarico;
		private double dQtaScarico;

		private double dQtaImpOrdCli;
		private double dValImpOrdCli;
		private double dQtaOrdFor;
		private double dValOrdFor;
        private double dQtaAccanCli;
		private double dValAccanCli;
		private double dQtaOrdPro;
		private double dValOrdPro;
		private double dQtaImpOrdPro;

		private double dDisponibilita;
		private double dGiacenza;
		private double dValore;
		private double dImpegnato;
		private double dOrdinato;
		private double dAccantonato;
		private int		iSegno;
        #endregion
        #region Proprieta
        /// <summary>
		/// Valore dell'articolo in giacenza
		/// </summary>
		public double Valore
		{
			get{ return dValore;}
			set{ dValore=value;}
		}
		/// <summary>
		/// Valore dell'ultimo ciclo di produzione dell'articolo in giacenza
		/// </summary>
		public double ValCiclo
		{
			get{ return dValCiclo;}
			set{ dValCiclo=value;}
		}
		/// <summary>
		/// Valore Data dell'articolo in giacenza
		/// </summary>
		public double ValDB
		{
			get{ return dValDB;}
			set{ dValDB=value;}
		}

		/// <summary>
        /// Identificativo del magazzino al quale si riferiscono i valori
		/// </summary>
		public int Magazzino
		{
			get{return _Magazzino;}
			set{_Magazzino=value;}
		}

		/// <summary>
		/// Codice dell'articolo
		/// </summary>
		public string Articolo
		{
			get{ return _Articolo;}
			set{ _Articolo=value;}
		}
		/// <summary>
		/// Descrizione dell'articolo
		/// </summary>
		public string DescrizioneArticolo
		{
			get{ return _DescrizioneArticolo;}
			set{ _DescrizioneArticolo=value;}
		}
		/// <summary>
		/// Descrizione del magazzino
		/// </summary>
		public string DescrizioneMagazzino
		{
			get{ return _DescrizioneMagazzino;}
			set{ _DescrizioneMagazzino=value;}
		}
		/// <summary>
		/// Unità di misura
		/// </summary>
		public string UM
		{
			get{ return _UM;}
			set{ _UM=value;}
		}
		/// <summary>
        /// Giacenza iniziale del magazzino con quantità reale
		/// </summary>
		public double QtaGiacIniz
		{
			get{ return dQtaGiacIniz;}
			set
			{
				dQtaGiacIniz=value;
				// A negative opening stock is clamped to 0 before the totals are recomputed.
				if(dQtaGiacIniz<0)
					dQtaGiacIniz=0;
				CalcolaValori();
			}
		}
		/// <summary>
        /// Carichi effettuati con movimenti di magazzino con quantità reale
		/// </summary>
		public double QtaCarico
		{
			get{ return dQtaCarico;}
			set
			{
				dQtaCarico=value;
				CalcolaValori();
			}
		}
		/// <summary>
        /// Scarichi effettuati con movimenti di magazzino con quantità reale
		/// </summary>
		public double QtaScarico
		{
			get{ return dQtaScarico;}
			set
			{
				dQtaScarico=value;
				CalcolaValori();
			}
		}
		/// <summary>
		/// Impegnato su ordini clienti con quantità reale
		/// </summary>
		public double QtaImpOrdCli
		{
			get{ return dQtaImpOrdCli;}
			set
			{
				dQtaImpOrdCli=value;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Impegnato su ordini clienti con quantità di prezzo
		/// </summary>
		public double ValImpOrdCli
		{
			get{ return dValImpOrdCli;}
			set
			{
				dValImpOrdCli=value;
				if(dValImpOrdCli<0)
					dValImpOrdCli=0;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Impegnato su ordini fornitori con quantità reale
		/// </summary>
		public double QtaOrdFor
		{
			get{ return dQtaOrdFor;}
			set
			{
				dQtaOrdFor=value;
				// Negative supplier-order quantities are clamped to 0, unlike production orders,
				// which may go negative.
				if(dQtaOrdFor<0)
					dQtaOrdFor=0;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Impegnato su ordini fornitori con quantità di prezzo
		/// </summary>
		public double ValOrdFor
		{
			get{ return dValOrdFor;}
			set
			{
				dValOrdFor=value;
				CalcolaValori();
			}
		}
		/// <summary>
		/// Impegnato su ordini clienti accantonati con quantità reale
		/// </summary>
		public double QtaAccanCli
		{
			get{ return dQtaAccanCli;}
			set
			{
				dQtaAccanCli=value;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Impegnato su ordini clienti accantonati con quantità di prezzo
		/// </summary>
		public double ValAccanCli
		{
			get{ return dValAccanCli;}
			set
			{
				dValAccanCli=value;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Impegnato su ordini di produzione con quantità reale
		/// </summary>
		public double QtaOrdPro
		{
			get{ return dQtaOrdPro;}
			set
			{
				dQtaOrdPro=value;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Impegnato su ordini di produzione con quantità di prezzo
		/// </summary>
		public double ValOrdPro
		{
			get{ return dValOrdPro;}
			set
			{
				dValOrdPro=value;
				CalcolaValori();
			}
		}
        /// <summary>
		/// Segno dell'articolo in quantità per disponibilita
		/// </summary>
		public  int Segno
		{
			get{ return iSegno;}
			set{ iSegno=value;}
		}
        /// <summary>
		/// Impegnato sugli ordini di produzione con quantità reale
		/// </summary>
		public double QtaImpOrdPro
		{
			get{ return dQtaImpOrdPro;}
			set
			{
				dQtaImpOrdPro=value;
				CalcolaValori();
			}
		}

		/// <summary>
		/// Disponibilita in giacenza dell'articolo
		/// </summary>
		public double Disponibilita
		{
			get{ return dDisponibilita;}
			set{ dDisponibilita=value;}
		}
		/// <summary>
		/// Giacenza dell'articolo
		/// </summary>
		public double Giacenza
		{
			get{ return dGiacenza;}
			set{ dGiacenza=value;}
		}
		/// <summary>
		/// Impegnato dell'articolo
		/// </summary>
		public double Impegnato
		{
			get{ return dImpegnato;}
			set{ dImpegnato=value;}
		}
		/// <summary>
		/// Accantonato dell'articolo
		/// </summary>
		public double Accantonato
		{
			get{ return dAccantonato;}
			set{ dAccantonato=value;}
		}
		/// <summary>
		/// Ordinato dell'articolo
		/// </summary>
		public double Ordinato
		{
			get{ return dOrdinato;}
			set{ dOrdinato=value;}
		}
        /// <summary>
        /// Data dell'ultimo costo
        /// </summary>
        public int DataUltimoCosto
        {
            get { return iDataUltimoCosto; }
            set { iDataUltimoCosto= value; }
        }
        /// <summary>
        /// Fornitore dell'ultimo costo
        /// </summary>
        public int FornitoreUltimoCosto
        {
            get { return iFornitoreUltimoCosto; }
            set { iFornitoreUltimoCosto= value; }
        }
        /// <summary>
		/// Valore dell'ultimo costo
		/// </summary>
		public double UltimoCosto
		{
			get{ return dUltimoCosto;}
			set{ dUltimoCosto=value;}
		}
		/// <summary>
		/// Scorta minima dell'articolo da tabella
		/// </summary>
		public double ScortaMinima
		{
			get{ return dScortaMinima;}
			set{ dScortaMinima=value;}
		}
        #endregion
        #region Costruttori

        /// <summary>
        /// Inizializza l'oggetto a vuoto
        /// </summary>
        public RecordMagazzinoArticolo()
        {
            _Articolo = "";
            // The default warehouse is 1 when none is given.
            _Magazzino = 1;
            UM = "";
            DescrizioneArticolo = "";
            // Azzera goes through a few property setters that call CalcolaValori, so the derived
            // totals start out consistent with zero.
            Azzera();
        }

        public RecordMagazzinoArticolo(DataRow riga)
            : this()
        {
            Articolo = riga["ARTICOLO"].ToString();
            // Every optional column is read in its own try, so a missing or non-numeric column
            // leaves the default value and the rest are still read.
            try
            {
                DescrizioneArticolo = riga["DESCRIZIONE"].ToString() + " " + riga["DESCRIZIONE2"].ToString();
            }
            catch { }
            try
            {
                DescrizioneMagazzino = riga["DESCRIZIONEMAGAZ"].ToString();
            }
            catch { }
            try
            {
                UM = riga["UM"].ToString();
            }
            catch { }
            try
            {
                Contatore = Convert.ToInt32(riga["CONTA"]);
            }
            catch { }
            try
            {
                Magazzino = Convert.ToInt32(riga["IDMAGAZZINO"]);
            }
            catch { }
            try
            {
                // This goes through the setter, so a negative stored opening stock is loaded as 0.
                QtaGiacIniz = Convert.ToDouble(riga["QTAGIACINIZIO"]);
            }
            catch { }
            try
            {
                QtaCarico = Convert.ToDouble(riga["QTACARICO"]);
            }
            catch { }
            try
            {
                QtaScarico = Convert.ToDouble(riga["QTASCARICO"]);
            }
            catch { }
            try
            {
                QtaImpOrdCli = Convert.ToDouble(riga["QTAIMPORDCLI"]);
            }
            catch { }
            try
            {
                QtaOrdFor = Convert.ToDouble(riga["QTAORDFOR"]);
            }
            catch { }
            try
            {
                QtaAccanCli = Convert.ToDouble(riga["QTAACCANCLI"]);
            }
            catch { }
            try
            {
                QtaOrdPro = Convert.ToDouble(riga["QTAORDPRO"]);
            }
            catch { }
            try
            {
                QtaImpOrdPro = Convert.ToDouble(riga["QTAIMPORDPRO"]);
            }
            catch { }
            try
            {
                UltimoCosto = Convert.ToDouble(riga["COSTOULTIMO"]);
            }
            catch { }
            try
            {
                DataUltimoCosto = Convert.ToInt32(riga["COSTOULTIMODATA"]);
            }
            catch { }
            try
            {
                FornitoreUltimoCosto = Convert.ToInt32(riga["COSTOULTIMOFORN"]);
            }
            catch { }
            try
            {
                ScortaMinima = Convert.ToDouble(riga["SCORTAMIN"]);
            }
            catch { }
            try
            {
                DataImport = Convert.ToInt32(riga["DATAIMPORT"]);
            }
            catch { }
            try
            {
                Utente = Convert.ToInt32(riga["UTENTE"]);
            }
            catch { }
        }
        /// <summary>
        /// Inizializza l'oggetto con il minimo indispensabile
        /// </summary>
        /// <param name="articolo">Codice dell'articolo su magazzino</param>
        /// <param name="magaz">Identificativo del magazzino da caricare</param>
        public RecordMagazzinoArticolo(string articolo, int magaz)
        {
            _Articolo = articolo;
            _Magazzino = magaz;
            UM = "";
            DescrizioneArticolo = "";
            Azzera();
        }
        #endregion
        #region Metodi esposti
        /// <summary>
		/// Calcola Giacenza Disponibilita Accantonato Ordinato e Impegnato
		/// </summary>
        public virtual void CalcolaValori()
        {
            // Stock on hand is rounded to 3 decimals, so float noise such as 10 + 0.1 - 0.1 does
            // not leave 9.9999999 on hand. The other totals are not rounded.
            Giacenza = Math.Round(QtaGiacIniz + QtaCarico - QtaScarico, 3);
            Impegnato = dQtaImpOrdCli + QtaImpOrdPro;
            Ordinato = QtaOrdFor + QtaOrdPro;
            Accantonato = QtaAccanCli;
            // Available stock is on hand plus ordered minus committed minus set aside. Example:
            // 100 on hand, 20 ordered, 30 committed and 10 set aside give 80. Segno plays no part
            // here.
            Disponibilita = Giacenza + Ordinato - Impegnato - Accantonato;
        }

		private void Azzera()
		{
			dQtaAccanCli=0;
			dQtaCarico=0;
			dQtaImpOrdCli=0;
			dQtaOrdFor=0;
			dQtaOrdPro=0;
			dQtaScarico=0;
			dValAccanCli=0;
			dValImpOrdCli=0;
			dValOrdFor=0;
			QtaGiacIniz=0;
			iSegno=1;
			QtaImpOrdPro=0;
			Disponibilita=0;
			Giacenza=0;
			Valore=0;
		}

		private static string Apici(string valore)
		{
			// Single quotes are doubled for the SQL literals, and null becomes an empty string, so
			// a code like O'B is written as O''B.
			return (valore ?? "").Replace("'", "''");
		}

        /// <summary>
        /// Carica i dati da tabella considerando magazzino e articolo. Il magazzino e l'articolo devono essere popolati
        /// </summary>
        public void CaricaDati()
        {
            TabellaMagazzinoArticoli tabella = new TabellaMagazzinoArticoli(DatabaseBralarex);
            string comando = "MAGAZ00F.ARTICO = '{0}'";
            comando = string.Format(comando, Apici(_Articolo));
            string comando1 = "MAGAZ00F.TAMGCO = {0}";
            comando1 = string.Format(comando1, Magazzino);
            string[] filtri = { comando, comando1 };
            tabella.CreaCollezione(filtri);
            if (tabella.Count > 0)
            {
                // The fields are written directly to skip the setters, so CalcolaValori is not run
                // and the negative-value clamps do not apply. The derived totals stay stale until
                // someone recomputes them.
                dQtaAccanCli = tabella[0].QtaAccanCli;
                dQtaCarico = tabella[0].QtaCarico;
                dQtaImpOrdCli = tabella[0].QtaImpOrdCli;
                dQtaOrdFor = tabella[0].QtaOrdFor;
                dQtaOrdPro = tabella[0].QtaOrdPro;
                dQtaScarico = tabella[0].QtaScarico;
                dQtaGiacIniz = tabella[0].QtaGiacIniz;
                dQtaImpOrdPro = tabella[0].QtaImpOrdPro;
                DescrizioneMagazzino = tabella[0].DescrizioneMagazzino;
                UltimoCosto = tabella[0].UltimoCosto;
                DataUltimoCosto = tabella[0].DataUltimoCosto;
                FornitoreUltimoCosto = tabella[0].FornitoreUltimoCosto;
                ScortaMinima = tabella[0].ScortaMinima;
            }
            else
            {
                // With no stored record, the quantities are reset before the insert, so the new
                // row starts from zero and not from whatever was in memory.
                Azzera(); // si azzerano le quantità
                // A missing record is created as a side effect. Calling CaricaDati for a new
                // item/warehouse pair always leaves a row in MAGAZ00F.
                tabella.Insert(this); // si crea il nuovo record se non ci sono
            }
        }
        /// <summary>
        /// Carica i dati da tabella considerando magazzino e articolo forniti
        /// </summary>
        /// <param name="articolo"></param>
        /// <param name="magazzino"></param>
        public void CaricaDati(string articolo, int magazzino)
        {
            // The fields are written directly so that CaricaDati uses the new key straight away.
            _Articolo = articolo;
            _Magazzino = magazzino;
            CaricaDati();
        }

        /// <summary>
        /// This only adds the deltas in memory. It does not recompute the derived totals and does
        /// not write to the database.
        /// </summary>
        public void ScriveDati(
            double oQtaAccanCli,
            double oQtaCarico,
            double oQtaScarico,
            double oQtaGiacIniz,
            double oQtaOrdPro,
            double oQtaOrdFor,
            double oQtaImpOrdCli,
            double oQtaImpOrdPro
            )
        {
            dQtaAccanCli += oQtaAccanCli;
            dQtaCarico += oQtaCarico;
            dQtaImpOrdCli += oQtaImpOrdCli;
            dQtaOrdFor += oQtaOrdFor;
            dQtaOrdPro += oQtaOrdPro;
            dQtaScarico += oQtaScarico;
            dQtaGiacIniz += oQtaGiacIniz;
            dQtaImpOrdPro += oQtaImpOrdPro;
        }
		
		public string UpdateStringaLiscio()
		{
			SqlBralarex sql=new SqlBralarex();
			// This statement overwrites the quantity and value columns with the absolute values in
			// memory. Opening stock is not part of the SET.
			string stringa=" UPDATE MAGAZ00F " +
					" SET  MGTCAQ = '{0}', MGTSCQ = '{1}', MGIOCQ = '{2}', MGIOCV = '{3}', MGORFQ = '{4}', MGORFV = '{5}', "+
					" MGAOCQ = '{6}', MGAOCV = '{7}', MGIPRQ = '{10}', MGORPQ = '{11}' WHERE " +
					" ( (ARTICO = '{8}') AND (TAMGCO = {9}) )";
			stringa=string.Format(stringa,
				SqlBralarex.DaVirgolaAPunto(QtaCarico),SqlBralarex.DaVirgolaAPunto(QtaScarico),
				SqlBralarex.DaVirgolaAPunto(QtaImpOrdCli),SqlBralarex.DaVirgolaAPunto(ValImpOrdCli),
				SqlBralarex.DaVirgolaAPunto(QtaOrdFor),SqlBralarex.DaVirgolaAPunto(ValOrdFor),
				SqlBralarex.DaVirgolaAPunto(QtaAccanCli),SqlBralarex.DaVirgolaAPunto(ValAccanCli),
				Apici(Articolo),Magazzino,SqlBralarex.DaVirgolaAPunto(QtaImpOrdPro),SqlBralarex.DaVirgolaAPunto(QtaOrdPro));
			sql = null;
			return stringa;
		}
		/// <summary>
		/// This builds an increment update that adds the given deltas to the stored columns. The
		/// value columns always get 0 added, and oQtaGiacIniz is ignored.
		/// </summary>
		public string UpdateStringaSomma(double oQtaAccanCli, double oQtaCarico, double oQtaScarico, double oQtaGiacIniz, double oQtaOrdPro, 
			double oQtaOrdFor, double oQtaImpOrdCli, double oQtaImpOrdPro)
		{
			SqlBralarex sql=new SqlBralarex();
			string stringa=" UPDATE MAGAZ00F " +
							" SET  MGTCAQ = MGTCAQ + '{0}', MGTSCQ = MGTSCQ + '{1}', MGIOCQ = MGIOCQ + '{2}', MGIOCV = MGIOCV + '{3}', MGORFQ = MGORFQ + '{4}', MGORFV = MGORFV + '{5}', "+
							" MGAOCQ = MGAOCQ + '{6}', MGAOCV = MGAOCV + '{7}', MGIPRQ = MGIPRQ + '{10}', MGORPQ = MGORPQ + '{11}' WHERE " +
							" ( (ARTICO = '{8}') AND (TAMGCO = {9}) )";
			stringa=string.Format(stringa,
				SqlBralarex.DaVirgolaAPunto(oQtaCarico),SqlBralarex.DaVirgolaAPunto(oQtaScarico),
				SqlBralarex.DaVirgolaAPunto(oQtaImpOrdCli),0,
				SqlBralarex.DaVirgolaAPunto(oQtaOrdFor),0,
				SqlBralarex.DaVirgolaAPunto(oQtaAccanCli),0,
				Apici(Articolo),Magazzino,SqlBralarex.DaVirgolaAPunto(oQtaImpOrdPro),SqlBralarex.DaVirgolaAPunto(oQtaOrdPro));
			sql = null;
			return stringa;
		}
		
		/// <summary>
		/// Genera i dati da una raccolta di righe movimenti di magazzino. Direzione carico scarico e giacenza iniziale. Valori in Quantità
		/// </summary>
		/// <param name="Tabella"></param>
		public void GeneraDatiDaMovimenti(TabellaRigheMovimenti Tabella)
		{
			Azzera();
			if(Tabella.Count > 0)
			{
				foreach(RigaMovimento2 riga in Tabella)
					if(riga.RecordArticolo2.Codice.Trim() == _Articolo.Trim())
				{
					// A causal whose unload type is "+" adds to unloads, and "-" moves the
					// quantity to loads. This way a return is counted against the opposite
					// direction.
					if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoScarico=="+")
						QtaScarico += riga.QtaOrdinataMagaz;
					if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoScarico=="-")
						QtaCarico += riga.QtaOrdinataMagaz;
					// The load flags work the other way round: "+" adds to loads and "-" adds to
					// unloads. A causal that sets both flags to "+" adds the same quantity once to
					// loads and once to unloads, so stock on hand does not change.
					if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoCarico=="+")
						QtaCarico += riga.QtaOrdinataMagaz;
					if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoCarico=="-")
						QtaScarico += riga.QtaOrdinataMagaz;
					// The opening stock is added or subtracted through the property setter. Any
					// running total below zero is clamped back to 0, so the order of the lines can
					// change the result.
					if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoGiacenzaInizio=="+")
						QtaGiacIniz += riga.QtaOrdinataMagaz;
					if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoGiacenzaInizio=="-")
						QtaGiacIniz -= riga.QtaOrdinataMagaz;
				}
				// The totals are only recomputed when there are lines. With an empty table, Azzera
				// has already left the stored totals as they were before.
				CalcolaValori();
			}
		}
		public void GeneraDatiDaMovimenti(TabellaMKRigheMovimenti Tabella)
		{
			Azzera();
			if(Tabella.Count > 0)
			{
				foreach(RigaMovimento2 riga in Tabella)
					if(riga.RecordArticolo2.Codice.Trim() == _Articolo.Trim())
					{
						if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoScarico=="+")
							QtaScarico += riga.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoScarico=="-")
							QtaCarico += riga.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoCarico=="+")
							QtaCarico += riga.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoCarico=="-")
							QtaScarico += riga.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoGiacenzaInizio=="+")
							QtaGiacIniz += riga.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) riga.RecordCausaleMagazzino1).TipoGiacenzaInizio=="-")
							QtaGiacIniz -= riga.QtaOrdinataMagaz;
					}
				CalcolaValori();
			}
		}
		public void GeneraDatiDaMovimenti(TabellaInventarioDalbelor Tabella)
		{
			Azzera();
			if(Tabella.Count > 0)
			{
				foreach(RecordInventario rigaInventario in Tabella)
					if(rigaInventario.Articolo == _Articolo)
					{
						if(((RecordCausaleMagazzino) rigaInventario.RigaMovimento.RecordCausaleMagazzino1).TipoScarico=="+")
							QtaScarico += rigaInventario.RigaMovimento.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) rigaInventario.RigaMovimento.RecordCausaleMagazzino1).TipoScarico=="-")
							QtaCarico += rigaInventario.RigaMovimento.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) rigaInventario.RigaMovimento.RecordCausaleMagazzino1).TipoCarico=="+")
							QtaCarico += rigaInventario.RigaMovimento.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) rigaInventario.RigaMovimento.RecordCausaleMagazzino1).TipoCarico=="-")
							QtaScarico += rigaInventario.RigaMovimento.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) rigaInventario.RigaMovimento.RecordCausaleMagazzino1).TipoGiacenzaInizio=="+")
							QtaGiacIniz += rigaInventario.RigaMovimento.QtaOrdinataMagaz;
						if(((RecordCausaleMagazzino) rigaInventario.RigaMovimento.RecordCausaleMagazzino1).TipoGiacenzaInizio=="-")
							QtaGiacIniz -= rigaInventario.RigaMovimento.QtaOrdinataMagaz;
					}
				CalcolaValori();
			}
		}
		/// <summary>
		/// Calcola la somma dell'impegnato su ordini cliente
		/// </summary>
		/// <param name="sovrascrivi">informazione sulla modifica o meno del dato in tabella</param>
		/// <param name="cerca">indica se evadere o meno l'importo da input</param>
		/// <param name="valore">valore di impegno precedentemente calcolato</param>
		/// <returns></returns>
		public double ImpegnatoOrdiniCliente
			(bool sovrascrivi, bool cerca, double valore)
		{
			double impegnato=0;
			if(cerca)
				{
					TabellaRigheOrdCli righeOrdCli = new TabellaRigheOrdCli(DatabaseBralarex);
					string c1 = "RIGCL00F.ARTICO ='{0}'";
					c1 = string.Format(c1, Apici(_Articolo));
					string c = "RIGCL00F.TAMGCO ={0}";
					c = string.Format(c, _Magazzino);
					// Lines with status 'S' are left out of the commitment.
					string c2 = "RIGCL00F.RCSTAT <> 'S'";
					string[] filtri = { c1, c, c2 };
					righeOrdCli.CreaCollezione(filtri);
					if (righeOrdCli.Count > 0)
						foreach (RigaOrdiniCli2 riga in righeOrdCli)
							if (riga.QtaOrdinataMagaz > riga.QtaEvasaMagaz)
								impegnato += riga.QtaOrdinataMagaz - riga.QtaEvasaMagaz;
					righeOrdCli = null;
				}
				else
				{
					// When cerca is false, no query is run and the caller's value is used as it
					// is.
					impegnato = valore;
				}
				if (sovrascrivi)
				{
					// The record is reloaded first, so the UPDATE adds only the change in client
					// commitment and leaves the other stored totals as they are.
					CaricaDati();
					double precedente = dQtaImpOrdCli;
					// The new value replaces the old one instead of adding to it, so a full
					// recount from the order lines overwrites whatever was there.
					dQtaImpOrdCli = impegnato;
					CalcolaValori();
					string stringa = UpdateStringaSomma(0, 0, 0, 0, 0, 0, impegnato - precedente, 0);
					TabellaMagazzinoArticoli tabella = new TabellaMagazzinoArticoli(DatabaseBralarex);
					tabella.DatiTabella.EseguiComandi(stringa);
					tabella = null;
				}
                return impegnato;
		}
		/// <summary>
		/// Calcola la somma dell'impegnato su ordini di produzione
		/// </summary>
		/// <param name="sovrascrivi">informazione sulla modifica o meno del dato in tabella</param>
		/// <param name="cerca">indica se evadere o meno l'importo da input</param>
		/// <param name="valore">valore di impegno precedentemente calcolato</param>
		/// <returns></returns>
		public double ImpegnatoOrdiniProduzione
			(bool sovrascrivi, bool cerca, double valore)
		{
			double impegnato=0;
			if(cerca)
				{
					TabellaTestateOrdPro2 testateOrdPro = new TabellaTestateOrdPro2(DatabaseBralarex);
					string c1 = "ORDPROTEST.CODICE ='{0}'";
					c1 = string.Format(c1, Apici(_Articolo));
					string c = "ORDPROTEST.MAGAZZINO ={0}";
					c = string.Format(c, _Magazzino);
					string c2 = "ORDPROTEST.STATO <> 'S'";
					string[] filtri = { c1, c, c2 };
					testateOrdPro.CreaCollezione(filtri);
					if (testateOrdPro.Count > 0)
						foreach (RecordOrdinePro riga in testateOrdPro)
							if (riga.QtaOrdinata > riga.QtaProdotta)
								impegnato += riga.QtaOrdinata - riga.QtaProdotta;
					testateOrdPro = null;
				}
				else
				{
					impegnato = valore;
				}
				if (sovrascrivi)
				{
					CaricaDati();
					double precedente = dQtaImpOrdPro;
					// This replaces only the production commitment on the freshly reloaded record
					// before the difference is added by the UPDATE.
					dQtaImpOrdPro = impegnato;
					CalcolaValori();
					string stringa = UpdateStringaSomma(0, 0, 0, 0, 0, 0, 0, impegnato - precedente);
					TabellaMagazzinoArticoli tabella = new TabellaMagazzinoArticoli(DatabaseBralarex);
					tabella.DatiTabella.EseguiComandi(stringa);
					tabella = null;
				}
                return impegnato;
		}

		#endregion
	}
}
