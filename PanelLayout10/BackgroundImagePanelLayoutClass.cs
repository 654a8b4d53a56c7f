/*
 * Holds optional background images for the nine cells of a three-by-three panel grid and announces
 * each change by property name. It uses the same scheme as the color layout: a locked add/remove
 * event over a private delegate field, and setters that store a new value and raise
 * PropertyChanged only when it differs from the old one. Unlike the colors, there are no band
 * entries, and every cell starts with no image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace PanelLayout1._0
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BackgroundImagePanelLayoutClass
    {
        /// <summary>
        /// Nested here, this delegate is a separate type from the color layout's handler even
        /// though the signature matches; one method taking a string can still subscribe to both
        /// events.
        /// </summary>
        public delegate void PropertyChangedEventHandler(string propertyName);

        private PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// The fields hold whatever Image object the caller assigned, by reference, so drawing on
        /// or disposing that object elsewhere affects what this layout holds.
        /// </summary>
        Image BackgroundImage_TL, BackgroundImage_TR, BackgroundImage_TC, BackgroundImage_CL, BackgroundImage_CR, BackgroundImage_CC, BackgroundImage_BL, BackgroundImage_BR, BackgroundImage_BC;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Each add or remove locks the instance while the delegate list is rebuilt.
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
        /// Null in a cell means no image; these assignments repeat the value the fields would have
        /// anyway.
        /// </summary>
        public BackgroundImagePanelLayoutClass()
        {
            BackgroundImage_TL = null;
            BackgroundImage_TR = null;
            BackgroundImage_TC = null;
            BackgroundImage_CL = null;
            BackgroundImage_CR = null;
            BackgroundImage_CC = null;
            BackgroundImage_BL = null;
            BackgroundImage_BR = null;
            BackgroundImage_BC = null;
        }
        public Image TopLeft
        {
            get { return BackgroundImage_TL; }
            set {
                // Image does not overload !=, so this is a reference comparison: assigning the
                // same object again raises nothing, while assigning a separate Image with
                // identical pixels, or switching between null and an image, counts as a change.
                if (BackgroundImage_TL != value)
                {
                    // The previous image is only dropped, not disposed, so its lifetime stays with
                    // the code that created it.
                    BackgroundImage_TL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("TopLeft");
                }
            }
        }
        public Image TopRight
        {
            get { return BackgroundImage_TR; }
            set {
                if (BackgroundImage_TR != value)
                {
                    BackgroundImage_TR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("TopRight");
                }
            }
        }
        public Image TopCenter
        {
            get { return BackgroundImage_TC; }
            set {
                if (BackgroundImage_TC != value)
                {
                    BackgroundImage_TC = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("TopCenter");
                }
            }

        }
        public Image CenterLeft
        {
            get { return BackgroundImage_CL; }
            set {
                if (BackgroundImage_CL != value)
                {
                    BackgroundImage_CL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("CenterLeft");
                }
            }
        }
        public Image CenterRight
        {
            get { return BackgroundImage_CR; }
            set {
                if (BackgroundImage_CR != value)
                {
                    BackgroundImage_CR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("CenterRight");
                }
            }
        }
        public Image CenterCenter
        {
            get { return BackgroundImage_CC; }
            set {
                if (BackgroundImage_CC != value)
                {
                    BackgroundImage_CC = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("CenterCenter");
                }
            }
        }
        public Image BottomLeft
        {
            get { return BackgroundImage_BL; }
            set {
                if (BackgroundImage_BL != value)
                {
                    BackgroundImage_BL = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("BottomLeft");
                }
            }
        }
        public Image BottomRight
        {
            get { return BackgroundImage_BR; }
            set {
                if (BackgroundImage_BR != value)
                {
                    BackgroundImage_BR = value;
                    if (PropertyChangedEvent != null) PropertyChangedEvent("BottomRight");
                }
            }
        }
        public Image BottomCenter
        {
            get { return BackgroundImage_BC; }
            set {
                if (BackgroundImage_BC != value)
                {
                    BackgroundImage_BC = value;
                    // Handlers run synchronously on the setter's thread, after the field already
                    // holds the new image.
                    if (PropertyChangedEvent != null) PropertyChangedEvent("BottomCenter");
                }
            }
        }
    }
}
