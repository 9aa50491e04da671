/*
 * Pairs a display text with a separate value, so a list control can show one string while the code
 * reads the other; ToString returns the text, which such controls display by default.
 */
namespace NorviVo
{
    internal class ClassBasicComboItem
    {
        private string valueValue = string.Empty;
        private string textValue = string.Empty;

        /// <summary>
        /// Note the argument order: text first, then value.
        /// </summary>
        public ClassBasicComboItem(string textValue, string valueValue)
        {
            this.textValue = textValue;
            this.valueValue = valueValue;
        }

        /// <summary>
        /// toString返回文本属性
        /// </summary>
        public override string ToString() {
            return this.textValue;
        }

        public string DisplayValue {
            get { return textValue; }
            set { textValue = value; }
        }

        public string Value {
            get { return valueValue; }
            set {
                valueValue = value;
            }
        }
    }
}
