/*
 * Maps a country row of table Countries, keyed by its three-character code. It holds a name, an
 * optional two-character code and a numeric ISOUNM49 value, and can link through CURRCODE3 to a
 * CurrencyModel.
 */
namespace Quotaci.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Countries")]
    public class CountryModel
    {
        [Key]
        [StringLength(3)]
        public string CCODE3 { get; set; }
        [Required]
        [StringLength(200)]
        public string COUNTRY { get; set; }

        [StringLength(2)]
        public string CCODE2 { get; set; }

        public int ISOUNM49 { get; set; }

        [Required]
        [DefaultValue(0)]
        public long CREATIONDATETIME { get; set; }

        /// <summary>
        /// ATTIVATO is an int flag here, not a bool like the ATTIVO flags on the party and address
        /// entities.
        /// </summary>
        [Required]
        [DefaultValue(0)]
        public int ATTIVATO { get; set; }

        [StringLength(3)]
        [ForeignKey("Moneta")]
        public string CURRCODE3 { get; set; }
        
        public virtual CurrencyModel Moneta { get; set; }
    }
}
