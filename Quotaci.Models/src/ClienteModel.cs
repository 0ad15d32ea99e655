/*
 * Maps a customer row of table PT03_CUSTOMERS to an annotated entity class, keyed by company and
 * party id. It links through navigation properties to the company, the party master record, a VAT
 * code and payment terms. The constructors chain, so the two-argument one also runs the
 * one-argument and parameterless ones: ATTIVO is set true first, then IDDITTA and a fresh
 * RecordAnagrafico for that company are set. For a positive id, PARTYID is then set and that
 * RecordAnagrafico is replaced by one carrying both ids. ToString gives a one-line debug summary.
 */
namespace Quotaci.Models
{
    using Bralarex.Resources;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("PT03_CUSTOMERS")]
    public class ClienteModel
    {
        /// <summary>
        /// IDDITTA and PARTYID together form the composite key, and Column Order 0 and 1 fixes
        /// their order within it.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [Display(Name="CompanyId", ResourceType=typeof(Resources))]
        public int IDDITTA { get; set; }
        [Key]
        [Column(Order = 1)]
        [Display(Name = "CompanyId", ResourceType = typeof(Resources))]
        public int PARTYID { get; set; }
        [Required]
        [StringLength(20)]
        [Display(Name = "CustomerID", ResourceType = typeof(Resources))]
        public string CUSTOMERID { get; set; }
        [Required]
        [DefaultValue(true)]
        [Display(Name="Enabled", ResourceType = typeof(Resources))]
        public bool ATTIVO { get; set; }

        /// <summary>
        /// Holds the key value for the VAT navigation property, at most 5 characters.
        /// </summary>
        [StringLength(5)]
        [Display(Name= "VATcode", ResourceType = typeof(Resources))]
        [ForeignKey("VAT")]
        public string VATID { get; set; }
        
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
        /// Holds the key value for Pagamento, limited to 4 characters to match
        /// PaymentModel.PAYCODE.
        /// </summary>
        [StringLength(4)]
        [ForeignKey("Pagamento")]
        [Display(Name = "Paymentterms", ResourceType = typeof(Resources))]
        public string PAYCODE { get; set; }

        public virtual RecordAzienda Azienda { get; set; }
        public virtual RecordAnagrafico Anagrafico { get; set; }
        public virtual RecordMyVAT VAT { get; set; }
        public virtual PaymentModel Pagamento { get; set; }

        /// <summary>
        /// ATTIVO is assigned here because DefaultValue(true) is only metadata and does not set the
        /// property on a new instance.
        /// </summary>
        public ClienteModel() { this.ATTIVO = true; }
        public ClienteModel(int ditta) : this()
        {
            this.IDDITTA = ditta;
            this.Anagrafico = new RecordAnagrafico(ditta);
           
        }
        /// <summary>
        /// For ditta 3 and id 7, PARTYID becomes 7 and Anagrafico is rebuilt as (3, 7). For id 0 or
        /// below, PARTYID stays 0 and Anagrafico becomes (3, 0). Either way the instance created by
        /// this(ditta) is replaced.
        /// </summary>
        public ClienteModel(int ditta, int id) : this(ditta)
        {
            if(id > 0 )
            {
                this.PARTYID = id;
                this.Anagrafico = new RecordAnagrafico(ditta, id);
            }
            else
            {
                this.Anagrafico = new RecordAnagrafico(ditta, 0);
            }
        }

        /// <summary>
        /// Concatenates a banner, PARTYID, CUSTOMERID and PAYCODE, and null strings concatenate as
        /// empty text. For example, PARTYID 7 with no customer id gives "... *************partid 7
        /// id cliente  pagamento...".
        /// </summary>
        public override string ToString()
        {
            string result = " ******* CLIENTE *************";
            result += "partid " + this.PARTYID.ToString() + " ";
            result += "id cliente " + this.CUSTOMERID + " ";
            result += "pagamento" + this.PAYCODE + " ";
            result += "*****";
            return result;
        }

    }

}
