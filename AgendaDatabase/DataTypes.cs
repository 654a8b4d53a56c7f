/*
 * Wraps single column values of a database row in typed holders that remember their column name,
 * keep a value and report whether it was set since the last Clear. Each holder formats its value
 * as an SQL literal through ValueSql, which the record classes paste into INSERT and UPDATE text.
 * Changed lets Libreria.GetSqlUpdate leave untouched columns out of an UPDATE.
 */
using System;

namespace AgendaDatabase
{
    public class DataTypes
    {
        public DataTypes() { }

        public class FieldDatabase
        {
            public string Field { get; set; }
            public string Parametro { get { return "@" + Field; } }
        }

        public class FieldBit : FieldDatabase
        {
            #region private fields
            private bool _value = false; 
            #endregion

            #region public fields
            /// <summary>
            /// Set by every Value assignment and reset only by Clear or by the Libreria readers
            /// after loading a row.
            /// </summary>
            public bool Changed = false;
            #endregion

            #region proprieta
            public void Clear(bool defautValue = false) { _value = defautValue; Changed = false; }
            public bool Value { get { return _value; } set { _value = value; Changed = true; } }
            /// <summary>
            /// Booleans are written as 1 or 0.
            /// </summary>
            public long ValueSql { get { if (_value) return 1; else return 0; } }
            #endregion

            #region constructor
            public FieldBit() { }
            #endregion
        }

        public class FieldDateTime : FieldDatabase
        {
            #region private fields
            /// <summary>
            /// 1900-01-01 serves as the empty value: Clear restores it and ValueSql turns it into
            /// SQL null.
            /// </summary>
            private DateTime _value = new DateTime(1900, 1, 1); 
            #endregion

            #region public fields
            public bool Changed = false;
            #endregion

            #region proprieta
            public void Clear() { _value = Convert.ToDateTime("01/01/1900"); Changed = false; }
            public DateTime Value { get { return _value; } set { _value = value; Changed = true; } }
            /// <summary>
            /// Any other value, including a time on that same day, is written as a #...# literal by
            /// Libreria.GetSqlDate.
            /// </summary>
            public string ValueSql { get { if (_value == new DateTime(1900, 1, 1)) return "null"; return Libreria.GetSqlDate(_value); } }
            #endregion

            #region constructor
            public FieldDateTime() { }
            #endregion
        }

        public class FieldDouble : FieldDatabase
        {
            #region private fields
            private double _value = 0; 
            #endregion

            #region public fields
            public bool Changed = false;
            #endregion

            #region proprieta
            public void Clear(double defautValue = 0) { _value = defautValue; Changed = false; }
            public double Value { get { return _value; } set { _value = value; Changed = true; } }
            /// <summary>
            /// Formats with the current culture and then swaps a decimal comma for a point, e.g.
            /// "3,5" becomes 3.5.
            /// </summary>
            public string ValueSql { get { return Libreria.GetSqlFloat(_value.ToString()); } }
            #endregion

            #region constructor
            public FieldDouble() { }
            #endregion
        }

        public class FieldLong : FieldDatabase
        {
            #region private fields
            private long _value = 0; 
            #endregion

            #region public fields
            public bool Changed = false;
            #endregion

            #region proprieta
            public void Clear(long defautValue = 0) { _value = defautValue; Changed = false; }
            public long Value { get { return _value; } set { _value = value; Changed = true; } }
            public long ValueSql { get { return _value; } }
            #endregion

            #region constructor
            public FieldLong() { }
            #endregion
        }

        public class FieldString : FieldDatabase
        {
            #region private fields
            private string _value = ""; 
            #endregion

            #region public fields
            public bool Changed = false;
            /// <summary>
            /// Zero or less means no limit; otherwise Value assignments are trimmed at the end and
            /// cut to this many characters.
            /// </summary>
            public int maxLength = 0;
            #endregion

            #region proprieta
            public void Clear(string defautValue = "") { _value = defautValue; Changed = false; }
            /// <summary>
            /// A string longer than maxLength is stored truncated, e.g. maxLength 10 keeps only the
            /// first 10 characters.
            /// </summary>
            public string Value { get { return _value; } set { _value = Libreria.GetTextMaxLength(value, maxLength); Changed = true; } }
            /// <summary>
            /// The literal is trimmed, quoted and has its quotes doubled, ready to be pasted into
            /// SQL text.
            /// </summary>
            public string ValueSql { get { return Libreria.GetSqlString(_value); } }
            #endregion

            #region constructor
            public FieldString() { }
            #endregion
        }
    }
}
