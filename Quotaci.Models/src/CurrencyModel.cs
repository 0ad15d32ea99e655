/*
 * Maps a currency row of table Currency, keyed by its three-character code, with a numeric code, a
 * decimal count and an enabled flag. NazioniMoneta lists the countries that refer to this
 * currency.
 */
namespace Quotaci.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Currency")]
    public class CurrencyModel
    {
        [Key]
        [StringLength(3)]
        public string CURRCODE3 { get; set; }

        [Required]
        [StringLength(50)]
        public string DESCRIPTION { get; set; }
        
        public Int16 CURRNUM { get; set; }

        public Int16 NDECIMALI { get; set; }

        [Required]
        [DefaultValue(true)]
        public bool ENABLED { get; set; }

        /// <summary>
        /// Starts NazioniMoneta as an empty HashSet, so callers can add countries to a new currency
        /// without a null check.
        /// </summary>
        public CurrencyModel() {
            this.NazioniMoneta = new HashSet<CountryModel>();

        }
        public virtual  ICollection<CountryModel> NazioniMoneta { get; set; }
    }
}
