using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Utilities
{
    public static partial class Utilita
    {
        #region Combo e controlli

        /// <summary>
        /// Riempie la combo dall'elenco. NessunaSelezione lascia la combo senza elemento scelto;
        /// AdattaLarghezzaTendina allarga la tendina al testo più lungo.
        /// </summary>
        public static void CaricaCombo(ComboBox Combo, IList Elenco, string ValueMember, string DisplayMember, bool NessunaSelezione = false, bool AdattaLarghezzaTendina = false)
        {
            Combo.DataSource = null;
            Combo.DisplayMember = DisplayMember;
            Combo.ValueMember = ValueMember;
            Combo.DataSource = Elenco;
            if (NessunaSelezione) Combo.SelectedIndex = -1;
            if (AdattaLarghezzaTendina) AdattaLarghezzaTendinaCombo(Combo);
        }

        /// <summary>Riempie la combo con coppie testo/codice: si vede Key, il valore è Value.</summary>
        public static void CaricaCombo<T>(ComboBox Combo, List<KeyValuePair<string, T>> Elenco, bool NessunaSelezione = false)
        {
            CaricaCombo(Combo, Elenco, "Value", "Key", NessunaSelezione, false);
        }

        private static void AdattaLarghezzaTendinaCombo(ComboBox Combo)
        {
            int Larghezza = Combo.Width;
            foreach (object Elemento in Combo.Items)
                Larghezza = Math.Max(Larghezza, TextRenderer.MeasureText(Combo.GetItemText(Elemento), Combo.Font).Width + SystemInformation.VerticalScrollBarWidth);
            Combo.DropDownWidth = Larghezza;
        }

        /// <summary>Le colonne della tendina: Key è la proprietà degli elementi, Value la sua intestazione.</summary>
        public static void CaricaComboColumns(DevComponents.DotNetBar.Controls.ComboBoxEx Combo, List<KeyValuePair<string, string>> Colonne)
        {
            Combo.DropDownColumns = string.Join(",", Colonne.Select(c => c.Key));
            Combo.DropDownColumnsHeaders = string.Join(Environment.NewLine, Colonne.Select(c => c.Value));
        }

        /// <summary>Carica gli oggetti nella lista; con MantieniStato restano selezione e spunte degli oggetti ancora presenti.</summary>
        public static void CaricaOlv(BrightIdeasSoftware.ObjectListView Olv, IEnumerable Oggetti, bool MantieniStato = false)
        {
            Olv.SetObjects(Oggetti, MantieniStato);
        }

        /// <summary>
        /// I controlli DotNetBar senza colore di sfondo proprio prendono quello della finestra (altrimenti restano
        /// del colore dello stile predefinito).
        /// </summary>
        public static void DevComponentsStyle_BugFIX(Control Finestra)
        {
            foreach (Control c in Finestra.Controls)
            {
                if (c.GetType().Namespace != null && c.GetType().Namespace.StartsWith("DevComponents") && (c.BackColor.IsEmpty || c.BackColor == Color.Transparent))
                    c.BackColor = Finestra.BackColor;
                DevComponentsStyle_BugFIX(c);
            }
        }

        /// <summary>I tipi che può avere un nuovo contatto in rubrica: tutti tranne quelli interni allo studio.</summary>
        public static void CaricaComboTipiUtentePerCreazioneNuovoContatto(ComboBox Combo)
        {
            short[] Esclusi = { (short)VariabiliGlobali.TipoUtente.Personali, (short)VariabiliGlobali.TipoUtente.AvvocatoStudio,
                                (short)VariabiliGlobali.TipoUtente.Collaboratore, (short)VariabiliGlobali.TipoUtente.Ausiliario };
            List<TipoUtente> Tipi = (VarUtilities.TipologieUtente ?? new List<TipoUtente>())
                .Where(t => !Esclusi.Contains(t.CodTipoUtente)).OrderBy(t => t.Descrizione).ToList();
            CaricaCombo(Combo, Tipi, TipoUtente.FieldComboValue, TipoUtente.FieldComboDisplay, true, false);
        }

        /// <summary>Centra il titolo della finestra aggiungendo spazi davanti.</summary>
        public static void CentraTitoloForm(Form Finestra)
        {
            string Titolo = Finestra.Text.Trim();
            Font Carattere = SystemFonts.CaptionFont ?? Finestra.Font;
            int LarghezzaTitolo = TextRenderer.MeasureText(Titolo, Carattere).Width;
            int LarghezzaSpazio = Math.Max(1, TextRenderer.MeasureText("_ _", Carattere).Width - TextRenderer.MeasureText("__", Carattere).Width);
            int Spazi = Math.Max(0, (Finestra.ClientSize.Width - LarghezzaTitolo) / 2 / LarghezzaSpazio);
            Finestra.Text = new string(' ', Spazi) + Titolo;
        }

        /// <summary>Disegna le voci della lista centrate orizzontalmente.</summary>
        public static void CentraOrizzontalmenteListBoxItems(ListBox Lista)
        {
            Lista.DrawMode = DrawMode.OwnerDrawFixed;
            Lista.DrawItem += (sender, e) =>
            {
                e.DrawBackground();
                if (e.Index >= 0)
                    TextRenderer.DrawText(e.Graphics, Lista.GetItemText(Lista.Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                e.DrawFocusRectangle();
            };
        }

        /// <summary>L'altezza che serve all'etichetta per mostrare tutto il testo alla sua larghezza.</summary>
        public static int GetMinimumLabelHeight(Label Etichetta, string Testo)
        {
            return TextRenderer.MeasureText(Testo, Etichetta.Font, new Size(Etichetta.Width, 0), TextFormatFlags.WordBreak).Height + Etichetta.Padding.Vertical;
        }

        /// <summary>Nasconde le linguette: le pagine si cambiano solo da codice.</summary>
        public static void RendiInvisibiliTabButtons(TabControl Tab)
        {
            Tab.Appearance = TabAppearance.FlatButtons;
            Tab.ItemSize = new Size(0, 1);
            Tab.SizeMode = TabSizeMode.Fixed;
        }

        /// <summary>Imposta la data riportandola dentro MinDate/MaxDate; senza data toglie la spunta (se c'è).</summary>
        public static void RiempiDateTimePickerSafe(DateTimePicker Picker, DateTime? Data)
        {
            if (!Data.HasValue)
            {
                if (Picker.ShowCheckBox) Picker.Checked = false;
                return;
            }
            DateTime Valore = Data.Value < Picker.MinDate ? Picker.MinDate : (Data.Value > Picker.MaxDate ? Picker.MaxDate : Data.Value);
            Picker.Value = Valore;
            if (Picker.ShowCheckBox) Picker.Checked = true;
        }

        /// <summary>La barra mostra la percentuale di Valore su Massimo (al più 100).</summary>
        public static void AggiornaProgressBar(long Valore, long Massimo, ProgressBar Barra)
        {
            Barra.Minimum = 0; Barra.Maximum = 100;
            Barra.Value = Massimo <= 0 ? 0 : (int)Math.Min(100, Math.Max(0, Valore * 100 / Massimo));
        }

        /// <summary>
        /// Il raggruppamento delle ObjectListView usa i gruppi nativi della ListView, che ci sono solo da Windows Vista.
        /// </summary>
        public static bool IsRaggruppamentoObjectListViewFunzionante()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        #endregion

        #region Thread safe

        private static void EseguiSulControllo(Control Controllo, Action Azione)
        {
            if (Controllo.InvokeRequired) Controllo.Invoke(Azione); else Azione();
        }

        public static void AppendToLogThreadSafe(RichTextBox Log, string Testo)
        {
            EseguiSulControllo(Log, () => { Log.AppendText(Testo); Log.ScrollToCaret(); Log.Refresh(); });
        }

        public static void AggiornaLabelTextThreadSafe(Control Etichetta, string Testo)
        {
            EseguiSulControllo(Etichetta, () => Etichetta.Text = Testo);
        }

        public static void AggiornaLabelColorThreadSafe(Control Etichetta, Color Colore)
        {
            EseguiSulControllo(Etichetta, () => Etichetta.ForeColor = Colore);
        }

        public static void AggiornaButtonEnabledThreadSafe(Control Pulsante, bool Abilitato)
        {
            EseguiSulControllo(Pulsante, () => Pulsante.Enabled = Abilitato);
        }

        #endregion

        #region Icone e immagini

        /// <summary>Aggiunge alle tre liste di icone (chiave: estensione) l'icona dei file con questa estensione.</summary>
        public static void AggiungiIconaImageList(string Estensione)
        {
            string Chiave = (Estensione ?? "").ToLowerInvariant();
            if (!VarUtilities.IconeSmall.Images.ContainsKey(Chiave))
                VarUtilities.IconeSmall.Images.Add(Chiave, VarUtilities.IconHelperSmall.GetIcona(Chiave));
            if (!VarUtilities.IconeLarge.Images.ContainsKey(Chiave))
                VarUtilities.IconeLarge.Images.Add(Chiave, VarUtilities.IconHelperLarge.GetIcona(Chiave));
            if (!VarUtilities.IconeXLarge.Images.ContainsKey(Chiave))
                VarUtilities.IconeXLarge.Images.Add(Chiave, VarUtilities.IconHelperXLarge.GetIcona(Chiave));
        }

        public static Image GetIconaSmallByExtension(string Estensione)
        {
            AggiungiIconaImageList(Estensione);
            return VarUtilities.IconeSmall.Images[(Estensione ?? "").ToLowerInvariant()];
        }

        /// <summary>L'immagine "_Images/18/Nome.png" della cartella del programma (come Libreria.ImageFromFile), o null se manca.</summary>
        public static Image ImageFromFile(string Nome)
        {
            string PathImmagine = Path.Combine(Application.StartupPath, "_Images", "18", Nome + ".png");
            return File.Exists(PathImmagine) ? Image.FromFile(PathImmagine) : null;
        }

        #endregion

        /// <summary>Il testo RTF in HTML: paragrafi, grassetto, corsivo e sottolineato.</summary>
        public static string ConvertRtfToHtml(string Rtf)
        {
            using (RichTextBox Rtb = new RichTextBox())
            {
                Rtb.Rtf = Rtf;
                StringBuilder Html = new StringBuilder("<html><body><p>");
                FontStyle StileCorrente = FontStyle.Regular;
                for (int i = 0; i < Rtb.TextLength; i++)
                {
                    Rtb.Select(i, 1);
                    FontStyle Stile = Rtb.SelectionFont != null ? Rtb.SelectionFont.Style : FontStyle.Regular;
                    if (Stile != StileCorrente)
                    {
                        Html.Append(ChiudiTag(StileCorrente)).Append(ApriTag(Stile));
                        StileCorrente = Stile;
                    }
                    char c = Rtb.Text[i];
                    Html.Append(c == '\n' ? "<br/>" : WebUtility.HtmlEncode(c.ToString()));
                }
                Html.Append(ChiudiTag(StileCorrente)).Append("</p></body></html>");
                return Html.ToString();
            }
        }

        private static string ApriTag(FontStyle s)
        {
            return ((s & FontStyle.Bold) != 0 ? "<b>" : "") + ((s & FontStyle.Italic) != 0 ? "<i>" : "") + ((s & FontStyle.Underline) != 0 ? "<u>" : "");
        }

        private static string ChiudiTag(FontStyle s)
        {
            return ((s & FontStyle.Underline) != 0 ? "</u>" : "") + ((s & FontStyle.Italic) != 0 ? "</i>" : "") + ((s & FontStyle.Bold) != 0 ? "</b>" : "");
        }
    }
}
