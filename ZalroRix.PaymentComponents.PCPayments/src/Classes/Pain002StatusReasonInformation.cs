/*
 * Parses status-reason XML nodes into objects and turns them into readable status text.
 * GetListStatusReasonInformation reads each node's originator, reason code, proprietary reason and
 * additional-information lines through the XPath constants below. It keeps only the nodes that
 * carry a code or a proprietary value. GetAllStatusText then joins each object's GetStatusText
 * output. GetStatusText maps codes to text through two resource tables and falls back to a
 * formatted "unknown" entry when a key has no text.
 */
using ZalroRix.Shared.Core;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  internal class Pain002StatusReasonInformation
  {
    /// <summary>
    /// Name or id of the reporting party, shown as a "name: " prefix in the status text; null when
    /// neither is present.
    /// </summary>
    public string Originator;
    public string Code;
    public string Proprietary;
    /// <summary>
    /// Free-text lines read from all AddtlInf children; they are appended after the code and
    /// proprietary text.
    /// </summary>
    public List<string> ListAdditionalInformation;

    /// <summary>
    /// Leaves every field null; the parser uses the private constructor instead.
    /// </summary>
    public Pain002StatusReasonInformation()
    {

    }

    private Pain002StatusReasonInformation(string originator, string code, string proprietary, List<string> listAdditionalInformation)
    {
      Originator = originator;
      Code = code;
      Proprietary = proprietary;
      ListAdditionalInformation = listAdditionalInformation;
    }

    /// <summary>
    /// These paths need the "sellaza" prefix registered in the namespace manager the caller passes
    /// in.
    /// </summary>
    private const string XPathCode = @"sellaza:Rsn/sellaza:Cd";
    /// <summary>
    /// Paths are relative to one status-reason node; Cd and Prtry both sit under Rsn.
    /// </summary>
    private const string XPathPrtry = @"sellaza:Rsn/sellaza:Prtry";
    private const string XPathAddtlInf = @"sellaza:AddtlInf";
    /// <summary>
    /// Nm and Id are relative to the Orgtr node, not to the status-reason node.
    /// </summary>
    private const string XPathOrgtr = @"sellaza:Orgtr";
    private const string XPathNm = @"sellaza:Nm";
    private const string XPathId = @"sellaza:Id";

    /// <summary>
    /// A null list, an empty list and entries that all render empty all give the same result.
    /// </summary>
    internal static string GetAllStatusText(List<Pain002StatusReasonInformation> listPain002StatusReasonInformation)
    {
      StringBuilder sb = new StringBuilder();

      if (listPain002StatusReasonInformation != null)
      {
        if (listPain002StatusReasonInformation.Count > 0)
        {
          foreach (Pain002StatusReasonInformation pain002StatusReasonInformation in listPain002StatusReasonInformation)
          {
            sb.Append(pain002StatusReasonInformation.GetStatusText());
          }
        }
      }

      string text = sb.ToString().Trim();
      // Callers get null rather than an empty string when there is nothing to report.
      if (text.Length == 0)
        text = null;
      return text;
    }

    /// <summary>
    /// Builds the text as originator prefix, code text, proprietary text, then each additional
    /// line, each followed by a space, and trims the end. Example: originator "X", code "AC01", no
    /// extra lines gives "X: " plus the resource text for AC01.
    /// </summary>
    private string GetStatusText()
    {
      StringBuilder sb = new StringBuilder();

      if (!string.IsNullOrEmpty(this.Originator))
      {
        sb.Append(string.Format("{0}: ", this.Originator));
      }

      if (!string.IsNullOrEmpty(this.Code))
      {
        bool hasAdditionalInformation = false;
        // For code NARR with at least one additional line, the code text is suppressed so only the
        // narrative lines appear; NARR without lines still prints its code text.
        if (this.Code == "NARR")
        {
          if (this.ListAdditionalInformation != null)
          {
            if (this.ListAdditionalInformation.Count > 0)
            {
              hasAdditionalInformation = true;
            }
          }
        }
        if (!hasAdditionalInformation)
        {
          sb.Append(string.Format("{0} ", GetStatusReasonCodeAsText(this.Code)));
        }
      }

      if (!string.IsNullOrEmpty(this.Proprietary))
      {
        sb.Append(string.Format("{0} ", GetStatusReasonProprietaryAsText(this.Proprietary)));
      }

      if (this.ListAdditionalInformation != null)
      {
        if (this.ListAdditionalInformation.Count > 0)
        {
          foreach (string additionalInformation in this.ListAdditionalInformation)
          {
            sb.Append(string.Format("{0} ", additionalInformation));
          }
        }
      }

      return sb.ToString().Trim();
    }

    private string GetStatusReasonCodeAsText(string code)
    {
      // ResourceManager.GetString returns null for a missing key, so unknown codes fall through to
      // the UnknownCode format with the code as its argument.
      string text = Pain002StatusReason.ResourceManager.GetString(code);
      if (!string.IsNullOrEmpty(text))
      {
        return text;
      }
      else
      {
        return string.Format(Pain002StatusReason.UnknownCode, code);
      }
    }

    private string GetStatusReasonProprietaryAsText(string proprietary)
    {
      string text = Pain002ProprietaryStatusReason.ResourceManager.GetString(proprietary);
      if (!string.IsNullOrEmpty(text))
      {
        return text;
      }
      else
      {
        return string.Format(Pain002ProprietaryStatusReason.UnknownCode, proprietary);
      }
    }

    /// <summary>
    /// Returns null, not an empty list, when the node list is null or no node qualifies; the list
    /// is only created on the first match.
    /// </summary>
    internal static List<Pain002StatusReasonInformation> GetListStatusReasonInformation(XmlNamespaceManager xmlNamespaceManager, XmlNodeList listXmlNodeStsRsnInf)
    {
      List<Pain002StatusReasonInformation> listPain002StatusReasonInformation = null;

      if (listXmlNodeStsRsnInf != null)
      {
        foreach (XmlNode xmlNode in listXmlNodeStsRsnInf)
        {
          // SelectSingleNode yields null when a node has no Orgtr child; that null is what
          // GetOriginator receives.
          XmlNode xmlNodeOrgtr = xmlNode.SelectSingleNode(XPathOrgtr, xmlNamespaceManager);
          string code = XmlFunctions.GetSingleNodeText(xmlNode, xmlNamespaceManager, XPathCode);
          string proprietary = XmlFunctions.GetSingleNodeText(xmlNode, xmlNamespaceManager, XPathPrtry);
          List<string> listAdditionalInformation = XmlFunctions.GetNodesText(xmlNode, xmlNamespaceManager, XPathAddtlInf);

          // A node with neither Cd nor Prtry is dropped, even when it has additional-information
          // lines.
          if (code != null || proprietary != null)
          {
            Pain002StatusReasonInformation pain002StatusReasonInformation = new Pain002StatusReasonInformation(GetOriginator(xmlNamespaceManager, xmlNodeOrgtr), code, proprietary, listAdditionalInformation);

            if (listPain002StatusReasonInformation == null)
            {
              listPain002StatusReasonInformation = new List<Pain002StatusReasonInformation>();
            }

            listPain002StatusReasonInformation.Add(pain002StatusReasonInformation);
          }
        }
      }

      return listPain002StatusReasonInformation;
    }

    /// <summary>
    /// Prefers the Nm text and falls back to the Id text only when Nm is null or empty.
    /// </summary>
    private static string GetOriginator(XmlNamespaceManager xmlNamespaceManager, XmlNode xmlNodeOrgtr)
    {
      string originator = null;

      if (string.IsNullOrEmpty(originator))
      {
        originator = XmlFunctions.GetSingleNodeText(xmlNodeOrgtr, xmlNamespaceManager, XPathNm);
      }

      if (string.IsNullOrEmpty(originator))
      {
        originator = XmlFunctions.GetSingleNodeText(xmlNodeOrgtr, xmlNamespaceManager, XPathId);
      }

      return originator;
    }
  }
}
