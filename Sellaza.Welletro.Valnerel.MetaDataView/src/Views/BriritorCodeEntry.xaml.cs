/*
 * Each briritor code is typed as four parts of at most two characters, held in a private model
 * that is also exposed through Model for binding. Every model property change runs one handler,
 * which trims an edited part to two characters, upper-cases it and moves focus when the part is
 * full. The handler then joins the four parts into Code and pushes that value to Code's binding
 * source. A counter stops the handler from reacting to its own writes back into the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Sellaza.Welletro.Valnerel.MetaDataView.Views {
	/// <summary>
	/// Control for entering a briritor code.
	/// </summary>
	public partial class BriritorCodeEntry : UserControl {
		#region Dependency Properties
		/// <summary>
		/// Binds two-way by default, so a binding on Code without an explicit mode still updates
		/// its source.
		/// </summary>
		public static readonly DependencyProperty CodeProperty = DependencyProperty.Register(
			"Code",
			typeof(string),
			typeof(BriritorCodeEntry),
			new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
		);

		/// <summary>
		/// The briritor code.
		/// </summary>
		public string Code {
			get { return (string)this.GetValue(CodeProperty); }
			set { this.SetValue(CodeProperty, value); }
		}

		public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
			"Model",
			typeof(BriritorCodeEntryModel),
			typeof(BriritorCodeEntry),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
		);

		public BriritorCodeEntryModel Model
		{
			get { return (BriritorCodeEntryModel)this.GetValue(ModelProperty); }
			set { this.SetValue(ModelProperty, value); }
		}
		#endregion //Dependency Properties

		#region Fields
		/// <summary>
		/// The model.
		/// </summary>
		private BriritorCodeEntryModel _model;

		/// <summary>
		/// Recursion silencer.
		/// </summary>
		private int _silence;
		#endregion //Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BriritorCodeEntry"/> class.
		/// </summary>
		public BriritorCodeEntry() {
			this.InitializeComponent();

			_model = new BriritorCodeEntryModel();
			_model.PropertyChanged += this.model_PropertyChanged;
			// The handler listens only to this instance; a model assigned later through Model is
			// not watched.
			this.Model = _model;
		}
		#endregion //Constructors

		#region Methods
		/// <summary>
		/// Rule checking. Manage focus.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Writes made below while the counter is raised re-enter here and are ignored, so
			// trimming and upper-casing cannot recurse.
			if(0 < _silence)
				return;

			if(e.PropertyName == "Value1") {
				// Example: "abc" becomes "ab", reaches length two and moves focus, then becomes
				// "AB".
				if(2 < _model.Value1.Length) {
					_silence++;
					_model.Value1 = _model.Value1.Substring(0, 2);
					_silence--;
				}

				// Focus moves on from whatever element currently has keyboard focus.
				if(_model.Value1.Length == 2) {
					this.MoveFocus();
				}

				_silence++;
				_model.Value1 = _model.Value1.ToUpper();
				_silence--;
			}

			if(e.PropertyName == "Value2") {
				if(2 < _model.Value2.Length) {
					_silence++;
					_model.Value2 = _model.Value2.Substring(0, 2);
					_silence--;
				}

				if(_model.Value2.Length == 2) {
					this.MoveFocus();
				}

				_silence++;
				_model.Value2 = _model.Value2.ToUpper();
				_silence--;
			}

			if(e.PropertyName == "Value3") {
				if(2 < _model.Value3.Length) {
					_silence++;
					_model.Value3 = _model.Value3.Substring(0, 2);
					_silence--;
				}

				if(_model.Value3.Length == 2) {
					this.MoveFocus();
				}

				_silence++;
				_model.Value3 = _model.Value3.ToUpper();
				_silence--;
			}

			if(e.PropertyName == "Value4") {
				if(2 < _model.Value4.Length) {
					_silence++;
					_model.Value4 = _model.Value4.Substring(0, 2);
					_silence--;
				}

				if(_model.Value4.Length == 2) {
					this.MoveFocus();
				}

				_silence++;
				_model.Value4 = _model.Value4.ToUpper();
				_silence--;
			}

			// Rebuilt after any model property change; for example "AB", "CD", "", "" gives
			// "ABCD".
			var fullCode = $"{_model.Value1}{_model.Value2}{_model.Value3}{_model.Value4}";
			// SetCurrentValue keeps an existing binding on Code, which SetValue would replace.
			this.SetCurrentValue(CodeProperty, fullCode);

			BindingExpression bindingExpression = BindingOperations.GetBindingExpression(this, CodeProperty);
			// Pushes the code to the source at once; the expression is null when Code is unbound.
			bindingExpression?.UpdateSource();
		}

		/// <summary>
		/// Helper routine to move the focus to the next UI element.
		/// </summary>
		private void MoveFocus() {
			// Next follows tab order.
			TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
			(Keyboard.FocusedElement as UIElement)?.MoveFocus(request);
		}
		#endregion //Methods
	}
}
