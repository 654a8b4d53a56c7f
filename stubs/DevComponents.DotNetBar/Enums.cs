// Stand-in for DevComponents DotNetBar: the e* enums the program's designers set.
namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { OfficeXP, Office2000, VS2005, Office2003, Office2007, Office2010, Windows7, Metro, StyleManagerControlled }
    public enum eCornerType { Inherit, Square, Rounded, Diagonal }
    public enum eButtonColor { Flat, BlueWithBackground, OrangeWithBackground, Office2007WithBackground }
    public enum eButtonTextAlignment { Left, Center, Right }
    public enum eCollapseDirection { LeftToRight, RightToLeft, TopToBottom, BottomToTop }
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText, ItemText }
    public enum eBorderType { None, SingleLine, DoubleLine, Sunken, Raised, RaisedInner, Etched }
    public enum eBallonStyle { Balloon, Alert }
    public enum eAlertAnimation { None, BottomToTop, TopToBottom, LeftToRight, RightToLeft }
}
