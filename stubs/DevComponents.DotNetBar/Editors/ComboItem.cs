// Stand-in for DevComponents DotNetBar: ComboItem, an item of a ComboBoxEx shown by its Text.
using System.ComponentModel;

namespace DevComponents.Editors
{
    public class ComboItem : Component
    {
        public ComboItem() { }
        public ComboItem(string text) { Text = text; }

        public string Text { get; set; } = "";
        public object Tag { get; set; }

        public override string ToString() => Text;
    }
}
