using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using lorriVia.UI.Design;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace lorriVia.UI.Tests
{
	/// <summary>
	/// Stands in for the PropertyGrid: the edited object, its property, and a drop-down that acts as the user.
	/// </summary>
	class TestEditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		public TestEditorContext(object instance, string propertyName, Action<Control> user)
		{
			_instance = instance;
			_propertyDescriptor = TypeDescriptor.GetProperties(instance)[propertyName];
			_user = user;
		}

		public IContainer Container { get { return null; } }
		public object Instance { get { return _instance; } }
		public PropertyDescriptor PropertyDescriptor { get { return _propertyDescriptor; } }
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
		public object GetService(Type serviceType)
		{
			return (serviceType == typeof(IWindowsFormsEditorService)) ? this : null;
		}

		public int DropDownCount;
		public void DropDownControl(Control control) { DropDownCount++; _user(control); }
		public void CloseDropDown() { }
		public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }

		/// <summary>
		/// Calls a protected Control method such as OnPaint or OnMouseDown, as the window system would.
		/// </summary>
		public static void Invoke(Control control, string method, params object[] args)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		}

		public static void PressEscape(Control control)
		{
			Invoke(control, "ProcessDialogKey", Keys.Escape);
		}

		private object _instance;
		private PropertyDescriptor _propertyDescriptor;
		private Action<Control> _user;
	}

	/// <summary>
	/// A component edited in a PropertyGrid that takes live updates.
	/// </summary>
	public class Sample : IInteractiveComponent
	{
		private float[] _tint = new float[] { 1f, 0.5f, 0f, 1f };
		private float[] _offset = new float[] { 0.2f, 0.3f, 0.6f };

		[Color]
		public float[] Tint { get { return _tint; } set { _tint = value; } }

		[ValueRange(0f, 1f, 0.1f)]
		public float[] Offset { get { return _offset; } set { _offset = value; } }

		public float[] Plain { get; set; }
	}
}
