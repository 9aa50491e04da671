using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
  /// <summary>
  /// Data Contract for a GENERIC_CODE
  /// </summary>
  [DataContract]
  public abstract class GenericCodeDTO : DataContractBase
  {
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [DataMember]
    public Guid Id { get; set; }

    /// <summary>Gets or sets the code.</summary>
    /// <value>The code.</value>
    [DataMember]
    public string Value { get; set; }
  }
}
