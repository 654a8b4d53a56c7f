/*
 * Lets a property grid expand a value into sub-properties, always listing SizePanelLayoutClass's
 * properties whatever value or attribute filter is passed.
 */
using System;
using System.ComponentModel;


namespace PanelLayout1._0
{
    public class SizePanelLayoutClassTypeConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(SizePanelLayoutClass));
        }
    }

}
