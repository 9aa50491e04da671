/*
 * Pairs display text with an arbitrary value, and ToString returns the text.
 */
namespace NorviVo
{
	internal class ClassComboBoxItem
	{
		public string Text { get; set; }
		public object Value { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}
}
