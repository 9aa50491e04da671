/*
 * Holds a mutable name paired with an untyped value, both set by the constructor and changeable
 * afterward.
 */
namespace ZalroRix.Shared.Core {
	public class Argument {

		public Argument(string name, object value) {
			this.name = name;
			this.value = value;
		}

		private string name;
		public string Name {
			get { return name; }
			set { name = value; }
		}

		private object value;
		public object Value {
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
