/*
 * Drives the locally installed Outlook through late-bound COM automation. It can check whether
 * Outlook is installed or running, list the sender addresses of its configured accounts, and send
 * a plain-text mail with up to two file attachments. Listing addresses and sending both create
 * Outlook from its ProgID, walk Session.Accounts by 1-based index, and resolve each account's
 * address through GetUserEmailAddress. COM objects held in locals are released in finally blocks,
 * roughly in reverse order of acquisition. SendEmail reports failure as a returned message instead
 * of throwing, and an empty string means Send completed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SELLAZA.CoreLib
{
  public class Outlook
  {
    /// <summary>
    /// Used both to resolve the COM type for creating Outlook and to look up an already running
    /// instance.
    /// </summary>
    private const string OUTLOOK_PROGRAMID = "Outlook.Application";
    /// <summary>
    /// Compared with upper-cased process names, so the casing of the real process name does not
    /// matter.
    /// </summary>
    private const string OUTLOOK_PROCESS_NAME = "OUTLOOK";

    ///<summary>
    ///Checks whether the iOutlook application is already running using another Exchange credential or not
    ///</summary>
    public static bool IsOutlookingRunningUsingAnotherCredential
    {
      get
      {
        // If no OUTLOOK process exists, the property returns false without touching COM at all.
        if (!IsOutlookRunning)
          return false;

        dynamic oOutlook = null;
        try
        {
          // GetActiveObject throws when no instance is registered as active for this process to
          // reach, and the catch then reports true.
          oOutlook = Marshal.GetActiveObject(OUTLOOK_PROGRAMID);
          // A running instance that is found yields false, and only a null result yields true.
          return (oOutlook == null);
        }
        catch (Exception)
        {
          return true;
        }
        finally
        {
          // Runs on both the success and the exception path; ReleaseCOMObject ignores null.
          ReleaseCOMObject(oOutlook);
          oOutlook = null;
        }
      }
    }

    ///<summary>
    ///Checks whether the iOutlook application is already running or not
    ///</summary>
    private static bool IsOutlookRunning
    {
      get
      {
        bool iOutlookRunning = false;

        try
        {
          // Any exception while listing processes is swallowed, and the property then reports
          // false.
          Process[] aProcesses = Process.GetProcesses();

          if (aProcesses != null)
          {
            foreach (var Process in aProcesses)
            {
              if (Process.ProcessName.ToUpper() == OUTLOOK_PROCESS_NAME)
              {
                iOutlookRunning = true;
                break;
              }
            }
          }
        }
        catch { }

        return iOutlookRunning;
      }
    }

    ///<summary>
    ///Get the type handle of outlook application based on programid
    ///</summary>
    private static Type OutlookType
    {
      get
      {
        // Passing false makes an unregistered ProgID return null instead of throwing, which
        // IsOutlookInstalled relies on.
        return Type.GetTypeFromProgID(OUTLOOK_PROGRAMID, false);
      }
    }

    ///<summary>
    ///Checks whether the outlook application is installed or not in the user pc
    ///</summary>
    public static bool IsOutlookInstalled
    {
      get
      {
        return (OutlookType != null);
      }
    }

    /// <summary>
    /// Lists the distinct, lower-cased addresses of all Outlook accounts. If Outlook is not
    /// installed, OutlookType is null and CreateInstance throws; the exception reaches the caller
    /// because this property has only a finally block.
    /// </summary>
    public static HashSet<string> AvailableSenderEmailAddress
    {
      get
      {
        HashSet<string> aSenderEmailAddress = new HashSet<string>();

        dynamic oOutlook = null;
        dynamic oNamespace = null;
        dynamic oAccounts = null;
        try
        {
          oOutlook = Activator.CreateInstance(OutlookType);
          oNamespace = (oOutlook != null ? oOutlook.Session : null);
          oAccounts = (oNamespace != null ? oNamespace.Accounts : null);
          // Outlook collections are 1-based, so the index runs from 1 to Count inclusive, and
          // Count is read only once.
          for (int iCount = oAccounts.Count, iIndex = 1; iIndex <= iCount; iIndex++)
          {
            dynamic oAccount = oAccounts.Item[iIndex];
            dynamic oUser = oAccount.CurrentUser;

            try
            {
              if (oUser != null)
              {
                string sEmailAddress = GetUserEmailAddress(oUser);
                if (!String.IsNullOrWhiteSpace(sEmailAddress))
                {
                  aSenderEmailAddress.Add(sEmailAddress.ToLower());
                }
              }
            }
            finally
            {
              // Each account's objects are released inside the loop, so references do not pile up
              // across iterations.
              ReleaseCOMObject(oUser);
              ReleaseCOMObject(oAccount);
            }
          }
        }
        finally
        {
          ReleaseCOMObject(oAccounts);
          ReleaseCOMObject(oNamespace);
          ReleaseCOMObject(oOutlook);
        }

        return aSenderEmailAddress;
      }
    }

    ///<summary>
    ///Gets the sender senderEmailAddress from outlook
    ///</summary>
    private static string GetUserEmailAddress(dynamic user)
    {
      if (user != null)
      {
        dynamic oExchangeUserEntry = null;
        dynamic oExchangeUser = null;
        dynamic sEmailAddress = null;
        dynamic oPrimarySmtpAddress = null;

        try
        {
          oExchangeUserEntry = user.AddressEntry;
          if (oExchangeUserEntry != null)
          {
            // For an entry of type "EX", the Exchange user's primary SMTP address is returned.
            // Other entries, and an EX entry with no Exchange user, fall back to user.Address.
            if (oExchangeUserEntry.Type == "EX")
            {
              oExchangeUser = oExchangeUserEntry.GetExchangeUser();
              if (oExchangeUser != null)
              {
                oPrimarySmtpAddress = oExchangeUser.PrimarySmtpAddress;
                // The as-cast yields null when the COM value is not a string.
                return oPrimarySmtpAddress as string;
              }
            }
          }

          sEmailAddress = user.Address;

          return sEmailAddress as string;
        }
        finally
        {
          // The finally block runs after the return expression has been evaluated, so the returned
          // value is already captured.
          ReleaseCOMObject(oPrimarySmtpAddress);
          ReleaseCOMObject(sEmailAddress);
          ReleaseCOMObject(oExchangeUser);
          ReleaseCOMObject(oExchangeUserEntry);
        }
      }

      return null;
    }

    ///<summary>
    ///Releases the raw com object
    ///</summary>
    private static void ReleaseCOMRawObject(object comObj)
    {
      if (comObj != null)
      {
        try
        {
          // ReleaseComObject returns the remaining reference count, and the loop repeats until it
          // reaches zero so the wrapper drops every reference at once. Exceptions, for example
          // from non-COM arguments, are swallowed.
          int releasecount = Marshal.ReleaseComObject(comObj);
          while (releasecount > 0)
          {
            releasecount = Marshal.ReleaseComObject(comObj);
          }
        }
        catch { }

        comObj = null;
      }
    }

    ///<summary>
    ///Release the com object
    ///</summary>
    private static void ReleaseCOMObject(dynamic comObj)
    {
      if (comObj != null)
      {
        try
        {
          int releasecount = Marshal.ReleaseComObject(comObj);
          while (releasecount > 0)
          {
            releasecount = Marshal.ReleaseComObject(comObj);
          }
        }
        catch { }

        comObj = null;
      }
    }

    ///<summary>
    ///Sends the email to the recepients with attachments
    ///</summary>
    public static string SendEmail(string defaultSenderEmailAddress, string emailAddress, string subject, string message, string firstAttachmentFileName, string secondAttachmentFileName)
    {
      // This is only a minimal check that the address is not blank and contains '@'. Otherwise
      // Outlook is never started, and the message at the end is returned.
      if (!String.IsNullOrWhiteSpace(emailAddress) && emailAddress.Contains("@"))
      {
        dynamic oOutlook = null;
        dynamic oNamespace = null;
        dynamic oAccounts = null;
        dynamic oMailItem = null;
        dynamic oMailAttachments = null;
        dynamic oFirstAttachment = null;
        dynamic oSecondAttachment = null;
        object oMailItemObject = null;

        try
        {
          oOutlook = Activator.CreateInstance(OutlookType);
          // The argument 0 selects a mail item (olMailItem).
          oMailItemObject = oOutlook.CreateItem(0);
          // The same object is also kept as a plain object for the reflection call that sets
          // SendUsingAccount.
          oMailItem = oMailItemObject;

          oMailItem.To = emailAddress;
          // A null subject or body becomes empty; the body must not be null because its Length is
          // used as the attachment position.
          oMailItem.Subject = (subject ?? String.Empty);
          oMailItem.Body = (message ?? String.Empty);

          // A blank or non-existent attachment path is skipped silently rather than failing the
          // send.
          if (!String.IsNullOrWhiteSpace(firstAttachmentFileName) && File.Exists(firstAttachmentFileName))
          {
            string sAttachmentName = Path.GetFileName(firstAttachmentFileName);

            oMailAttachments = oMailItem.Attachments;
            // Position Body.Length + 1 places the attachment after the body text. The display name
            // drops the directory, so "C:\out\report.pdf" shows as "report.pdf".
            oFirstAttachment = oMailAttachments.Add(firstAttachmentFileName, (int)OlAttachmentType.olByValue, oMailItem.Body.Length + 1, sAttachmentName);
          }
          if (!String.IsNullOrWhiteSpace(secondAttachmentFileName) && File.Exists(secondAttachmentFileName))
          {
            // The Attachments collection is fetched only once and shared by both attachments.
            if (oMailAttachments == null)
            {
              oMailAttachments = oMailItem.Attachments;
            }

            string sAttachmentName = Path.GetFileName(secondAttachmentFileName);

            oSecondAttachment = oMailAttachments.Add(secondAttachmentFileName, (int)OlAttachmentType.olByValue, oMailItem.Body.Length + 1, sAttachmentName);
          }

          // If no account matches, SendUsingAccount is never set and the item keeps its existing
          // sending account.
          if (!String.IsNullOrEmpty(defaultSenderEmailAddress) && defaultSenderEmailAddress.Contains("@"))
          {
            oNamespace = (oOutlook != null ? oOutlook.Session : null);
            oAccounts = (oNamespace != null ? oNamespace.Accounts : null);
            for (int iCount = oAccounts.Count, iIndex = 1; iIndex <= iCount; iIndex++)
            {
              dynamic oAccount = oAccounts.Item[iIndex];
              dynamic oUser = oAccount.CurrentUser;

              try
              {
                if (oUser != null)
                {
                  string sEmailAddress = GetUserEmailAddress(oUser);
                  // Both addresses are lower-cased, so the match ignores differences in
                  // capitalisation.
                  if (!String.IsNullOrWhiteSpace(sEmailAddress) && sEmailAddress.ToLower() == defaultSenderEmailAddress.ToLower())
                  {
                    // The property is set through reflection with SetProperty on the raw COM
                    // object. The loop stops at the first matching account.
                    oMailItemObject.GetType().InvokeMember("SendUsingAccount", BindingFlags.SetProperty, null, oMailItemObject, new object[] { oAccount });
                    break;
                  }
                }
              }
              finally
              {
                ReleaseCOMObject(oUser);
                ReleaseCOMObject(oAccount);
              }
            }
          }

          // Send is called only after the recipient, body, attachments and any sending account
          // have all been set.
          oMailItem.Send();

          return String.Empty;
        }
        catch (Exception ex)
        {
          // Any failure becomes returned text; ToString is used when the message is blank.
          return (String.IsNullOrWhiteSpace(ex.Message) ? ex.ToString() : ex.Message);
        }
        finally
        {
          ReleaseCOMObject(oSecondAttachment);
          ReleaseCOMObject(oFirstAttachment);
          ReleaseCOMObject(oMailAttachments);
          // oMailItem is the same object as oMailItemObject, so it is only cleared here and
          // released once through the raw variant.
          oMailItem = null;
          ReleaseCOMRawObject(oMailItemObject);
          ReleaseCOMObject(oAccounts);
          ReleaseCOMObject(oNamespace);
          ReleaseCOMObject(oOutlook);
        }
      }

      return String.Format("{0} is not a valid email address", emailAddress ?? String.Empty);
    }

    /// <summary>
    /// The values are passed as ints to Attachments.Add; only olByValue is used here.
    /// </summary>
    private enum OlAttachmentType : int
    {
      olByValue = 1,       // Default. The attachment is a copy of the original file.
      olByReference = 4,   // The attachment is represented by a path to the original file.
      olEmbeddeditem = 5,
      olOLE = 6            // The attachment is an OLE object.
    }
  }
}
