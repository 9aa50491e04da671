using System;
using System.Collections;

namespace ZalroRix.Shared.PayMaker32Interface
{
	public delegate bool WinPayMandantImportPasswordHandler(string mandant, ref string password, int MandNum);

	public delegate Guid WinPayPaymentImportAddDebitAccountHandler(string account, Hashtable accounts, Hashtable fields);

	public delegate void WinPayPaymentImportProgressHandler(int recCount, int total);
	
	public enum PayMaker32InterfaceError
	{
		OK = 1,
		CannotLoadDll = -1,
		InitDllFailed = -2,
		/// <summary>
		/// Post shares value 1 with OK, so the two compare equal.
		/// </summary>
		Post = 1,
		WIR = 2
	}

	public enum PayMaker32ImportState
	{
		OK = 1,
		/// <summary>
		/// Both 0 and 1 are success results, so a test for 1 alone misses OKwithPW.
		/// </summary>
		OKwithPW = 0,
		UserCancelled = -1,
		MandatorDBError = -2,
		MandatorNotFound = -3,
		// The results the migration summary names: a cancel is UserCancelled; this import returns none of the others.
		ImportCanceled = UserCancelled, ImportedWithWarnings = 2, AlreadyExists = -4, AlreadyExisting = -5
	}
}
