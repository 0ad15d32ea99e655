/*
 * Declares DittaContext, a MekDBContext_NODB subclass, and RecordAzienda, the company row of table
 * DITTE. The company is the root that parties, customers, units of measure and VAT codes belong
 * to, reached through the collections at the end of the class. It can point to a country and a
 * currency by their three-character codes. Its IDDITTA is generated by the store on insert, unlike
 * PARTYID on parties, which callers set.
 */
namespace Quotaci.Models
{
    using Bralarex.Resources;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Adds nothing to MekDBContext_NODB beyond a public parameterless constructor that calls the
    /// base one.
    /// </summary>
    public class DittaContext : MekDBContext_NODB
    {
        public DittaContext() : base(){ }

    }

    [Table ("DITTE")]
    public class RecordAzienda
    {
        /// <summary>
        /// Identity means the database assigns IDDITTA on insert, and the generated value replaces
        /// whatever the object held before saving.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Display(Name= "CompanyId", ResourceType = typeof(Resources))]
        public int IDDITTA { get; set; }

        [StringLength(200)]
        [Display(Name = "CompanyName", ResourceType = typeof(Resources))]
        public string NAME { get; set; }

        [StringLength(50)]
        [Display(Name = "VAT1", ResourceType = typeof(Resources))]
        public string VAT1 { get; set; }

        [StringLength(50)]
        [Display(Name = "VAT2", ResourceType = typeof(Resources))]
        public string VAT2 { get; set; }

        [StringLength(3)]
        [Display(Name = "Country", ResourceType = typeof(Resources))]
        [ForeignKey("Nazione")]
        public string CCODE3 { get; set; }

        /// <summary>
        /// CURRCODE3 holds the key value for Moneta, just as CCODE3 does for Nazione.
        /// </summary>
        [StringLength(3)]
        [ForeignKey ("Moneta")]
        [Display(Name = "Currency", ResourceType = typeof(Resources))]
        public string CURRCODE3 { get; set; }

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

        [DataType(DataType.EmailAddress)]
        [StringLength(254)]
        [Display(Name = "EmailAddress", ResourceType = typeof(Resources))]
        public string EMAIL { get; set; }

        /// <summary>
        /// Phone and fax accept only exactly eight digits, the same rule as on RecordAnagrafico.
        /// </summary>
        [DataType(DataType.PhoneNumber)]
        [RegularExpression("^[0-9]{8}$")]
        [StringLength(32)]
        [Display(Name = "Phone", ResourceType = typeof(Resources))]
        public string PHONE { get; set; }

        [DataType(DataType.PhoneNumber)]
        [RegularExpression("^[0-9]{8}$")]
        [StringLength(32)]
        [Display(Name = "Fax", ResourceType = typeof(Resources))]
        public string FAX { get; set; }

        [Url]
        [DataType(DataType.Url)]
        [StringLength(2000)]
        [Display(Name = "Website", ResourceType = typeof(Resources))]
        public string WEBSITE { get; set; }

        public virtual CountryModel Nazione {get; set;}
        public virtual CurrencyModel Moneta { get; set; }

        public virtual ICollection<RecordUM> UnitaDiMisuraAzienda { get; set; }
        /// <summary>
        /// VATAziendali can be assigned only inside this class, so callers read or modify the
        /// collection in place but cannot replace it.
        /// </summary>
        public virtual ICollection<RecordMyVAT> VATAziendali { get; private set; }
        public virtual ICollection<RecordAnagrafico> AnagraficiAzienda { get; set; }
        public virtual ICollection<ClienteModel> Clienti { get; set; }
        
        public RecordAzienda() { }
        

    }
}
