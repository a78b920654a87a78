/*
 * Holds one key with a single typed value. Each constructor passes its value to the matching
 * SetValue overload. That overload stores the value in that type's field, sets DataType to match
 * and resets Length and Decimal. Fields of the other types keep whatever they held before, so
 * DataType is what tells a reader which Value property is current. The plain property setters
 * change only their own field and leave DataType, Length and Decimal alone.
 */
namespace Peltator.Api.LGeo {
    public class LGeoAttribute {
        /// <summary>
        /// Backs Decimal; every SetValue overload resets it to zero except the three-argument
        /// double one, which stores deci.
        /// </summary>
        private int m_nDecimal;
        /// <summary>
        /// Backs Length; only the string overload and the two- and three-argument double overloads
        /// leave it nonzero.
        /// </summary>
        private ushort m_nLength;
        private string m_ValueString;
        private int m_ValueInt32;
        private long m_ValueInt64;
        private bool m_ValueBool;
        private double m_ValueDouble;
        private LGeoDateTime m_DateTime;
        private string m_Key;
        private LGeoDatatypeEnum m_Datatype;
        private int m_Decimal;

        /// <summary>
        /// The argument type picks the SetValue overload and so the DataType: an integer literal
        /// such as 5 picks the int constructor, giving lgeoInt32 rather than lgeoInt64.
        /// </summary>
        public LGeoAttribute(string key, string value) { m_Key = key; SetValue(value); }
        public LGeoAttribute(string key, double value) { m_Key = key; SetValue(value); }
        public LGeoAttribute(string key, int value) { m_Key = key; SetValue(value); }
        public LGeoAttribute(string key, long value) { m_Key = key; SetValue(value); }
        public LGeoAttribute(string key, bool value) { m_Key = key; SetValue(value); }
        public LGeoAttribute(string key, LGeoDateTime datetime) { m_Key = key; SetValue(datetime); }

        public LGeoDateTime DateTime {
            get {
                return m_DateTime;
            }
            set { m_DateTime = value; }
        }

        public bool ValueBool {
            get {
                return m_ValueBool;
            }
            set { m_ValueBool = value; }
        }

        public double ValueDouble {
            get { return m_ValueDouble; }
            set { m_ValueDouble = value; }
        }

        public ushort Length {
            get { return m_nLength; }
            set { m_nLength = value; }
        }

        public int Decimal {
            get { return m_nDecimal; }
            set { m_nDecimal = value; }
        }

        /// <summary>
        /// Writing DataType moves no value between fields; it only changes which field counts as
        /// current.
        /// </summary>
        public LGeoDatatypeEnum DataType {
            get { return m_Datatype; }
            set { m_Datatype = value; }
        }

        public string ValueString {
            get { return m_ValueString; }
            set { m_ValueString = value; }
        }

        public long ValueInt64 {
            get { return m_ValueInt64; }
            set { m_ValueInt64 = value; }
        }

        public int ValueInt32 {
            get { return m_ValueInt32; }
            set { m_ValueInt32 = value; }
        }

        public string Key {
            get { return m_Key; }
            set { m_Key = value; }
        }

        public void SetValue(double value) {
            m_ValueDouble = value;
            m_nLength = 0;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoDouble;
        }

        public void SetValue(double value, int length) {
            m_ValueDouble = value;
            // In the default unchecked context the cast keeps the low 16 bits, so a length of
            // 70000 becomes 4464 and -1 becomes 65535.
            m_nLength = (ushort) length;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoDouble;
        }

        public void SetValue(double value, int length, int deci) {
            m_ValueDouble = value;
            m_nLength = (ushort) length;
            m_nDecimal = deci;
            m_Datatype = LGeoDatatypeEnum.lgeoDouble;
        }

        public void SetValue(int value) {
            m_ValueInt32 = value;
            m_nLength = 0;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoInt32;
        }

        public void SetValue(long value) {
            m_ValueInt64 = value;
            m_nLength = 0;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoInt64;
        }

        public void SetValue(string value) {
            m_ValueString = value;
            // A null value throws NullReferenceException here, after m_ValueString is already set
            // and before DataType changes. A string longer than 65535 characters wraps the same
            // way as the cast above.
            m_nLength = (ushort) value.Length;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoString;
        }

        public void SetValue(LGeoDateTime datetime) {
            m_DateTime = datetime;
            m_nLength = 0;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoDateTime;
        }

        public void SetValue(bool value) {
            m_ValueBool = value;
            m_nLength = 0;
            m_nDecimal = 0;
            m_Datatype = LGeoDatatypeEnum.lgeoBool;
        }
    }
}
