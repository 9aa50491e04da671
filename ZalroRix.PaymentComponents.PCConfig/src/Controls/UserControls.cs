/*
 * Declares the delegate types that the configuration controls use for list refresh, selection
 * count and save events, plus an interface for single-parameter items that can be initialized, set
 * and checked for validity.
 */
using System;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
	public delegate void CommonListSelChangeHandler(int count);
	public delegate void LoginToWinFibuEventHandler();

	// Refresh-Events of lists
	public delegate void RefreshAccountMandatorList();
	public delegate void RefreshColorHandler();

	public delegate void RefreshContractList();
	public delegate void RefreshMandatorList();
	public delegate void RefreshUserList();

	public delegate void SaveConfigValuesHandler();

	internal interface ISingleParamItem
	{
		void Initialize();
		void SetValue();

		Boolean IsValid { get; }
	}
}
