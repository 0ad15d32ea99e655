/*
 * Maps a party master record of table PT01_PARTIES, identified within a company by the composite
 * key IDDITTA plus PARTYID. It holds contact details, an optional country, and validation rules
 * for phone, fax, e-mail and web address. It links up to its company and country, down to its
 * addresses, and to an optional customer record; ClienteModel creates these from its own
 * constructors. The constructors chain so that ATTIVO is set true before the company and party ids
 * are applied, and ToString embeds the linked customer's summary when one is present.
 */
namespace Quotaci.Models
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Bralarex.Resources;

    [Table("PT01_PARTIES")]
    public class RecordAnagrafico
    {
        /// <summary>
        /// IDDITTA is the first key column and also the foreign key to Azienda, tying each party to
        /// a company.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [ForeignKey("Azienda")]
        [Display(Name= "CompanyId", ResourceType = typeof(Resources))]
        public int IDDITTA { get; set; }

        /// <summary>
        /// DatabaseGeneratedOption.None means the store never generates PARTYID, so the caller must
        /// assign it, as the two-argument constructor does.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Display(Name ="CompanyId", ResourceType = typeof(Resources))]
        public int PARTYID { get; set; }

        [Required]
        [StringLength(200)]
        [Display(Name ="PartyName", ResourceType = typeof(Resources))]
        public string PARTYNAME { get; set; }
        
        [StringLength(50)]
        [Display(Name ="VAT1", ResourceType = typeof(Resources))]
        public string VAT1 { get; set; }

        [StringLength(50)]
        [Display(Name ="VAT2", ResourceType = typeof(Resources))]
        public string VAT2 { get; set; }

        [StringLength(3)]
        [Display(Name= "Country", ResourceType = typeof(Resources))]
        [ForeignKey("Nazione")]
        public string CCODE3 { get; set; }

        [Required]
        [DefaultValue(true)]
        [Display(Name="Enabled", ResourceType = typeof(Resources))]
        public bool ATTIVO { get; set; }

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
        /// The pattern accepts exactly eight digits, such as "12345678", and rejects spaces, signs,
        /// prefixes or any other length. A null value is not checked by RegularExpression.
        /// </summary>
        [DataType(DataType.PhoneNumber)]
        [RegularExpression("^[0-9]{8}$")]
        [StringLength(32)]
        [Display(Name = "Phone", ResourceType = typeof(Resources))]
        public string PHONE { get; set; }

        /// <summary>
        /// Follows the same eight-digit rule as PHONE.
        /// </summary>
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

        /// <summary>
        /// Tipo is NotMapped, so it is kept only in memory and never persisted.
        /// </summary>
        [NotMapped]
        public string Tipo { get; set; }

        public virtual CountryModel Nazione { get; set; }
        public virtual RecordAzienda Azienda { get; set; }
        /// <summary>
        /// Collects the RecordIndirizzo rows that belong to this party.
        /// </summary>
        public virtual ICollection<RecordIndirizzo> IndirizziAnagrafico { get; set; }
        public virtual ClienteModel Cliente { get; set; }

        /// <summary>
        /// ATTIVO is set explicitly because DefaultValue(true) does not initialise the property.
        /// </summary>
        public RecordAnagrafico() { this.ATTIVO = true; }

        public RecordAnagrafico(int ditta) : this()
        {
            this.IDDITTA = ditta;
            
        }
        public RecordAnagrafico(int ditta, int id) : this(ditta)
        {
            this.PARTYID = id;
            
        }

        /// <summary>
        /// Builds a space-separated debug line and ends it with "*****". For party 5 named ACME in
        /// company 1 with no customer, it gives "partid 5 nome ACME ditta id1 vat1  vat2   ** no
        /// cliente ** *****".
        /// </summary>
        public override string ToString()
        {
            string result = "";
            result += "partid " + this.PARTYID.ToString() + " ";
            result += "nome " + this.PARTYNAME + " ";
            result += "ditta id"+this.IDDITTA.ToString() + " ";
            result += "vat1 " + this.VAT1 + " ";
            result += "vat2 " + this.VAT2 + " ";
            // When a customer is linked, its own ToString output, including its banner, is
            // embedded in place of the marker.
            if(this.Cliente != null)
            {
                result += this.Cliente.ToString();
            }
            else
            {
                result += " ** no cliente ** ";
            }
              
            result += "*****";
            return result;
        }
    }
}
