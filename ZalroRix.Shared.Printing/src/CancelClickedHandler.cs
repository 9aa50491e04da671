/*
 * Declares a parameterless callback type for the printing namespace.
 */
namespace ZalroRix.Shared.Printing 
{	
	/// <summary>
	/// Handlers take no arguments and return nothing.
	/// </summary>
	public delegate void CancelClickedHandler();
}
