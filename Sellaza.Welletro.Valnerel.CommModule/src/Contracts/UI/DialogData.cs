/*
 * Holds mutable dialog state in plain fields that SetDefault resets; the constructor calls it, so
 * a new instance starts with State -1 and the other reset fields null.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
	public class DialogData
	{
		int? _state;
		string _remark;
		int? _loginStep;
		string _dialogText;
		string _tan;
		string _info;

		public int? State { set { _state = value; } get { return _state; } }
		public string Remark { set { _remark = value; } get { return _remark; } }
		public int? LoginStep { set { _loginStep = value; } get { return _loginStep; } }
		public string DialogText { set { _dialogText = value; } get { return _dialogText; } }
		public string Tan { set { _tan = value; } get { return _tan; } }
		public string Info { set { _info = value; } get { return _info; } }

		public DialogData()
		{
			SetDefault();
		}

		/// <summary>
		/// Info is not touched here, so its value survives a reset.
		/// </summary>
		public void SetDefault()
		{
			_state = -1;
			_remark = null;
			_dialogText = null;
			_tan = null;
			_loginStep = null;
		}
	}
}
