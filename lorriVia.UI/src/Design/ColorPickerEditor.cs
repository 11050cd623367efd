using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;

namespace lorriVia.UI.Design
{
	public class ColorPickerEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Opens a colour picker drop-down for float tuples; otherwise the value is returned unchanged.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (!(value is float[]))
				return value;
			
			IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null)
				return value;
			
			ColorPicker pickerControl = new ColorPicker();
			pickerControl.ColorTuple = (float[])value;
			pickerControl.EditorService = editorService;
			
			// An interactive component receives live updates while picking.
			if (context.Instance is IInteractiveComponent) {
				pickerControl.InteractiveComponent = (IInteractiveComponent)context.Instance;
				pickerControl.InteractivePropertyDescriptor = context.PropertyDescriptor;
			}
			
			editorService.DropDownControl(pickerControl);
			pickerControl.Dispose();

			// On Escape the original colour is written back to undo the live updates.
			if (pickerControl.InteractiveComponent != null &&
				pickerControl.InteractivePropertyDescriptor != null &&
				pickerControl.EscapePressed)
			{
				pickerControl.InteractivePropertyDescriptor.SetValue(pickerControl.InteractiveComponent, value);
				return value;
			}
			
			return pickerControl.ColorTuple;
		}
	}
}
