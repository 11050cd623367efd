/*
 * A property-grid drop-down editor for array properties that carry a ValueRangeAttribute. It fills
 * a MultiSlider with the attribute's minimum, maximum and step and the current array, shows it,
 * and returns the slider's array. When the edited object is an IInteractiveComponent, the slider
 * also gets that object and its property descriptor.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;

namespace lorriVia.UI.Design
{
	public class MultiSliderEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The value is returned unchanged when it is not an array, when there is no property
			// descriptor, when the range attribute is missing, or when no editor service is
			// available.
			if (!(value is Array)
				|| context.PropertyDescriptor == null)
				
				return value;
			
			
			ValueRangeAttribute rangeAttribute = context.PropertyDescriptor.Attributes[typeof(ValueRangeAttribute)] as ValueRangeAttribute;
			if (rangeAttribute == null)
				return value;		
			
			
			IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null)
				return value;
			
			
			MultiSlider sliderControl = new MultiSlider();
			sliderControl.Minimum = rangeAttribute.Minimum;
			sliderControl.Maximum = rangeAttribute.Maximum;
			sliderControl.Step = rangeAttribute.Step;
			sliderControl.TupleArray = (Array)value;
			sliderControl.EditorService = editorService;
			
			if (context.Instance is IInteractiveComponent) {
				sliderControl.InteractiveComponent = (IInteractiveComponent)context.Instance;
				sliderControl.InteractivePropertyDescriptor = context.PropertyDescriptor;
			}
			
			editorService.DropDownControl(sliderControl);
			sliderControl.Dispose();

			// Escape with an interactive component writes the original array back through the
			// descriptor and returns it, discarding the slider's array.
			if (sliderControl.InteractiveComponent != null &&
				sliderControl.InteractivePropertyDescriptor != null &&
				sliderControl.EscapePressed)
			{
				sliderControl.InteractivePropertyDescriptor.SetValue(sliderControl.InteractiveComponent, value);
				return value;
			}	
			
			return sliderControl.TupleArray;
		}
	}
}
