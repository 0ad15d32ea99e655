using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Bralarex.Resources;

namespace Quotaci.Models
{
    /// ========================AGGIORNATO AL 27/11/2013
    /// <summary>
    /// Entità iso2 aggiornata al 14/11/2013 descrizione della famiglia
    /// REAL NUMBER                          R006
    /// QUANTITÀ ELEMENTARI E GENERICHE      R007
    /// ILLUMINAZIONE E RADIAZIONI           R008
    /// TEMPERATURA                          R009
    /// MASSA, INERZIA E CARICHI MECCANICI   R010    
    /// TEMPO                                R011
    /// SSTEMI DI CONTO                      R012
    /// LUNGHEZZA, AREA E VOLUME             R013
    /// ENERGIA                              R014
    /// LAVORO MECCANICO                     R015
    /// TRASPORTO DI DATI E LOGICA           R016
    /// FLUIDODINAMICA                       R017
    /// FREQUENZA                            R018
    /// FUNZIONI                             R019
    /// CODIFICATORI                         R020
    /// </summary>
    [Table("MT01_BASEUNIT")]
    public class BaseUnitISQ
    {
        /// <summary>
        /// Starts with an empty collection so UnitaIso is never null, even though the in-memory ISO
        /// units do not fill it back.
        /// </summary>
        public BaseUnitISQ()
        {
            UnitaIso = new HashSet<ISOUnits>();
        }
        /// <summary>
        /// Two-character key; codes such as "L2" and "L3" use the full length.
        /// </summary>
        [Key]
        [StringLength(2)]
        public string ISQ { get; set; }
        [Required]
        [StringLength(20)]
        public string DESCRIPTION { get; set; }
        public virtual ICollection<ISOUnits> UnitaIso { get; set; }


    }
    /// ========================AGGIORNATO AL 27/11/2013
    /// <summary>
    /// Entità iso2 aggiornato al 14/11/2013
    /// Tutte le unità di misura con .. "003"  solo relative alla famiglia "R013: LUNGHEZZA, AREA  E VOLUME"
    /// </summary>
    [Table("MT02_ISOUNITS")]
    public class ISOUnits
    {
        [Key]
        [StringLength(3)]
        public string ISOCODE { get; set; }
        [Required]
        [StringLength(30)]
        public string ISODESC { get; set; }

        /// <summary>
        /// Limited to two characters, like base-unit keys; ISO units can link to "L2" or
        /// "L3".
        /// </summary>
        [StringLength(2)]
        [ForeignKey("BaseUnit")]
        public string ISQ { get; set; }
        [Required]
        [DefaultValue(false)]
        public bool ATTIVO { get; set; }


        public virtual BaseUnitISQ BaseUnit { get; set; }
    }

    /// <summary>
    /// Entità che gestisce la conversione da Unità di misura ISO a Misure base ISO2
    /// si raccomanda di inserire record con Qt = 1 
    /// </summary>
    [Table("MT05_ISOCONVERT")]
    public class ISOUnitsConvert
    {
        /// <summary>
        /// The composite key is ISOCODE1 then ISOCODE2, so each pair has at most one record; the
        /// reverse pair is a separate record.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(3)]
        [ForeignKey("ISOUnits1")]
        public string ISOCODE1 { get; set; }
        [Required]
        [Display(Name = "Qty", ResourceType = typeof(Resources))]
        [DefaultValue(1)]
        public double QT1 { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(3)]
        [ForeignKey("ISOUnits2")]
        public string ISOCODE2 { get; set; }
        [Required]
        [Display(Name = "Qty", ResourceType = typeof(Resources))]
        [DefaultValue(1)]
        public double QT2 { get; set; }


        public virtual ISOUnits ISOUnits1 { get; set; }
        public virtual ISOUnits ISOUnits2 { get; set; }
    }

    /// <summary>
    /// Questa tabella contiene la conversione per ISO3 la 3 dimensione:
    /// unita di misura, quadrata, Cubo
    /// </summary>
    [Table("MT06_ISO3DIM")]
    public class ISOUnits3Dimension
    {
        [Key]
        [StringLength(3)]
        [ForeignKey("ISOUnits")]
        public string ISOCODE { get; set; }
        [Required]
        [StringLength(3)]
        [ForeignKey("ISOUnitsSquare")]
        public string ISOCODESQUARE { get; set; }
        [Required]
        [StringLength(3)]
        [ForeignKey("ISOUnitsCube")]
        public string ISOCODECUBE { get; set; }

        public virtual ISOUnits ISOUnits { get; set; }
        public virtual ISOUnits ISOUnitsSquare { get; set; }
        public virtual ISOUnits ISOUnitsCube { get; set; }
    }

    /// <summary>
    /// Entità gestita in maniera UNIVERSALE per ogni applicazione
    /// identificativo ISO2 + MY dove espressione mia è uguale a (Country + Language)
    /// </summary>
    [Table("MT03_UM")]
    public class RecordUM
    {
        [Key]
        [Column(Order = 0)]
        [ForeignKey("Azienda")]
        [Display(Name = "CompanyId", ResourceType = typeof(Resources))]
        public int IDDITTA { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(3)]
        [Display(Name = "Unit Misure ID")]
        public string UM { get; set; }
        [Required]
        [StringLength(40)]
        [Display(Name = "Description", ResourceType = typeof(Resources))]
        public string DESCRIPTION { get; set; }
        [StringLength(3)]
        [ForeignKey("ISOC")]
        public string ISOCODE { get; set; }
        [Required]
        [DefaultValue(false)]
        public bool ADEFAULT { get; set; }

        /// <summary>
        /// Stored as a long and not as a DateTime, so timestamps are numbers in the encoding used
        /// by the time helpers.
        /// </summary>
        [Required]
        [Display(Name = "CreationTime", ResourceType = typeof(Resources))]
        public long CREATIONDATETIME { get; set; }
        [Required]
        [DefaultValue(0)]
        [Display(Name = "UpdateTime", ResourceType = typeof(Resources))]
        public long MODIFYDATETIME { get; set; }
        [Required]
        [ForeignKey("Creatore")]
        [Display(Name = "UserCreator", ResourceType = typeof(Resources))]
        public int USERCREATOR { get; set; }

        /// <summary>
        /// Not Required, unlike ADEFAULT, so records can omit it and it defaults to false.
        /// </summary>
        [DefaultValue(false)]
        public bool ADEFAULTP23 { get; set; }


        public virtual ISOUnits ISOC { get; set; }
    }

    /// <summary>
    /// Nell'anagrafica MIEUM in quest caso sono invertite le FK, sono utilizzate le UNITA di misura delOK 
    /// ISO così gli RS sono all'interno di UN codice chiave rappresentato dallo ISO
    ///* Scopo: mettere in relazione un codice di UM ISO con una countryloc e le UM's locali relative
    ///*        fa un'elenco di UM predefinite che devono essere prese in considerazione
    ///*        da un servizio generico senza database ma solo con la cache degli ASCX.
    /// *DATAEND      : true di il record è valido oppure no è ancora valido
    /// *CCODE3_LOC      : è il codice di localizzazione iso->3 c'è anche il riferimento a ccode3
    /// *                 che viene interpretato allo stesso modo ma con il riferimento alla country...
    /// *                 At the moment I agree us to leave the two fields because in some aspects the
    /// *                 Italian Law didn't impose continental rule but one only.
    /// *                 For simple amenity i leave the fields not and correlated.
    /// *MIAUM_ID     :   is the reference name arrived by locale cache server and converted in Miaum_Local
    /// *                utilityand combined with the clientsatellitescc M1_ID
    /// *MIAUM        :   è il nome dell'unitàMisura così come è riconosciuta dalla nazione indicata in
    /// *                CCODE. E' il dato che serve per riferiseri le name di Unit Of Measure quello
    /// *                che capisce l'utente della nazione
    /// *ISOCODE      :   E' il codice descritto sopra, dove non esitendo e non essendoci ancora e per
    /// *                molto tempo quantificate la possibilità di un lavoro tanto allargat
    /// ========================AGGIORNATO AL 27/11/2013
    /// </summary>
    [Table("MT04_UMMASTER")]
    public class RecordUMMaster
    {
        [Key]
        [Column(Order = 0)]
        [StringLength(3)]
        [Display(Name = "Country")]
        [ForeignKey("Nazione")]
        public string CCODE3 { get; set; }
        [Key]
        [Column(Order = 1)]
        [StringLength(3)]
        [Display(Name = "Unit Misure ID")]
        public string UM { get; set; }
        [Required]
        [StringLength(40)]
        public string DESCRIPTION { get; set; }
        [StringLength(3)]
        [ForeignKey("ISOC")]
        public string ISOCODE { get; set; }
        /// <summary>
        /// An integer end date where 0 means still valid, the same rule the VAT queries apply.
        /// </summary>
        [Required]
        [Display(Name = "End Date")]
        public int DATEEND { get; set; }

        [Required]
        [DefaultValue(false)]
        public bool ADEFAULT { get; set; }

        [DefaultValue(false)]
        public bool ADEFAULTP23 { get; set; }

        public virtual ISOUnits ISOC { get; set; }
        public virtual CountryModel Nazione { get; set; }
    }
}
