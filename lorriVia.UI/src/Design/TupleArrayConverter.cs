/*
 * A type converter for arrays of ValueType that turns them into text of the form "{ 1; 2; 3 }" and
 * back. It also lets a property grid expand the array into one editable sub-property per element.
 * Parsing trims braces and whitespace, splits on semicolons and converts each trimmed piece with
 * Convert.ChangeType. Formatting joins each element's ToString with "; ".
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

namespace lorriVia.UI.Design
{
	public class TupleArrayConverter<ValueType> : TypeConverter
	{
		/// <summary>
		/// A property descriptor bound to one index: the component it receives is the array itself,
		/// and reads and writes go straight to that slot.
		/// </summary>
		protected sealed class TuplePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
		{
			public TuplePropertyDescriptor(Type componentType, int i, string name, Type propertyType, Attribute[] attributes) : base(componentType, name, propertyType, attributes)
			{
				_i = i;
			}

			public override object GetValue(object component)
			{
				return ((Array)component).GetValue(_i);
			}
			public override void SetValue(object component, object value)
			{
				((Array)component).SetValue(value, _i);
			}
			
			private int _i;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if (sourceType.Equals(typeof(string))) {
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string) {
				// Trim strips braces, spaces and tabs only at the ends, so "{ 1; 2 }" becomes "1;
				// 2" and splits into "1" and " 2".
				string strValue = ((string)value).Trim(new char[4] {'{', ' ', '\t', '}'});
				string[] valueStrings = strValue.Split(new char[1] {';'});
				try {
					return ToValueArray(valueStrings);
				} catch {
					// Any parse or conversion failure is reported as an InvalidCastException with
					// the expected syntax. This includes an empty string, whose single empty piece
					// cannot be converted.
					throw new InvalidCastException((string)value + " is not a tuple string.\r\n\r\nSyntax: { #; #; #; ... }");
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType.Equals(typeof(string))) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType.Equals(typeof(string))) {
				if (value is Array) {
					
					string[] valueStrings = ToStringArray((Array)value);
					return "{ " + String.Join("; ", valueStrings) + " }";
				} else {
					return "{ " + value.ToString() + " }";
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] filterAttributes)
		{
			if (!(value is Array)) {
				return null;
			}
				
			Array valueArray = (Array)value;	
			string[] propertyNames = null;

			// Arrays of up to four elements get letter names: R, G, B, A when the property carries
			// ColorAttribute.Yes, and X, Y, Z, W otherwise. Longer arrays use "[i]".
			if (valueArray.Length <= 4) {
				if (context.PropertyDescriptor != null &&
					context.PropertyDescriptor.Attributes.Contains(ColorAttribute.Yes))
				{
					propertyNames = new string[4] {"R", "G", "B", "A"};
				} else {
					propertyNames = new string[4] {"X", "Y", "Z", "W"};
				}
			}
			
			ArrayList list = new ArrayList();
			for (int i = 0; i < valueArray.Length; i++) {
				string name = propertyNames != null ? propertyNames[i] : String.Format("[{0}]", i);
				
				TuplePropertyDescriptor newPropertyDescriptor = 
					new TuplePropertyDescriptor(typeof(ValueType[]), i, name, typeof(ValueType), new Attribute[0]);
				// Each descriptor is created with no attributes and is kept only if its attribute
				// collection matches the filter attributes.
				if (newPropertyDescriptor.Attributes.Contains(filterAttributes)) {
					list.Add(newPropertyDescriptor);
				}	
			}			
			return new PropertyDescriptorCollection((PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor)));
		}

		private string[] ToStringArray(Array valueArray)
		{
			string[] stringArray = new string [valueArray.Length];
			for (int i = 0; i < valueArray.Length; i++)
			{
				stringArray[i] = valueArray.GetValue(i).ToString();
			}
			return stringArray;
		}

		private Array ToValueArray(string[] stringArray)
		{
			Array valueArray = new ValueType [stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				valueArray.SetValue(Convert.ChangeType(stringArray[i].Trim(), typeof(ValueType)), i);
			}
			return valueArray;
		}		
	}
}
