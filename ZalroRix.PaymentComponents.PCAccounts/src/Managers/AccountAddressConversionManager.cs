/*
 * Brings an account holder's address into structured form, asking the user through a dialog and
 * saving the account when a structured address results. Convert loads the account, first offers an
 * entry dialog when all four holder lines are blank, then returns early if the address is already
 * structured, and otherwise opens the conversion dialog pre-filled with the existing lines. It
 * returns true only when the address is or becomes structured, and false when the account is
 * missing or the user cancels.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using EntitySpaces.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Managers
{
    public class AccountAddressConversionManager
    {
        public static bool Convert(Guid accountId)
        {
            Account account = GetAccount(accountId);

            // An unknown id yields false without showing any dialog.
            if (null == account)
            {
                return false;
            }

            if ((String.IsNullOrWhiteSpace(account.HolderAddr1) &&
                String.IsNullOrWhiteSpace(account.HolderAddr2) &&
                String.IsNullOrWhiteSpace(account.HolderAddr3) &&
                String.IsNullOrWhiteSpace(account.HolderAddr4)) && !account.IsHolderAddressAlreadyStructured())
            {
                // When this entry dialog gives no address, control falls through to the conversion
                // dialog below, which then starts from the blank lines.
                var structuredAddress = DlgStructuredAddressConverter.ToStructuredAddress();
                if (null != structuredAddress)
                {
                    AddressBase aux = structuredAddress;
                    account.SetHolderAddress(aux);
                    account.Save();
                    return true;
                }
            }

            if (account.IsHolderAddressAlreadyStructured())
            {
                return true;
            }

            AddressType requiredAddressType;

            int type = account.Type.Value;
            List<string> addrLines = account.GetHolderAddressAsUnstructuredLines();

            // The stored integer account type is read as a debit account type, which decides
            // whether the dialog's domestic or international result is used.
            requiredAddressType = ((DebitAccountType)type).GetRequiredAddressType();

            using (var structureDlg = new DlgStructuredAddressConverter(requiredAddressType, addrLines, String.Empty))
            {

                //in the dialog we have to convert all data we got into structured address data

                if (structureDlg.ShowDialog() == DialogResult.OK)
                {
                    AddressBase aux = null;
                    // Only the result matching the required type is taken from the dialog and
                    // saved.
                    if (requiredAddressType == AddressType.StructureAddress)
                    {
                        aux = structureDlg.StructureAddress;
                    }
                    else
                    {
                        aux = structureDlg.InternationalAddress;
                    }

                    account.SetHolderAddress(aux);
                    account.Save();
                    return true;
                }
            }
            return false;
        }

        static Account GetAccount(Guid accountId)
        {
            return Account.GetAccount(KindOfDB.User, accountId);
        }
    }
}
