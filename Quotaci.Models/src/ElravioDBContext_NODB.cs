/*
 * Keeps reference data for quotations in plain in-memory lists instead of a database, and answers
 * lookups on them. The constructor fills only the base quantity kinds, four ISO units and one
 * currency. Every other list stays null until a caller assigns it, so each query needs its source
 * list set first: a LINQ query over a null source throws ArgumentNullException. The company
 * lookups filter by company id and return "" when nothing fits. The two payment methods build
 * readable descriptions from resource strings and each payment's instalments, writing the results
 * back onto the shared PaymentModel objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bralarex.Resources;
using Bralarex.TimeFunction.Port;
using System.Collections;


namespace Quotaci.Models
{
    public class MekDBContext_NODB
    {
        public TimeClass TC = new TimeClass();
        /// <summary>
        /// The order of steps matters here. UnitaBaseISQ is filled before UnitaISO because each ISO
        /// unit finds its BaseUnit by matching ISQ in that list. ValutaDefault is picked only after
        /// Valute exists. A code with no match would leave BaseUnit or ValutaDefault null through
        /// FirstOrDefault. Only the forward link is set: each BaseUnitISQ.UnitaIso collection stays
        /// empty.
        /// </summary>
        public MekDBContext_NODB() {
            {
                //Inizializziamo le unità di misura ISO di base
                UnitaBaseISQ = new List<BaseUnitISQ>() {
                new BaseUnitISQ{ ISQ = "DN" , DESCRIPTION = "density" } ,
                new BaseUnitISQ{ ISQ = "L" , DESCRIPTION = "length" } ,
                new BaseUnitISQ{ ISQ = "L2" , DESCRIPTION = "surface" } ,
                new BaseUnitISQ{ ISQ = "L3" , DESCRIPTION = "volume" } ,
                new BaseUnitISQ{ ISQ = "M" , DESCRIPTION = "mass" } ,
                new BaseUnitISQ{ ISQ = "N" , DESCRIPTION = "amount" } ,
                new BaseUnitISQ{ ISQ = "T" , DESCRIPTION = "time" } ,
                };
                //Inizializziamo le unità di misura
                UnitaISO = new List<ISOUnits>() {
                    new ISOUnits{ ISOCODE = "MMT", ISODESC = "Millimeter" , ISQ = "L", ATTIVO = true,  BaseUnit = (from b in UnitaBaseISQ
                                                                          where b.ISQ == "L"
                                                                          select b).FirstOrDefault()},
                    new ISOUnits{ ISOCODE = "KGM", ISODESC = "Kilogram" , ISQ = "M", ATTIVO = true ,  BaseUnit = (from b in UnitaBaseISQ
                                                                          where b.ISQ == "M"
                                                                          select b).FirstOrDefault()},
                    new ISOUnits{ ISOCODE = "MTK", ISODESC = "Squaremeter" , ISQ = "L2", ATTIVO = true ,  BaseUnit = (from b in UnitaBaseISQ
                                                                          where b.ISQ == "L2"
                                                                          select b).FirstOrDefault()},
                    new ISOUnits{ ISOCODE = "HOH", ISODESC = "hundredths of hour" , ISQ = "T", ATTIVO = true ,  BaseUnit = (from b in UnitaBaseISQ
                                                                          where b.ISQ == "T"
                                                                          select b).FirstOrDefault()},
                };
                //Inizializziamo le valute.
                Valute = new List<CurrencyModel>() {
                new CurrencyModel{ CURRCODE3 = "EUR", DESCRIPTION = "Euro" , CURRNUM = 978},
                };
                //Imposta default euro
                ValutaDefault = (from v in Valute
                                 where v.CURRCODE3 == "EUR"
                                 select v).FirstOrDefault();
            }
        }
        /// <summary>
        /// No list from here to PaymentRate is given a value by the constructor, so each is null
        /// until a caller assigns it.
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
        public List<PaymentClassModel> PaymentClassi { get; set; }
        public List<PaymentBaseCaloloModel> PaymentTipoCalcolo { get; set; }
        public List<PaymentModel> PaymentPagamenti { get; set; }
        public List<PaymenRateModel> PaymentRate { get; set; }

        /// <summary>
        /// Set by the constructor to the EUR record, the only currency it seeds; it keeps pointing
        /// to that object even if Valute is replaced later.
        /// </summary>
        public CurrencyModel ValutaDefault { get; set; }
        public ICollection NazioniAttivate()
        {
            // Keeps countries whose ATTIVATO equals 1 and returns them as a new List, exposed as a
            // non-generic ICollection.
            return (from a in Countries
                    where a.ATTIVATO.Equals(1)
                    select a).ToList();

        }
        /// <summary>
        /// //restituice ma lista di VAT associate all' azienda connessa.
        /// </summary>
        /// <param name="ditta"></param>
        /// <returns></returns>
        public ICollection VATAziendaAttive(int ditta)
        {
            // A record passes only if DATEEND is 0, it belongs to the given company and ATTIVO is
            // true; records with any nonzero DATEEND are left out.
            return (from s in VatAzienda
                    where s.DATEEND.Equals(0) && s.IDDITTA.Equals(ditta) && s.ATTIVO.Equals(true)
                    select s).ToList();
        }
        public string DefaultCodeVATAzienda(int ditta)
        {
            // This "" is also the answer when the default record exists but its code is blank.
            string ritorno = "";
            // Takes the first open record of the company flagged ADEFAULT. If several are flagged,
            // list order decides which one wins.
            RecordMyVAT response = (from s in VatAzienda
                                    where s.DATEEND.Equals(0) && s.IDDITTA.Equals(ditta) && s.ADEFAULT.Equals(true)
                                    select s).FirstOrDefault();
            if (response != null)
            {
                // A VATID that is only spaces counts as missing, so the method falls through and
                // returns "".
                if (response.VATID.Trim().Length > 0)
                {
                    return response.VATID;
                }
            }

            return ritorno;
        }
        public ICollection UMAziendaAttive(int ditta)
        {
            // Returns every unit record of the company, with no default or end-date filter, unlike
            // the VAT lookup.
            return (from s in UnitaMisuraAzienda
                    where s.IDDITTA.Equals(ditta)
                    select s).ToList();
        }
        public string DefaultCodeUM(int ditta)
        {
            string ritorno = "";
            // Same pattern as the VAT default: the first record of the company with ADEFAULT set
            // wins, and a blank UM gives "".
            RecordUM response = (from s in UnitaMisuraAzienda
                                 where s.IDDITTA.Equals(ditta) && s.ADEFAULT.Equals(true)
                                 select s).FirstOrDefault();
            if (response != null)
            {
                if (response.UM.Trim().Length > 0)
                {
                    return response.UM;
                }
            }

            return ritorno;
        }
        public string DefaultCodeUMP23(int ditta)
        {
            string ritorno = "";
            // Identical to DefaultCodeUM except that it selects on the separate ADEFAULTP23 flag,
            // so a company can have two different default units.
            RecordUM response = (from s in UnitaMisuraAzienda
                                 where s.IDDITTA.Equals(ditta) && s.ADEFAULTP23.Equals(true)
                                 select s).FirstOrDefault();
            if (response != null)
            {
                if (response.UM.Trim().Length > 0)
                {
                    return response.UM;
                }
            }

            return ritorno;
        }
        /// <summary>
        /// Restituisce il codice del codificatore ISO R20
        /// </summary>
        /// <param name="ditta"></param>
        /// <param name="miaum"></param>
        /// <returns></returns>
        public string GetMioISOCode(int ditta, string miaum)
        {
            // The unit is matched by exact, case-sensitive string equality on UM within the
            // company.
            RecordUM response = (from u in UnitaMisuraAzienda
                                 where u.IDDITTA.Equals(ditta) && u.UM.Equals(miaum)
                                 select u).FirstOrDefault();

            // Returns "" when the company has no such unit. ISOCODE carries no Required attribute,
            // so a found record can still yield null.
            return response != null ? response.ISOCODE : "";
        }
        /// <summary>
        /// Oltre a restituire la collezione sistema la descrizione di tutti i pagamenti prendendola dalla lingua corrente
        /// oppure se è in nota nel riferimento notatemp
        /// </summary>
        /// <returns></returns>
        public ICollection PagamenttiCollection()
        {
            // ToList copies only the list, not the records: every description and flag set below
            // changes the objects held in PaymentPagamenti.
            List<PaymentModel> result = PaymentPagamenti.ToList();
            if (result.Count > 0)
            {
                // The totals and the day flag are reset for each payment so values never carry
                // over from the previous record.
                double totimponibile = 0;
                double totimposta = 0;
                bool isdaysfine = false;
                foreach (var record in result)
                {
                    totimponibile = 0;
                    totimposta = 0;
                    isdaysfine = false;
                    if (record.ClassePagamento != null)
                    {
                        // The description starts from the resource string keyed by the payment
                        // class name, and is rebuilt from scratch on every call. Without a class,
                        // the payment's own note text is used.
                        record.DESCRIPTION = Resources.ResourceManager.GetString(record.ClassePagamento.NAME);
                    }
                    else
                    {
                        record.DESCRIPTION = "NOTE: " + record.MIENOTE;
                    }
                    // Instalments are walked in RIGA order so the pieces of the text follow the
                    // instalment sequence.
                    foreach (var item in record.Rate.OrderBy(u => u.RIGA))
                    {
                        totimponibile += item.PERCIMPONIBILE ?? 0;
                        totimposta += item.PERCIMPOSTA ?? 0;
                        // Only count types 2 and 3 add the day offset of each instalment;
                        // isdaysfine records that at least one offset was written.
                        if (record.IDPAYTYPECOUNT == 3|| record.IDPAYTYPECOUNT == 2)
                        {
                            if (item.GIORNISPOSTAMENTO != null && item.GIORNISPOSTAMENTO > 0)
                            {
                                record.DESCRIPTION = record.DESCRIPTION + " " + item.GIORNISPOSTAMENTO.ToString();
                                isdaysfine = true;
                            }
                        }
                        // For an advance instalment, the percentage is shown only when there are
                        // several instalments and the taxable and tax percentages agree. The
                        // Advanced label is added in either case.
                        if (item.ANTICIPO != null && item.ANTICIPO == true)
                        {
                            if (record.Rate.Count > 1)
                            {
                                if(item.PERCIMPONIBILE == item.PERCIMPOSTA)
                                {
                                    record.DESCRIPTION = record.DESCRIPTION + " " + item.PERCIMPONIBILE.ToString()+"%";
                                }
                            }
                            record.DESCRIPTION = record.DESCRIPTION + " " + Resources.Advanced;
                        }
                        // With more than one instalment, a comma follows every piece and the last
                        // one is removed below. Example with two instalments of 30 and 60 days on
                        // type 3: "X 30, 60," becomes "X 30, 60", then gets the Days and
                        // Endofmonth words.
                        if (record.Rate.Count > 1)
                        {
                            record.DESCRIPTION += ",";
                        }
                    }
                    // A single instalment never gets a comma, so nothing is trimmed for it.
                    if (record.Rate.Count > 1)
                    {
                        // eliamina l'ultima virgola
                        record.DESCRIPTION = record.DESCRIPTION.Remove(record.DESCRIPTION.Count() - 1);
                    }
                    if (isdaysfine)
                    {
                        record.DESCRIPTION = record.DESCRIPTION + " " + Resources.Days; // giorni successivi alla fattura
                    }
                    // The suffix depends on the count type: type 2 adds Date and Invoice words,
                    // type 3 adds Endofmonth, and any other type adds nothing.
                    switch (record.IDPAYTYPECOUNT)
                    {
                        case 2:
                            record.DESCRIPTION = record.DESCRIPTION + " " + Resources.Date + " " + Resources.Invoice;// giorni successivi alla fattura
                            break;
                        case 3:
                            record.DESCRIPTION = record.DESCRIPTION + " " + Resources.Endofmonth;
                            break;
                    }

                    // The split is marked valid only when both taxable and tax percentages sum to
                    // exactly 100. For example, 50+50 on both gives true, while 100 taxable with 0
                    // tax gives false. Missing percentages count as 0.
                    if (totimponibile == 100 && totimposta == 100)
                    {
                        record.OKSUDDIVISIONE = true;
                    }
                    else
                    {
                        record.OKSUDDIVISIONE = false;
                    }
                    // NUMERORATE counts every instalment, advances included.
                    record.NUMERORATE = record.Rate.Count;
                }
            }
            // List<T> implements ICollection, so this cast always succeeds and returns the same
            // list built above.
            ICollection result2 = (ICollection)result;
            return result2;
        }

        /// <summary>
        /// Restituisce la descrizione del pagamento indicato prendendola dalla lingua corrente
        /// oppure se è in nota nel riferimento notatemp
        /// </summary>
        /// <returns></returns>
        public string GetDescrizionePagamento(string codicepag)
        {
            // Stays "" when no payment has the given PAYCODE.
            string resultDescrizione = "";
            // Runs the same description logic as PagamenttiCollection, but for the first payment
            // whose PAYCODE matches. Like that method, it also writes DESCRIPTION, OKSUDDIVISIONE
            // and NUMERORATE back onto the stored record.
            PaymentModel pagamento = (from p in PaymentPagamenti
                                      where p.PAYCODE.Equals(codicepag)
                                      select p).FirstOrDefault();


            if (pagamento != null)
            {
                {
                    double totimponibile = 0;
                    double totimposta = 0;
                    bool isdaysfine = false;

                    if (pagamento.ClassePagamento != null)
                    {
                        pagamento.DESCRIPTION = Resources.ResourceManager.GetString(pagamento.ClassePagamento.NAME);
                    }
                    else
                    {
                        pagamento.DESCRIPTION = "NOTE: " + pagamento.MIENOTE;
                    }
                    // Same walk as in PagamenttiCollection: RIGA order, day offsets for types 2
                    // and 3, advance labels, and commas between several instalments.
                    foreach (var item in pagamento.Rate.OrderBy(u => u.RIGA))
                    {
                        totimponibile += item.PERCIMPONIBILE ?? 0;
                        totimposta += item.PERCIMPOSTA ?? 0;
                        if (pagamento.IDPAYTYPECOUNT == 3 || pagamento.IDPAYTYPECOUNT == 2)
                        {
                            if (item.GIORNISPOSTAMENTO != null && item.GIORNISPOSTAMENTO > 0)
                            {
                                pagamento.DESCRIPTION = pagamento.DESCRIPTION + " " + item.GIORNISPOSTAMENTO.ToString();
                                isdaysfine = true;
                            }
                        }
                        if (item.ANTICIPO != null && item.ANTICIPO == true)
                        {
                            if (pagamento.Rate.Count > 1)
                            {
                                if (item.PERCIMPONIBILE == item.PERCIMPOSTA)
                                {
                                    pagamento.DESCRIPTION = pagamento.DESCRIPTION + " " + item.PERCIMPONIBILE.ToString() + "%";
                                }
                            }
                            pagamento.DESCRIPTION = pagamento.DESCRIPTION + " " + Resources.Advanced;
                        }
                        if (pagamento.Rate.Count > 1)
                        {
                            pagamento.DESCRIPTION += ",";
                        }
                    }
                    if (pagamento.Rate.Count > 1)
                    {
                        // eliamina l'ultima virgola
                        pagamento.DESCRIPTION = pagamento.DESCRIPTION.Remove(pagamento.DESCRIPTION.Count() - 1);
                    }
                    if (isdaysfine)
                    {
                        pagamento.DESCRIPTION = pagamento.DESCRIPTION + " " + Resources.Days; // giorni successivi alla fattura
                    }
                    switch (pagamento.IDPAYTYPECOUNT)
                    {
                        case 2:
                            pagamento.DESCRIPTION = pagamento.DESCRIPTION + " " + Resources.Date + " " + Resources.Invoice;// giorni successivi alla fattura
                            break;
                        case 3:
                            pagamento.DESCRIPTION = pagamento.DESCRIPTION + " " + Resources.Endofmonth;
                            break;
                    }

                    // Same exact-100 rule as the collection version: both percentage totals must
                    // reach 100 for the split to be marked valid.
                    if (totimponibile == 100 && totimposta == 100)
                    {
                        pagamento.OKSUDDIVISIONE = true;
                    }
                    else
                    {
                        pagamento.OKSUDDIVISIONE = false;
                    }
                    pagamento.NUMERORATE = pagamento.Rate.Count;
                    // Returns the text just built, which is also left stored on the payment
                    // record.
                    resultDescrizione = pagamento.DESCRIPTION;
                }
            }
            return resultDescrizione;
        }
    }
}
