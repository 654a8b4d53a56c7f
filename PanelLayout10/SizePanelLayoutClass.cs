/*
 * Holds the integer sizes that shape a three-row panel layout: the heights of the top and bottom
 * rows and the widths of the left and right cells in each row, and reports each change by property
 * name. Each setter stores a value only when it differs from the current one and then raises
 * PropertyChanged with the property name. Subscription uses the same locked add/remove event as
 * the other layout classes. SizePanelLayoutClassTypeConverter returns this class's properties to a
 * property grid.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PanelLayout1._0
{
    public class SizePanelLayoutClass
    {
        /// <summary>
        /// Handlers get only the property name, e.g. "WidthTopLeft", and read the new value from
        /// the instance themselves.
        /// </summary>
        public delegate void PropertyChangedEventHandler(string propertyName);

        private PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// Field names differ from the public ones (HeightPanelT backs HeightTop, WidthPanelTL
        /// backs WidthTopLeft), and the string raised is always the property name, not the field
        /// name.
        /// </summary>
        private int HeightPanelT, HeightPanelB, WidthPanelTL, WidthPanelTR, WidthPanelCL, WidthPanelCR, WidthPanelBL, WidthPanelBR;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized makes add and remove lock the instance so concurrent subscriptions are
            // not lost.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
            }
        }
        /// <summary>
        /// Every row height and side width starts at 20.
        /// </summary>
        public SizePanelLayoutClass()
        {
            HeightPanelT = 20;
            HeightPanelB = 20;
            WidthPanelTL = 20;
            WidthPanelTR = 20;
            WidthPanelCL = 20;
            WidthPanelCR = 20;
            WidthPanelBL = 20;
            WidthPanelBR = 20;
        }
        public int HeightTop
        {
            get { return HeightPanelT;}
            set {
                // No range check is made: zero, negative or very large values are stored and
                // announced like any other, so limits must be enforced by whoever sets or reads
                // them.
                if (HeightPanelT != value)
                {
                    HeightPanelT = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("HeightTop");
                }
            }
        }
        public int HeightBottom
        {
            get
            { return HeightPanelB; }
            set
            {
                if (HeightPanelB != value)
                {
                    HeightPanelB = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("HeightBottom");
                }
            }
        }
        public int WidthTopLeft
        {
            get
            { return WidthPanelTL; }
            set
            {
                if (WidthPanelTL != value)
                {
                    WidthPanelTL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("WidthTopLeft");
                }
            }
        }
        public int WidthTopRight
        {
            get
            { return WidthPanelTR; }
            set
            {
                if (WidthPanelTR != value)
                {
                    WidthPanelTR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("WidthTopRight");
                }
            }
        }
        public int WidthCenterLeft
        {
            get
            { return WidthPanelCL; }
            set
            {
                if (WidthPanelCL != value)
                {
                    WidthPanelCL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("WidthCenterLeft");
                }
            }
        }
        public int WidthCenterRight
        {
            get
            { return WidthPanelCR; }
            set
            {
                if (WidthPanelCR != value)
                {
                    WidthPanelCR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("WidthCenterRight");
                }
            }
        }
        public int WidthBottomLeft
        {
            get
            { return WidthPanelBL; }
            set
            {
                if (WidthPanelBL != value)
                {
                    WidthPanelBL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("WidthBottomLeft");
                }
            }
        }
        public int WidthBottomRight
        {
            get
            { return WidthPanelBR; }
            set
            {
                if (WidthPanelBR != value)
                {
                    WidthPanelBR = value;
                    // An equal assignment, e.g. setting 20 on a fresh instance, returns without
                    // raising the event.
                    if (PropertyChangedEvent != null) PropertyChangedEvent("WidthBottomRight");
                }
            }
        }
    }
}
