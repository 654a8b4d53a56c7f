// Stand-in for BrightIdeasSoftware.OLVColumn (ObjectListView library): a ListView column whose cells
// show an aspect of the row object, read by AspectName through reflection or by AspectGetter.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);
    public delegate string AspectToStringConverterDelegate(object value);
    public delegate object ImageGetterDelegate(object rowObject);
    public delegate object GroupKeyGetterDelegate(object rowObject);
    public delegate string GroupKeyToTitleConverterDelegate(object groupKey);

    public class OLVColumn : ColumnHeader
    {
        public OLVColumn() { }
        public OLVColumn(string title, string aspectName) { Text = title; AspectName = aspectName; }

        public string AspectName { get; set; }
        public AspectGetterDelegate AspectGetter { get; set; }
        public AspectToStringConverterDelegate AspectToStringConverter { get; set; }
        public string AspectToStringFormat { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public GroupKeyGetterDelegate GroupKeyGetter { get; set; }
        public GroupKeyToTitleConverterDelegate GroupKeyToTitleConverter { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public bool Groupable { get; set; } = true;
        public bool Hideable { get; set; } = true;
        public bool Hyperlink { get; set; }
        public bool CheckBoxes { get; set; }
        private bool headerCheckBox;

        /// <summary>A check box in the header that checks or unchecks every row.</summary>
        public bool HeaderCheckBox
        {
            get { return headerCheckBox; }
            set
            {
                headerCheckBox = value;
                if (ListView is ObjectListView) ((ObjectListView)ListView).AggiornaDisegno();
            }
        }
        public bool FillsFreeSpace { get; set; }
        public int MinimumWidth { get; set; } = -1;
        public int MaximumWidth { get; set; } = -1;
        public string ToolTipText { get; set; }
        public Rectangle? CellPadding { get; set; }
        public Color HeaderForeColor { get; set; }
        public HorizontalAlignment HeaderTextAlign { get; set; }

        /// <summary>The aspect of the row: AspectGetter, else the property/field/method AspectName names (dotted paths allowed).</summary>
        public object GetValue(object rowObject)
        {
            if (AspectGetter != null) return AspectGetter(rowObject);
            if (string.IsNullOrEmpty(AspectName) || rowObject == null) return null;
            object valore = rowObject;
            foreach (string nome in AspectName.Split('.'))
            {
                if (valore == null) return null;
                Type tipo = valore.GetType();
                PropertyInfo p = tipo.GetProperty(nome);
                if (p != null) { valore = p.GetValue(valore, null); continue; }
                FieldInfo f = tipo.GetField(nome);
                if (f != null) { valore = f.GetValue(valore); continue; }
                MethodInfo m = tipo.GetMethod(nome, Type.EmptyTypes);
                if (m != null) { valore = m.Invoke(valore, null); continue; }
                // A name that matches no property, field or parameterless method gives null here,
                // so the cell stays blank. ObjectListView's Munger gives instead a text that names
                // the missing member.
                return null;
            }
            return valore;
        }

        /// <summary>Writes an edited value back into the row's AspectName property or field.</summary>
        public void PutValue(object rowObject, object newValue)
        {
            if (string.IsNullOrEmpty(AspectName) || rowObject == null) return;
            string[] nomi = AspectName.Split('.');
            object destinazione = rowObject;
            for (int i = 0; i < nomi.Length - 1 && destinazione != null; i++)
                destinazione = new OLVColumn { AspectName = nomi[i] }.GetValue(destinazione);
            if (destinazione == null) return;
            string nome = nomi[nomi.Length - 1];
            PropertyInfo p = destinazione.GetType().GetProperty(nome);
            if (p != null && p.CanWrite) { p.SetValue(destinazione, Converti(newValue, p.PropertyType), null); return; }
            FieldInfo f = destinazione.GetType().GetField(nome);
            if (f != null) f.SetValue(destinazione, Converti(newValue, f.FieldType));
        }

        private static object Converti(object valore, Type tipo)
        {
            if (valore == null || tipo.IsInstanceOfType(valore)) return valore;
            Type t = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (t.IsEnum) return Enum.Parse(t, valore.ToString());
            return Convert.ChangeType(valore, t);
        }

        /// <summary>The text of the cell: AspectToStringConverter, else AspectToStringFormat, else ToString.</summary>
        public string GetStringValue(object rowObject)
        {
            return ValueToString(GetValue(rowObject));
        }

        public string ValueToString(object value)
        {
            if (AspectToStringConverter != null) return AspectToStringConverter(value) ?? "";
            if (value == null || value == DBNull.Value) return "";
            if (!string.IsNullOrEmpty(AspectToStringFormat)) return string.Format(AspectToStringFormat, value);
            return value.ToString();
        }

        public object GetImage(object rowObject)
        {
            return ImageGetter == null ? null : ImageGetter(rowObject);
        }

        public object GetGroupKey(object rowObject)
        {
            return GroupKeyGetter != null ? GroupKeyGetter(rowObject) : GetValue(rowObject);
        }

        public string ConvertGroupKeyToTitle(object groupKey)
        {
            if (GroupKeyToTitleConverter != null) return GroupKeyToTitleConverter(groupKey);
            return groupKey == null ? "" : ValueToString(groupKey);
        }
    }
}
