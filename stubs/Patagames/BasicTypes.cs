/*
 * Stand-in for the Patagames Pdfium.Net SDK: the PDF object types of namespace
 * Patagames.Pdf.Net.BasicTypes. pdfium's C API has no general object model, so these are managed
 * values. A dictionary is either managed (structure tree, marked-content parameters) or stands for an
 * annotation's dictionary in pdfium. pdfium can write only strings into an annotation dictionary,
 * so a value that is not a string is stored as a string holding its PDF spelling ("/Name",
 * "[700 72]") and read back as the same type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Patagames.Pdf.Net.Annotations;

namespace Patagames.Pdf.Net.BasicTypes
{
    /// <summary>
    /// Any PDF object. A bare instance stands for a value pdfium cannot read (array, dictionary, stream).
    /// </summary>
    public partial class PdfTypeBase
    {
        internal PdfTypeBase() { }

        /// <summary>The value as text for GetStringBy (null when it has none).</summary>
        internal virtual string Text => null;

        /// <summary>The value written in PDF syntax.</summary>
        internal virtual string Syntax => "null";

        /// <summary>Reads back a value stored by pdfium as a string: a "/Name", a "[...]" array of numbers and names, or a string.</summary>
        internal static PdfTypeBase FromSyntax(string s)
        {
            if (s.Length > 1 && s[0] == '/' && s.IndexOfAny(new[] { ' ', '[', ']', '(', ')' }) < 0)
                return PdfTypeName.Create(s.Substring(1));
            if (s.Length > 1 && s[0] == '[' && s[s.Length - 1] == ']')
            {
                var array = PdfTypeArray.Create();
                foreach (string token in s.Substring(1, s.Length - 2).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (token.Length > 1 && token[0] == '/') array.Add(PdfTypeName.Create(token.Substring(1)));
                    else if (float.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) array.Add(new PdfTypeNumber(number));
                    else return PdfTypeString.Create(s);
                }
                return array;
            }
            return PdfTypeString.Create(s);
        }
    }

    /// <summary>
    /// A reference to an indirect object.
    /// </summary>
    public partial class PdfTypeIndirect : PdfTypeBase
    {
        /// <summary>Wraps an object as if it were referenced.</summary>
        internal static PdfTypeIndirect Create(PdfTypeBase direct) => new PdfTypeIndirect { Direct = direct };

        /// <summary>The object referred to.</summary>
        public PdfTypeBase Direct { get; private set; }

        internal override string Text => Direct?.Text;
        internal override string Syntax => Direct?.Syntax ?? "null";
    }

    /// <summary>
    /// A name object.
    /// </summary>
    public partial class PdfTypeName : PdfTypeBase
    {
        /// <summary>Creates a name (without the slash).</summary>
        public static PdfTypeName Create(string value) => new PdfTypeName { Value = value ?? string.Empty };

        /// <summary>The name without the slash.</summary>
        public string Value { get; private set; }

        internal override string Text => Value;
        internal override string Syntax => "/" + Value;
    }

    /// <summary>
    /// A string object.
    /// </summary>
    public partial class PdfTypeString : PdfTypeBase
    {
        /// <summary>Creates a string; the flags (hex form, Unicode) change nothing here.</summary>
        public static PdfTypeString Create(string value, bool isHex = false, bool isUnicode = false) =>
            new PdfTypeString { UnicodeString = value ?? string.Empty };

        /// <summary>The text of the string.</summary>
        public string UnicodeString { get; private set; }

        internal override string Text => UnicodeString;
        internal override string Syntax => UnicodeString;
    }

    /// <summary>
    /// A number object.
    /// </summary>
    public partial class PdfTypeNumber : PdfTypeBase
    {
        internal PdfTypeNumber(float value) { FloatValue = value; }

        /// <summary>The value as a float.</summary>
        public float FloatValue { get; }

        /// <summary>The value as an integer (truncated).</summary>
        public int IntValue => (int)FloatValue;

        internal override string Text => Syntax;
        internal override string Syntax => FloatValue.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An array object.
    /// </summary>
    public partial class PdfTypeArray : PdfTypeBase, IEnumerable<PdfTypeBase>
    {
        private readonly List<PdfTypeBase> items = new List<PdfTypeBase>();

        /// <summary>Creates an empty array.</summary>
        public static PdfTypeArray Create() => new PdfTypeArray();

        /// <summary>The item at an index.</summary>
        public PdfTypeBase this[int index] => items[index];

        /// <summary>Appends an item.</summary>
        public void Add(PdfTypeBase value) => items.Add(value);

        /// <summary>Appends an integer.</summary>
        public void AddInteger(int value) => items.Add(new PdfTypeNumber(value));

        /// <summary>The integer at an index.</summary>
        public int GetIntegerAt(int index) => ((PdfTypeNumber)items[index]).IntValue;

        /// <summary>Enumerates the items.</summary>
        public IEnumerator<PdfTypeBase> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override string Syntax => "[" + string.Join(" ", items.Select(i => i.Syntax)) + "]";
    }

    /// <summary>
    /// A dictionary object: managed, or an annotation's dictionary held by pdfium.
    /// </summary>
    public partial class PdfTypeDictionary : PdfTypeBase
    {
        private readonly Dictionary<string, PdfTypeBase> items = new Dictionary<string, PdfTypeBase>();
        private readonly PdfAnnotation annot;

        internal PdfTypeDictionary() { }

        internal PdfTypeDictionary(PdfAnnotation annot) { this.annot = annot; }

        /// <summary>The value of a key; the getter throws KeyNotFoundException when it is missing.</summary>
        public PdfTypeBase this[string key]
        {
            get { return GetBy(key) ?? throw new KeyNotFoundException("The key '" + key + "' is not in the dictionary."); }
            set
            {
                if (annot == null) items[key] = value;
                else annot.SetString(key, value?.Syntax ?? string.Empty);
            }
        }

        /// <summary>True when the key is present.</summary>
        public bool ContainsKey(string key) => annot == null ? items.ContainsKey(key) : annot.HasKey(key);

        /// <summary>The value of a key, or null.</summary>
        public PdfTypeBase GetBy(string key)
        {
            if (annot == null) return items.TryGetValue(key, out PdfTypeBase value) ? value : null;
            lock (Pdfium.Sync)
            {
                if (!annot.HasKey(key)) return null;
                switch (annot.GetValueType(key))
                {
                    case Pdfium.FPDF_OBJECT_NAME: return PdfTypeName.Create(annot.GetString(key));
                    case Pdfium.FPDF_OBJECT_STRING: return FromSyntax(annot.GetString(key));
                    case Pdfium.FPDF_OBJECT_NUMBER: return new PdfTypeNumber(annot.GetNumber(key));
                    default: return new PdfTypeBase();
                }
            }
        }

        /// <summary>The text of a string, name or number value; "" when missing or of another type.</summary>
        public string GetStringBy(string key) => GetBy(key)?.Text ?? string.Empty;

        /// <summary>Sets a key.</summary>
        public void Add(string key, PdfTypeBase value) => this[key] = value;

        /// <summary>Sets a key.</summary>
        public void Add(KeyValuePair<string, PdfTypeBase> item) => this[item.Key] = item.Value;
    }
}
