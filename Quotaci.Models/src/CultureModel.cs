/*
 * Maps a language or culture entry of table Cultures, keyed by CCODE of up to 10 characters. It
 * holds a required description, an optional culture code and ISO value, a creation timestamp and
 * an int enabled flag. DisplayName supplies fixed English labels instead of the resource lookup
 * used by the other entities.
 */
namespace Quotaci.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cultures")]
    public class CultureModel
    {
        [Key]
        [StringLength(10)]
        [DisplayName("Language / Culture Name CODE")]
        public string CCODE { get; set; }

        [Required]
        [StringLength(200)]
        [DisplayName("Language / Culture Name")]
        public string DESCRIPTION { get; set; }

        [StringLength(6)]
        [DisplayName("Culture Code")]
        public string CULTURECODE { get; set; }

        [StringLength(3)]
        [DisplayName("ISO 639x Value")]
        public string ISOVALUE { get; set; }

        [Required]
        [DefaultValue(0)]
        [DisplayName("Creation Date Time")]
        public long CREATIONDATETIME { get; set; }

        [Required]
        [DefaultValue(0)]
        [DisplayName("Enabled")]
        public int ATTIVATO { get; set; }
    }
}
