using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace Agenda.Tests
{
    // The ObjectListView stand-in driven as the program's lists drive it (009 Imbustamento's signers,
    // 011's checked queries, 004 FormNotificazionePEC's attachment editing).
    public class ObjectListViewTests
    {
        public class Firmatario
        {
            public string Nominativo { get; set; }
            public string CodiceFiscale { get; set; }
            public bool IsFirmatarioAttoPrinc { get; set; }
        }

        public enum TipoFile { NonSpecificato, Atto, Allegato }

        public class Allegato
        {
            public string Descrizione { get; set; }
            public TipoFile TipoFile { get; set; }
        }

        private static Form Mostra(Control lista)
        {
            var form = new Form { Size = new Size(600, 300) };
            form.Controls.Add(lista);
            form.Show();
            return form;
        }

        [Fact]
        public void AspectColumnsShowTheRows_ChecksFollowCheckedAspectName_FilterAndFormatApply()
        {
            var colNominativo = new OLVColumn { Text = "Nominativo", AspectName = "Nominativo", Width = 150 };
            var colCF = new OLVColumn { Text = "Codice fiscale", AspectName = "CodiceFiscale", Width = 150 };
            var flv = new FastObjectListView { CheckBoxes = true, CheckedAspectName = "IsFirmatarioAttoPrinc", UseCellFormatEvents = true, ShowGroups = false, Dock = DockStyle.Fill };
            flv.AllColumns.Add(colNominativo);
            flv.AllColumns.Add(colCF);
            flv.Columns.AddRange(new ColumnHeader[] { colNominativo, colCF });
            flv.FormatCell += (s, e) => { if (e.Column == colCF && ((Firmatario)e.Model).IsFirmatarioAttoPrinc) e.SubItem.BackColor = Color.Orange; };
            var rossi = new Firmatario { Nominativo = "Rossi Mario", CodiceFiscale = "RSSMRA80A01H501U", IsFirmatarioAttoPrinc = true };
            var bianchi = new Firmatario { Nominativo = "Bianchi Anna", CodiceFiscale = "BNCNNA75B41F205X" };
            var verdi = new Firmatario { Nominativo = "Verdi Luca", CodiceFiscale = "VRDLCU70C01L219K" };
            var lista = new List<Firmatario> { rossi, bianchi, verdi };
            using (Mostra(flv))
            {
                flv.SetObjects(lista);
                flv.Sort(colNominativo, SortOrder.Ascending);
                Assert.Equal(new[] { "Bianchi Anna", "Rossi Mario", "Verdi Luca" }, flv.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("RSSMRA80A01H501U", flv.Items[1].SubItems[1].Text);
                Assert.Equal(Color.Orange, flv.Items[1].SubItems[1].BackColor);
                Assert.Equal(new object[] { rossi }, flv.CheckedObjects.Cast<object>());

                flv.Items[2].Checked = true; // the user ticks Verdi
                Assert.True(verdi.IsFirmatarioAttoPrinc);
                Assert.Equal(new object[] { rossi, verdi }, flv.CheckedObjects.Cast<object>());

                // As 009's attachments list: an ItemCheck handler may refuse the check (Mono's ListView alone ignores that).
                int avvisi = 0;
                bool rifiuta = true;
                flv.ItemCheck += (s, e) => { if (rifiuta && flv.GetModelObject(e.Index) == bianchi) e.NewValue = e.CurrentValue; };
                flv.ItemChecked += (s, e) => avvisi++;
                flv.Items[0].Checked = true;
                Assert.False(flv.Items[0].Checked || bianchi.IsFirmatarioAttoPrinc);
                Assert.Equal(0, avvisi);
                rifiuta = false;

                flv.CheckedObject = bianchi;
                Assert.Equal(new[] { false, true, false }, lista.Select(f => f.IsFirmatarioAttoPrinc));

                flv.ModelFilter = new ModelFilter(x => ((Firmatario)x).Nominativo.Contains("R"));
                Assert.Equal(new object[] { rossi }, flv.FilteredObjects.Cast<object>());
                Assert.Single(flv.Items);
                Assert.Same(lista, flv.Objects);
                Assert.Equal(new object[] { bianchi }, flv.CheckedObjects.Cast<object>());
            }
        }

        [Fact]
        public void CellEdit_WritesNewValueIntoTheRow_UnlessFinishingCancels()
        {
            var colDescrizione = new OLVColumn { Text = "Descrizione", AspectName = "Descrizione", IsEditable = true, Width = 150 };
            var colTipo = new OLVColumn { Text = "Tipo", AspectName = "TipoFile", IsEditable = true, Width = 150 };
            var olv = new ObjectListView { CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick, Dock = DockStyle.Fill, ShowGroups = false };
            olv.AllColumns.AddRange(new[] { colDescrizione, colTipo });
            olv.Columns.AddRange(new ColumnHeader[] { colDescrizione, colTipo });
            olv.CellEditStarting += (s, e) =>
            {
                if (e.Column != colTipo) return;
                var cmb = new ComboBox { Bounds = e.CellBounds, DropDownStyle = ComboBoxStyle.DropDownList };
                foreach (TipoFile t in Enum.GetValues(typeof(TipoFile))) cmb.Items.Add(new ComboBoxItem(t, t.ToString().ToUpper()));
                cmb.SelectedIndex = (int)(TipoFile)e.Value;
                e.Control = cmb;
            };
            olv.CellEditFinishing += (s, e) =>
            {
                if (e.Column == colTipo) e.NewValue = (TipoFile)((ComboBoxItem)((ComboBox)e.Control).SelectedItem).Key;
                else if ((string)e.NewValue == "") e.Cancel = true; // an empty description is refused
            };
            var allegato = new Allegato { Descrizione = "Ricorso", TipoFile = TipoFile.NonSpecificato };
            using (Mostra(olv))
            {
                olv.SetObjects(new[] { allegato });
                olv.StartCellEdit(olv.GetItem(0), colTipo.Index);
                ((ComboBox)olv.Controls.OfType<ComboBox>().Single()).SelectedIndex = (int)TipoFile.Atto;
                olv.FinishCellEdit();
                Assert.Equal(TipoFile.Atto, allegato.TipoFile);
                Assert.Equal("Atto", olv.GetItem(0).SubItems[1].Text);

                olv.StartCellEdit(olv.GetItem(0), colDescrizione.Index);
                olv.Controls.OfType<TextBox>().Single().Text = "";
                olv.FinishCellEdit();
                Assert.Equal("Ricorso", allegato.Descrizione);

                olv.StartCellEdit(olv.GetItem(0), colDescrizione.Index);
                olv.Controls.OfType<TextBox>().Single().Text = "Ricorso per decreto ingiuntivo";
                olv.FinishCellEdit();
                Assert.Equal("Ricorso per decreto ingiuntivo", allegato.Descrizione);
                Assert.Empty(olv.Controls.OfType<TextBox>());
            }
        }
    }
}
