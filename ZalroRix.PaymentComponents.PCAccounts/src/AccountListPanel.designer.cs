using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using EntitySpaces.DynamicQuery;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCAccounts
{
    public delegate void AccountListChangedHandler();
    public delegate void AccountListContractAddedHandler();
    public delegate void AccountViewTranferStartedHandler();
    public delegate void AccountViewTranferStoppedHandler();
    public delegate void AccountListSelectionChangedHandler(Guid[] acctID, string acct, string desc, string holder, string esrInfo);
}
