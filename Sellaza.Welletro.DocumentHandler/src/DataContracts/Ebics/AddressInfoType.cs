/*
 * Holds a name and the postal parts of an address; Clone builds a new instance carrying the same
 * six strings.
 */
using System;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics {

    #region AddressInfoType

 [Serializable]
 public class AddressInfoType
 {
  
  public string Name { get; set; }
  
  public string Street { get; set; }
  
  public string PostCode { get; set; }
  
  public string City { get; set; }
  
  public string Region { get; set; }
  
  public string Country { get; set; }

  /// <summary>
  /// Strings are immutable, so sharing them leaves the copy independent of the original.
  /// </summary>
  public AddressInfoType Clone()
  {

   return new AddressInfoType
    {  Name = Name, Street = Street, PostCode = PostCode,
       City = City, Region = Region, Country = Country
    }; 
  
  }

 }

    #endregion

}
