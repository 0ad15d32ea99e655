/*
 * Maps party addresses of table PT02_PARTYADDRESS and the address-type lookup in DB01_ADDRESSTYPE.
 * Each address is identified by company, party and address number, all three assigned by the
 * caller, and must name a country and an address type. DEFAULTADD flags the party's default
 * address. The constructors chain from parameterless to two arguments, so a new address starts
 * with ATTIVO true and an empty street name before the company and party ids are applied.
 */
namespace Quotaci.Models
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Bralarex.Resources;


    [Table("PT02_PARTYADDRESS")]
    public class RecordIndirizzo
    {
        /// <summary>
        /// IDDITTA, PARTYID and ADDRESSID form the composite key in that column order. The first
        /// two match RecordAnagrafico's key by name and order.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [Display(Name = "CompanyId", ResourceType = typeof(Resources))]
        public int IDDITTA { get; set; }
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Display(Name = "CompanyId", ResourceType = typeof(Resources))]
        public int PARTYID { get; set; }
        /// <summary>
        /// ADDRESSID is not generated by the store and no constructor sets it. Callers must choose
        /// a number that is unique within the company and party before saving.
        /// </summary>
        [Key]
        [Column(Order =2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Display(Name = "AddressId", ResourceType = typeof(Resources))]
        public int ADDRESSID { get; set; }
        
        [StringLength(150)]
        [Display(Name = "Street", ResourceType = typeof(Resources))]
        public string STREETNAME { get; set; }
        
        [StringLength(100)]
        [Display(Name = "Building", ResourceType = typeof(Resources))]
        public string BUILDINGNAME { get; set; }
        [StringLength(10)]
        [Display(Name = "Number", ResourceType = typeof(Resources))]
        public string BUILDINGNUMBER { get; set; }

        [StringLength(100)]
        [Display(Name = "City", ResourceType = typeof(Resources))]
        public string CITYNAME { get; set; }

        [StringLength(20)]
        [Display(Name = "Postalzone", ResourceType = typeof(Resources))]
        public string POSTALZONE { get; set; }
        
        [StringLength(100)]
        [Display(Name = "Countrysubentity", ResourceType = typeof(Resources))]
        public string COUNTRYSUBENTITY { get; set; }

        /// <summary>
        /// CCODE3 is required here, unlike on parties and companies, so every address must name a
        /// country.
        /// </summary>
        [Required]
        [StringLength(3)]
        [Display(Name= "Country", ResourceType = typeof(Resources))]
        [ForeignKey("Nazione")]
        public string CCODE3 { get; set; }

        [Required]
        [DefaultValue(true)]
        [Display(Name="Enabled", ResourceType = typeof(Resources))]
        public bool ATTIVO { get; set; }

        /// <summary>
        /// ADCODE refers to an AddressType row and is Int16 to match AddressType.ADCODE.
        /// </summary>
        [Required]
        [Display(Name = "AddressTypeId", ResourceType = typeof(Resources))]
        [ForeignKey("TipoIndirizzo")]
        public Int16 ADCODE { get; set; }
        
        [Required]
        [DefaultValue(false)]
        [Display(Name="Default", ResourceType = typeof(Resources))]
        public bool DEFAULTADD { get; set; }

        [Required]
        [Display(Name = "CreationTime", ResourceType = typeof(Resources))]
        public long CREATIONDATETIME { get; set; }
        [Required]
        [Display(Name = "UpdateTime", ResourceType = typeof(Resources))]
        [DefaultValue(0)]
        public long MODIFYDATETIME { get; set; }
        /// <summary>
        /// USERCREATOR has no Required attribute, unlike the audit fields above it. Being a
        /// non-nullable int, it still holds a value, 0 when never set.
        /// </summary>
        [Display(Name = "UserCreator", ResourceType = typeof(Resources))]
        public int USERCREATOR { get; set; }

        public virtual CountryModel Nazione { get; set; }
        public virtual AddressType TipoIndirizzo { get; set; }
        public virtual RecordAnagrafico Anagrafico { get; set; }

        /// <summary>
        /// STREETNAME starts as an empty string rather than null, and ATTIVO starts true. The other
        /// constructors inherit both through chaining.
        /// </summary>
        public RecordIndirizzo()
        {
            this.STREETNAME = "";
            this.ATTIVO = true;
        }

        public RecordIndirizzo(int ditta) : this()
        {
            this.IDDITTA = ditta;
            
        }
        /// <summary>
        /// For (2, 15), the parameterless and one-argument constructors run first, giving IDDITTA
        /// 2, PARTYID 15, ATTIVO true and an empty STREETNAME. ADDRESSID stays 0.
        /// </summary>
        public RecordIndirizzo(int ditta, int party) : this(ditta)
        {
            this.PARTYID = party;
            
        }

        /// <summary>
        /// Lists the ids, the creation time and the street details separated by spaces, with no
        /// banner or closing marker as the other entities' ToString methods add.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            result += "partid " + this.PARTYID.ToString() + " ";
            result += "indirizzo id " + this.ADDRESSID.ToString() + " ";
            result += "creationdatetime " + this.CREATIONDATETIME.ToString() + " ";
            result += "ditta " + this.IDDITTA.ToString() + " ";
            result += "indirizzo " + this.STREETNAME + " ";
            result += "numero " + this.BUILDINGNUMBER + " ";
            result += "building " + this.BUILDINGNAME + " ";
            return result;
        }

    }

    [Table("DB01_ADDRESSTYPE")]
    public class AddressType
    {
        /// <summary>
        /// ADCODE is assigned by the caller, not generated, and is the value that
        /// RecordIndirizzo.ADCODE refers to.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Display(Name = "AddressTypeId", ResourceType = typeof(Resources))]
        public Int16 ADCODE { get; set; }

        [Required]
        [StringLength(20)]
        [Display(Name = "Description", ResourceType = typeof(Resources))]
        public string DESCRIPTION { get; set; }

        [StringLength(100)]
        [Display(Name = "Comments", ResourceType = typeof(Resources))]
        public string COMMENT { get; set; }
    }
}
