/*
 * Holds the background colors for a panel layout made of three horizontal bands (top, center,
 * bottom) and a three-by-three grid of cells, and reports each change by name. Every color setter
 * compares the new value with the stored one. Only when they differ does it store the value and
 * raise PropertyChanged with the property's name, so a subscriber learns which region changed. The
 * ExpandableObjectConverter attribute lets a property grid show the twelve colors as
 * sub-properties of one expandable object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace PanelLayout1._0
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BackColorPanelLayoutClass
    {
        /// <summary>
        /// Handlers receive only the name of the changed property, not the sender or the new value,
        /// so a subscriber reads the value back from the instance it registered on. Being nested,
        /// this delegate is a different type from the same-shaped delegates in the other layout
        /// classes.
        /// </summary>
        public delegate void PropertyChangedEventHandler(string propertyName);

        /// <summary>
        /// Backing multicast delegate for PropertyChanged; it is null while no handler is attached,
        /// which is why every setter tests it before invoking.
        /// </summary>
        private PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// Each field backs the property with the matching suffix, e.g. Backcolor_TC backs
        /// TopCenter and Backcolor_B backs Bottom.
        /// </summary>
        Color Backcolor_T, Backcolor_C, Backcolor_B, Backcolor_TL, Backcolor_TR, Backcolor_TC, Backcolor_CL, Backcolor_CR, Backcolor_CC, Backcolor_BL, Backcolor_BR, Backcolor_BC;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized makes add and remove lock this instance, so two threads subscribing at
            // once cannot lose a handler while Combine builds the new delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the list unchanged; removing the
                // last one sets the field back to null.
                PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
            }
        }
        /// <summary>
        /// Defaults: the three bands start transparent, the four corner cells and the middle cell
        /// gray, and the four edge-middle cells (TopCenter, CenterLeft, CenterRight, BottomCenter)
        /// black.
        /// </summary>
        public BackColorPanelLayoutClass()
        {
            Backcolor_T = Color.Transparent;
            Backcolor_C = Color.Transparent;
            Backcolor_B = Color.Transparent;
            Backcolor_TL = Color.Gray;
            Backcolor_TR = Color.Gray;
            Backcolor_TC = Color.Black;
            Backcolor_CL = Color.Black;
            Backcolor_CR = Color.Black;
            Backcolor_CC = Color.Gray;
            Backcolor_BL = Color.Gray;
            Backcolor_BR = Color.Gray;
            Backcolor_BC = Color.Black;
        }
        public Color Top
        {
            get { return Backcolor_T; }
            set {//Object に対して使った場合はValueでやらないとUIとずれできた
                // Color.Equals compares name and state as well as ARGB, so assigning
                // Color.FromArgb(255, 255, 0, 0) while the field holds Color.Red counts as a
                // change: the field is replaced and the event fires although the pixels match.
                if (!Backcolor_T.Equals(value))
                {
                    Backcolor_T = value;
                    // The event fires after the field is updated, so a handler reading Top already
                    // sees the new color.
                    if (PropertyChangedEvent != null) PropertyChangedEvent("Top");
                }
            }
        }
        public Color Center
        {
            get { return Backcolor_C; }
            set {
                if (!Backcolor_C.Equals(value))
                {
                    Backcolor_C = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("Center");
                }
            }
        }
        public Color Bottom
        {
            get { return Backcolor_B; }
            set
            {
                if (!Backcolor_B.Equals(value))
                {
                    Backcolor_B = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("Bottom");
                }
            }
        }
        public Color TopLeft
        {
            get { return Backcolor_TL; }
            set
            {
                if (!Backcolor_TL.Equals(value))
                {
                    Backcolor_TL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("TopLeft");
                }
            }
        }
        public Color TopRight
        {
            get { return Backcolor_TR; }
            set
            {
                if (!Backcolor_TR.Equals(value))
                {
                    Backcolor_TR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("TopRight");
                }
            }
        }
        public Color TopCenter
        {
            get { return Backcolor_TC; }
            set
            {
                if (!Backcolor_TC.Equals(value))
                {
                    Backcolor_TC = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("TopCenter");
                }
            }
        }
        public Color CenterLeft
        {
            get { return Backcolor_CL; }
            set
            {
                if (!Backcolor_CL.Equals(value))
                {
                    Backcolor_CL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("CenterLeft");
                }
            }
        }
        public Color CenterRight
        {
            get { return Backcolor_CR; }
            set
            {
                if (!Backcolor_CR.Equals(value))
                {
                    Backcolor_CR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("CenterRight");
                }
            }
        }
        public Color CenterCenter
        {
            get { return Backcolor_CC; }
            set
            {
                if (!Backcolor_CC.Equals(value))
                {
                    Backcolor_CC = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("CenterCenter");
                }
            }
        }
        public Color BottomLeft
        {
            get { return Backcolor_BL; }
            set
            {
                if (!Backcolor_BL.Equals(value))
                {
                    Backcolor_BL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("BottomLeft");
                }
            }
        }
        public Color BottomRight
        {
            get { return Backcolor_BR; }
            set
            {
                if (!Backcolor_BR.Equals(value))
                {
                    Backcolor_BR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("BottomRight");
                }
            }
        }
        public Color BottomCenter
        {
            get { return Backcolor_BC; }
            set
            {
                // Setting a property to its current value returns without raising anything.
                if (!Backcolor_BC.Equals(value))
                {
                    Backcolor_BC = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("BottomCenter");
                }
            }
        }
    }
}
