/*
 * Holds VAT data at two levels, one table per country and one per company with tax arithmetic,
 * plus a context class that keeps reference data in plain lists and answers lookups over them.
 * Each lookup in MekDBContext filters one of its list properties with LINQ, so those lists must be
 * filled before any method is called. Company lookups filter on the company id IDDITTA, and the
 * company VAT lookups treat a DATEEND of 0 as a record still in force. The two payment methods
 * build a readable text for each payment from its class name and its instalment rows. They write
 * that text, the split check and the instalment count back onto the payment objects they read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using Bralarex.Resources;
using Bralarex.TimeFunction.Port;
using Resources = Bralarex.Resources.Resources;

namespace Quotaci.Models
{

    /// <summary>
    /// Country-level VAT rate keyed by the pair country code plus VAT code, so one VAT code can
    /// appear once in each country.
    /// </summary>
    [Table("VT01_VAT")]
    public class VATModel
    {
        [Key]
        [Column(Order = 0)]
        [StringLength(3)]
        [Display(Name = "Country")]
        [ForeignKey("Nazione")]
        public string CCODE3 { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(5)]
        [Display(Name = "VAT CODE")]
        public string VATID { get; set; }

        [Required]
        [StringLength(100)]
        [Display(Name = "Description")]
        public string DESCRIPTION { get; set; }

        [Required]
        [Display(Name = "Standard Rate")]
        public double RATE { get; set; }

        
     
        [Display(Name = "End Date")]
        public int DATEEND { get; set; }


        [Required]
        [Display(Name = "Default VAT")]
        [DefaultValue(false)]
        public bool ADEFAULT { get; set; }
        

        /// <summary>
        /// Navigation target of the foreign key declared on CCODE3.
        /// </summary>
        public virtual CountryModel Nazione { get; set; }

    }

    /// <summary>
    /// Company-level VAT codes keyed by company id plus VAT code, so each company keeps its own set
    /// of codes.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("VT02_MYVAT")]
    public class RecordMyVAT
    {
        [Key]
        [Column(Order = 0)]
        [ForeignKey("Azienda")]
        [Display(Name = "CompanyId", ResourceType = typeof(Resources))]
        public int IDDITTA { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(5)]
        [Display(Name = "VATcode", ResourceType = typeof(Resources))]
        public string VATID { get; set; }

        [Required]
        [StringLength(100)]
        [Display(Name = "Description")]
        public string DESCRIPTION { get; set; }
        
        [Required]
        [DefaultValue(true)]
        [Display(Name = "Enabled", ResourceType = typeof(Resources))]
        public bool ATTIVO { get; set; }

        /// <summary>
        /// Zero marks a code still in force: VATAziendaAttive and DefaultCodeVATAzienda only pick
        /// rows whose DATEEND is 0.
        /// </summary>
        [Display(Name = "End Date")]
        public int DATEEND { get; set; }

        /// <summary>
        /// Percentage value, e.g. 22 for 22%, because CalcolaTax divides by 100.
        /// </summary>
        [Required]
        [Display(Name = "TaxRate", ResourceType = typeof(Resources))]
        public double RATE { get; set; }

        /// <summary>
        /// Nothing here stops two rows of one company from being flagged; DefaultCodeVATAzienda
        /// takes the first match it finds.
        /// </summary>
        [Required]
        [DefaultValue(false)]
        [Display(Name = "Default", ResourceType = typeof(Resources))]
        public bool ADEFAULT { get; set; }

        [Required]
        [Display(Name = "CreationTime", ResourceType = typeof(Resources))]
        public long CREATIONDATETIME { get; set; }


        [Required]
        [Display(Name = "UpdateTime", ResourceType = typeof(Resources))]
        [DefaultValue(0)]
        public long MODIFYDATETIME { get; set; }
       
        [Required]
        [Display(Name = "UserCreator", ResourceType = typeof(Resources))]
         public int USERCREATOR { get; set; }

        /// <summary>
        /// tassa calcolata sul valore
        /// </summary>
        /// <param name="valore"></param>
        /// <returns></returns>
        public double CalcolaTax(double valore)
        {
            // Zero returns 0 directly. Any other value, negative included, goes through the
            // formula, e.g. 200 at RATE 22 gives 200 * 22 / 100 = 44.
            if (valore != 0.00)
            {
                double r = 0.00;
                r = valore * RATE / 100;
                return r;
            }
            else
            {
                return 0.00;
            }
        }


     

        /// <summary>
        /// importo comprensivo di tassa
        /// </summary>
        /// <param name="valore"></param>
        /// <returns></returns>
        public double CalcolaImporto(double valore)
        {
            // Gross amount from the net value, e.g. 200 at RATE 22 gives 200 + 44 = 244.
            return valore + CalcolaTax(valore);
        }
    }



   

    /// <summary>
    /// Context whose collections are List properties rather than entity sets, so the methods below
    /// filter in memory whatever objects were put into the lists.
    /// </summary>
    public class MekDBContext : DbContext
    {
        public TimeClass TC = new TimeClass();

        public MekDBContext()
        {
        }

        /// <summary>
        /// The connection string is handed unchanged to the DbContext base constructor.
        /// </summary>
        public MekDBContext(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// These lists start out null; the methods call Where or ToList on them directly, so a list
        /// that was never assigned makes its lookup throw.
        /// </summary>
        public List<CountryModel> Countries { get; set; }
        public List<CurrencyModel> Valute { get; set; }
        public List<CultureModel> Cultures { get; set; }

        public List<BaseUnitISQ> UnitaBaseISQ { get; set; }
        public List<ISOUnits> UnitaISO { get; set; }
        public List<RecordUM> UnitaMisuraAzienda { get; set; }
        public List<RecordUMMaster> UnitaMisuraNazioni { get; set; }

        public List<ISOUnitsConvert> UnitaISOConversioni { get; set; }
        public List<ISOUnits3Dimension> UnitaISO3Dimensioni { get; set; }


        public List<VATModel> Vat { get; set; }

        public List<RecordMyVAT> VatAzienda { get; set; }

      

        public List<PaymentClassModel> PaymentClassi
        {
            get; set;
        }
        public List<PaymentBaseCaloloModel> PaymentTipoCalcolo
        {
            get; set;
        }
        public List<PaymentModel> PaymentPagamenti
        {
            get; set;
        }

        public List<PaymenRateModel> PaymentRate
        {
            get; set;
        }


       

        public CurrencyModel ValutaDefault { get; set; }



        /// <summary>
        /// Countries whose ATTIVATO equals 1, materialised into a list and returned as a
        /// non-generic ICollection.
        /// </summary>
        public System.Collections.ICollection NazioniAttivate()
        {
            var l = Countries.Where(a => a.ATTIVATO.Equals(1)).ToList();
            return (l);
        }




        /// <summary>
        /// VAT codes of one company that are both in force (DATEEND 0) and enabled (ATTIVO).
        /// </summary>
        public System.Collections.ICollection VATAziendaAttive(int ditta)
        {
            var l = VatAzienda.Where(s => s.DATEEND.Equals(0) && s.IDDITTA.Equals(ditta) && s.ATTIVO.Equals(true)).ToList();
            return (l);
        }

        /// <summary>
        /// Returns an empty string when no default row exists or its VATID is blank. The VATID is
        /// returned untrimmed, and unlike VATAziendaAttive the ATTIVO flag is not checked.
        /// </summary>
        public string DefaultCodeVATAzienda(int ditta)
        {
            var r = "";
            var l = VatAzienda.Where(s => s.DATEEND.Equals(0) && s.IDDITTA.Equals(ditta) && s.ADEFAULT.Equals(true)).FirstOrDefault();
            if (l != null && l.VATID.Trim().Length > 0)
            {
                return (l.VATID);
            }
            return (r);
        }


        /// <summary>
        /// Every unit of the company, with no flag or date filter.
        /// </summary>
        public System.Collections.ICollection UMAziendaAttive(int ditta)
        {
            var l = UnitaMisuraAzienda.Where(s => s.IDDITTA.Equals(ditta)).ToList();
            return (l);
        }

        /// <summary>
        /// Same pattern as DefaultCodeVATAzienda, driven by the ADEFAULT flag of the company units;
        /// empty string when none qualifies.
        /// </summary>
        public string DefaultCodeUM(int ditta)
        {
            var r = "";
            var l = UnitaMisuraAzienda.Where(s => s.IDDITTA.Equals(ditta) && s.ADEFAULT.Equals(true)).FirstOrDefault();
            if (l != null && l.UM.Trim().Length > 0)
            {
                return (l.UM);
            }
            return (r);
        }

        /// <summary>
        /// Same as DefaultCodeUM but driven by the ADEFAULTP23 flag.
        /// </summary>
        public string DefaultCodeUMP23(int ditta)
        {
            var r = "";
            var l = UnitaMisuraAzienda.Where(s => s.IDDITTA.Equals(ditta) && s.ADEFAULTP23.Equals(true)).FirstOrDefault();
            if (l != null && l.UM.Trim().Length > 0)
            {
                return (l.UM);
            }
            return (r);
        }


        /// <summary>
        /// Matches the unit code exactly, case included, and returns its ISOCODE as stored, or an
        /// empty string when no unit matches.
        /// </summary>
        public string GetMioISOCode(int ditta,string miaum)
        {
            var l = UnitaMisuraAzienda.Where(u => u.IDDITTA.Equals(ditta) && u.UM.Equals(miaum)).FirstOrDefault();
            string r = l != null ? l.ISOCODE : "";
            return (r);
        }


        /// <summary>
        /// Rebuilds DESCRIPTION, OKSUDDIVISIONE and NUMERORATE on every payment in place and
        /// returns the same objects. An empty list is returned as is.
        /// </summary>
        public System.Collections.ICollection PagamenttiCollection()
        {
            var l = PaymentPagamenti.ToList();
            if (l.Count > 0)
            {
                var ptot = 0.00;
                var ptotIVA = 0.00;
                bool diff = false;
                foreach (var p in l)
                {
                    // Totals and the day flag are reset for each payment so values from the
                    // previous payment do not carry over.
                    ptot = 0.00;
                    ptotIVA = 0.00;
                    diff = false;
                    // The text starts from the localised name of the payment class; a payment with
                    // no class starts from its note instead.
                    if (p.ClassePagamento != null)
                    {
                        p.DESCRIPTION = Resources.ResourceManager.GetString(p.ClassePagamento.NAME);
                    }
                    else
                    {
                        p.DESCRIPTION = "NOTE: " + p.MIENOTE;
                    }
                    // Rows are read in RIGA order, so day offsets and advance marks appear in
                    // instalment order.
                    foreach (PaymenRateModel r in p.Rate.OrderBy(u => u.RIGA))
                    {
                        ptot += (r.PERCIMPONIBILE ?? 0.00);
                        ptotIVA += (r.PERCIMPOSTA ?? 0.00);
                        // Day offsets are only written for type 2 (invoice date) and type 3 (end
                        // of month) payments.
                        if ((p.IDPAYTYPECOUNT == 3 || p.IDPAYTYPECOUNT == 2) && r.GIORNISPOSTAMENTO != null && r.GIORNISPOSTAMENTO > 0)
                        {
                            p.DESCRIPTION = p.DESCRIPTION + " " + r.GIORNISPOSTAMENTO.ToString();
                            diff = true;
                        }
                        // An advance row shows its percentage only when the payment has several
                        // rows and the taxable and tax percentages agree; the advance label is
                        // added in every case.
                        if (r.ANTICIPO != null && r.ANTICIPO == true)
                        {
                            if (p.Rate.Count > 1)
                            {
                                if (r.PERCIMPONIBILE == r.PERCIMPOSTA)
                                {
                                    p.DESCRIPTION = p.DESCRIPTION + " " + r.PERCIMPONIBILE.ToString() + "%";
                                }
                            }
                            p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Advanced;

                        }
                        // With more than one row each row adds a trailing comma, so the text
                        // always ends with one after the loop.
                        if (p.Rate.Count > 1)
                        {
                            p.DESCRIPTION = p.DESCRIPTION + ",";
                        }
                    }
                    if (p.Rate.Count > 1)
                    {
                        // Drops that last comma. Example: type 3 with rows of 30 and 60 days gives
                        // "X 30, 60," then "X 30, 60", then the days label, then the end-of-month
                        // label.
                        p.DESCRIPTION = String.Concat(p.DESCRIPTION.Remove(p.DESCRIPTION.Count() - 1));
                    }
                    if (diff)
                    {
                        p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Days;
                    }

                    // Appends the date basis after the day list; other types get no suffix.
                    switch (p.IDPAYTYPECOUNT)
                    {
                        case 2:
                            p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Date + " " + Resources.Invoice;
                            break;
                        case 3:
                            p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Endofmonth;
                            break;
                    }
                    // The split is valid only when both shares add up to exactly 100, e.g. rows of
                    // 50 and 50 pass while 40 and 40 do not.
                    if (ptot == 100.00 && ptotIVA == 100.00)
                    {
                        p.OKSUDDIVISIONE = true;
                    }
                    else
                    {
                        p.OKSUDDIVISIONE = false;
                    }
                    // The row count is stored whether or not the split is valid.
                    p.NUMERORATE = p.Rate.Count;
                }
            }

            return (l);
        }

        /// <summary>
        /// Applies the same text-building steps to a single payment found by PAYCODE and returns
        /// its text, or an empty string when no payment matches. Any change to the wording must be
        /// made here and in PagamenttiCollection alike, or the two texts drift apart.
        /// </summary>
        public string GetDescrizionePagamento(string codicepag)
        {
            var r = "";
               // Exact code match; if codes repeat, the first payment in list order is used.
               var p = this.PaymentPagamenti.Where(c => c.PAYCODE.Equals(codicepag)).FirstOrDefault();
               if (p!=null)
               {
                
                var ptot = 0.00; 
                var ptotIVA = 0.00;
                bool diff = false;

                if (p.ClassePagamento != null)
                {
                    p.DESCRIPTION = Bralarex.Resources.Resources.ResourceManager.GetString(p.ClassePagamento.NAME);
                }
                else
                {
                    p.DESCRIPTION = "NOTE: " + p.MIENOTE;
                }
                foreach (PaymenRateModel ra in p.Rate.OrderBy(u => u.RIGA))
                {
                    ptot += (ra.PERCIMPONIBILE ?? 0.00);
                    ptotIVA += (ra.PERCIMPOSTA ?? 0.00);
                    if ((p.IDPAYTYPECOUNT == 3 || p.IDPAYTYPECOUNT == 2) && ra.GIORNISPOSTAMENTO != null && ra.GIORNISPOSTAMENTO > 0)
                    {
                        p.DESCRIPTION = p.DESCRIPTION + " " + ra.GIORNISPOSTAMENTO.ToString();
                        diff = true;
                    }
                    if (ra.ANTICIPO != null && ra.ANTICIPO == true)
                    {
                        if (p.Rate.Count > 1)
                        {
                            if (ra.PERCIMPONIBILE == ra.PERCIMPOSTA)
                            {
                                p.DESCRIPTION = p.DESCRIPTION + " " + ra.PERCIMPONIBILE.ToString() + "%";
                            }
                        }
                        p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Advanced;

                    }
                    if (p.Rate.Count > 1)
                    {
                        p.DESCRIPTION = p.DESCRIPTION + ",";
                    }
                }
                if (p.Rate.Count > 1)
                {
                    p.DESCRIPTION = String.Concat(p.DESCRIPTION.Remove(p.DESCRIPTION.Count() - 1));
                }
                if (diff)
                {
                    p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Days;
                }

                switch (p.IDPAYTYPECOUNT)
                {
                    case 2:
                        p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Date + " " + Resources.Invoice;
                        break;
                    case 3:
                        p.DESCRIPTION = p.DESCRIPTION + " " + Resources.Endofmonth;
                        break;
                }
                if (ptot == 100.00 && ptotIVA == 100.00)
                {
                    p.OKSUDDIVISIONE = true;
                }
                else
                {
                    p.OKSUDDIVISIONE = false;
                }
                p.NUMERORATE = p.Rate.Count;

                // The text is also left on the payment object, along with the split check and row
                // count set above.
                r = p.DESCRIPTION;

                }
               return (r);
        }





    }
}
