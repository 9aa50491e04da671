/*
 * Describes one order type's file format, transfer type, description and required signature count.
 * Clone copies all seven members into a new instance.
 */
using System;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics {

    #region AuthOrderInfoType

 [Serializable]
 public class AuthOrderInfoType
 {
  
  public string OrderType { get; set; }
  
  public string FileFormat { get; set; }
  
  public string FileFormatCountryCode { get; set; }
  
  public string TransferType { get; set; }
  
  public string OrderFormat { get; set; }
  
  public string Description { get; set; }
  
  public int? NumSigRequired { get; set; }

  /// <summary>
  /// Every member is a string or an int?, so the member-wise copy is fully independent; a null
  /// NumSigRequired stays null in the copy.
  /// </summary>
  public AuthOrderInfoType Clone()
  {

   return new AuthOrderInfoType
           {   OrderType = OrderType, FileFormat = FileFormat,
               FileFormatCountryCode = FileFormatCountryCode,
               TransferType = TransferType, OrderFormat = OrderFormat,
               Description = Description, NumSigRequired = NumSigRequired
           }; 
  
  }

 }

    #endregion

}
