/*
 * Adds an Id to an inherited account record and copies both parts into a new instance.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics {


    #region AccountType

    [Serializable]
    public class AccountType : AccountInfoType
    {
        public string Id { get; set; }

        public AccountType Clone()
        {
            var result = new AccountType();
            Clone(this, result);
            return result;
        }

        /// <summary>
        /// Copies from source into target rather than from this instance. If either argument is
        /// null it returns and leaves target untouched.
        /// </summary>
        internal void Clone(AccountType source, AccountType target)
        {
            if (source == null)
            {
                return;
            }
            if (target == null)
            {
                return;
            }
            base.Clone(source, target);
            target.Id = source.Id;
        }


    }

    #endregion

}
