using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Links a user indication to a booking, with the total amount and the amount per hectare.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungBenutzerindikationen")]
    /// <summary>
    /// Repraesentiert einen an einer Buchung beteiligten Pflanzenschutzindikator.
    /// </summary>
    public class BuchungBenutzerindikation : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the use indicator identification attribute
        /// </summary>
        /// <value>The use indicator identification attribute</value>
        [XmlElement("BENINDIKATIONID")]
        public int BenutzerindikationId { set; get; }
        /// <summary>
        /// Gets or sets the overall amount
        /// </summary>
        /// <value>The overall amount</value>
        [XmlElement("MENGEGES")]
        public float Gesamtmenge { set; get; }
        /// <summary>
        /// Gets or sets the amount in ha
        /// </summary>
        /// <value>The amount in ha</value>
        [XmlElement("MENGEHA")]
        public float MengeProHa { set; get; }

        /// <summary>
        /// Joins the four fields with '~', for example 12~7~3.5~0.25; FromString relies on this
        /// exact field order.
        /// </summary>
        public string ToString()
        {
            // float.ToString uses the current culture, so a decimal comma can appear where a
            // decimal point is expected.
            return string.Join('~'.ToString(), new List<string> {BuchungId.ToString(), BenutzerindikationId.ToString(), Gesamtmenge.ToString(), MengeProHa.ToString()});
        }

        /// <summary>
        /// Parses the '~'-separated format produced by ToString, in the order BuchungId,
        /// BenutzerindikationId, Gesamtmenge, MengeProHa.
        /// </summary>
        public static BuchungBenutzerindikation FromString(string bookingIndicatorString)
        {
            var retVal = new BuchungBenutzerindikation();
            try
            {
                // Fewer than four parts cause an index error, which is wrapped by the catch below;
                // extra parts are ignored.
                var splitted = bookingIndicatorString.Split('~');
                retVal.BuchungId = Int32.Parse(splitted[0]);
                retVal.BenutzerindikationId = Int32.Parse(splitted[1]);
                // Parsing also uses the current culture, so text written under a different culture
                // may fail or give other numbers.
                retVal.Gesamtmenge = float.Parse(splitted[2]);
                retVal.MengeProHa = float.Parse(splitted[3]);
            }
            catch (Exception e)
            {
                // Every parse failure, including a null input, surfaces as this one exception with
                // the original error as its inner exception.
                throw new Exception("Booking indicator couldn't be created from a string...", e);
            }
            return retVal;
        }
    }
}
