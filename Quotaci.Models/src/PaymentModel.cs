/*
 * Maps payment terms across four tables: classes in PY01_CLASS, calculation methods in
 * PY03_PAYTYPECOUNT, the terms themselves in PY02_PAYMENT and each term's instalment lines in
 * PY04_DEADLINES. Each PaymentModel must reference one class and one calculation method through
 * required foreign keys, and both parent types list their terms in Pagamenti. Instalment lines are
 * keyed by the term's PAYCODE plus a line number, RIGA, and point back to their term through
 * Pagamento.
 */
namespace Quotaci.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Bralarex.Resources;
    /// <summary>
    ///  gestione pagamenti 
    /// </summary>


    [Table("PY01_CLASS")]
    public class PaymentClassModel
    {
        
        [Key]
        public int IDPAYCLASS { get; set; }

        [Required]
        [StringLength(100)]
        public string NAME { get; set; }

        [StringLength(200)]
        public string DESCRIPTION { get; set; }

        public virtual ICollection<PaymentModel> Pagamenti { get; set; }
    }

    [Table("PY03_PAYTYPECOUNT")]
    public class PaymentBaseCaloloModel
    {
        [Key]
        public Int16 IDPAYTYPECOUNT { get; set; }
        
        [Required]
        [StringLength (50)]
        public string DESCRIPTION { get; set; }
        
        [StringLength(100)]
        public string NOTE { get; set; }

        public virtual ICollection<PaymentModel> Pagamenti { get; set; }

    }

    [Table("PY02_PAYMENT")]
    public class PaymentModel
    {
        
        [Key]
        [StringLength(4)]
        public string PAYCODE { get; set; }

        [StringLength(200)]
        [Display(Name = "Paymentterms", ResourceType = typeof(Resources))]
        public string DESCRIPTION { get; set; }

        [StringLength(200)]
        public string MIENOTE { get; set; }
        
        [Required]
        [ForeignKey("ClassePagamento")]
        public int IDPAYCLASS { get; set; }

        [Required]
        [ForeignKey("MetodoDiCalcolo")]
        public Int16 IDPAYTYPECOUNT { get; set; }

        public virtual PaymentClassModel ClassePagamento { get; set; }
        public virtual PaymentBaseCaloloModel MetodoDiCalcolo { get; set; }

        /// <summary>
        /// Rate holds the instalment lines belonging to this term.
        /// </summary>
        public virtual ICollection<PaymenRateModel> Rate { get; set; }
        /// <summary>
        /// NUMERORATE and OKSUDDIVISIONE are NotMapped, so they exist only in memory and are
        /// neither stored in nor loaded from PY02_PAYMENT.
        /// </summary>
        [NotMapped]
        public int NUMERORATE { get; set; }
        [NotMapped]
        public bool OKSUDDIVISIONE { get; set; }
        public PaymentModel() { }
       
    }

    [Table("PY04_DEADLINES")]
    public class PaymenRateModel
    {
        /// <summary>
        /// PAYCODE is both the first key column and the foreign key to Pagamento, so every line is
        /// tied to exactly one term. RIGA then numbers the lines within that term.
        /// </summary>
        [Key]
        [StringLength(4)]
        [Column (Order = 0)]
        [ForeignKey ("Pagamento")]
        public string PAYCODE { get; set; }
        
        [Key]
        [Column(Order = 1)]
        public Int16 RIGA { get; set; }

        /// <summary>
        /// All scheduling, percentage and advance fields are nullable, so a line may leave any of
        /// them unset.
        /// </summary>
        public Int16? GIORNISPOSTAMENTO { get; set; }
        
        public Int16? GIORNOFISSO { get; set; }

        
        public double? PERCIMPONIBILE { get; set; }

        
        public double? PERCIMPOSTA { get; set; }
        
        public bool? ANTICIPO { get; set; }
        
        public virtual PaymentModel Pagamento { get; set; }


        public PaymenRateModel() { }
    }



}
