namespace lorriVia.UI.Design
{
	/// <summary>
	/// Marks a component that takes live SetValue calls from a drop-down editor while the user drags.
	/// </summary>
	public interface IInteractiveComponent {
	}
}
