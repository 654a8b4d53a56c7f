/*
 * Lists five alignment modes numbered from 1, so a default zero names none.
 */
namespace JustifyRichTextBox
{
    public enum TextAlign
    {
        Left = 1,
        Right = 2,
        Center = 3,
        Justify = 4,
        CenterJustify = 5
    }
}
