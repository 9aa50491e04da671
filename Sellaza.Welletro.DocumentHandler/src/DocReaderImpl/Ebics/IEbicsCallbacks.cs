/*
 * Two callback sets that a reader calls with each parsed object. One takes partner and user
 * records, the other order details and states. Each set also has EndOfFile, which takes an
 * optional error list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using DCEbics = Sellaza.Welletro.DocumentHandler.DataContracts.Ebics;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Ebics
{

    /// <summary>
    /// The reader for the PTK-File (Teilnehmerpublikationen)
    /// </summary>
    public interface IPartnerUserFileCallbacks
    {
        void PartnerInfo(DCEbics.PartnerInfoType pInf);

        void UserInfo(DCEbics.UserInfoType uInf);

        /// <summary>
        /// errorList defaults to null, so implementations need to handle a null list as well as an
        /// empty one.
        /// </summary>
        void EndOfFile(List<Error> errorList = null);
    }

    /// <summary>
    /// The reader for the HAC-File (Verarbeitungsrückmeldungen)
    /// </summary>
    public interface ISignatureFileCallbacks
    {
        void OrderDetail(DCEbics.OrderDetail det);

        /// <summary>
        /// OrderDetail derives from OrderState, so this parameter can also hold an OrderDetail at
        /// run time.
        /// </summary>
        void OrderState(DCEbics.OrderState sta);

        void EndOfFile(List<Error> errorList = null);
    }
}
