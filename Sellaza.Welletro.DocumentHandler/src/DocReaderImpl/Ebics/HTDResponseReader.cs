/*
 * Turns an XML response that describes a partner (address, bank host, accounts, allowed orders)
 * and one user with permissions into PartnerInfoType and UserInfoType objects, and hands them to
 * an IPartnerUserFileCallbacks sink. ReadStream loads the whole document and strips namespaces. It
 * then checks each required part in order and stops at the first failure. PartnerInfo is sent
 * before UserInfo is even looked at. The earlyExit flag is the shared state: EarlyExit sets it
 * while reporting one error through EndOfFile, and the finally block sends EndOfFile(null) only
 * while it is still clear. A read therefore ends with at most one EndOfFile call. Sink failures
 * are rethrown, and any other exception is reported as E9999.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Ebics;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Ebics
{
    /// <summary>
    /// HTDResponse file reader.
    /// </summary>
    internal class HTDResponseReader : IReader
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HTDResponseReader"/> class.
        /// </summary>
        /// <param name="cb">The cb.</param>
        public HTDResponseReader(IPartnerUserFileCallbacks cb)
        {
            // earlyExit is cleared again at the start of each read, so a reused instance
            // handles every stream afresh.
            this.earlyExit = false;
            this.callbacks = cb;
        }
        #endregion

        #region Public metods

        /// <summary>
        /// Reads the stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="rewind">if set to <c>true</c> [rewind].</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="defaultClearingNumber">
        /// Leave means take it from the file.
        /// </param>
        public void ReadStream(
            Stream input,
            bool rewind,
            string fileName = null,
            string culture = null,
            string defaultClearingNumber = null)
        {
            // Every validation step below tests this flag after calling EarlyExit, and the finally
            // block uses it to decide whether EndOfFile(null) is still owed, so it must start
            // clear.
            this.earlyExit = false;
            try
            {
                // XmlReader.Create throws on a null stream; that exception and any XML parse error
                // land in the generic catch and are reported as E9999 rather than thrown.
                using (XmlReader reader = XmlReader.Create(input))
                {
                    // The namespace-free document is serialized back to a string, and both
                    // PartnerInfo and UserInfo are then located from that string rather than from
                    // an XDocument.
                    string xmlString = XmlTextHelper.RemoveNamespace(XDocument.Load(reader)).ToString();

                    XElement partnerInfoXml = XmlTextHelper.GetXElement(xmlString, "PartnerInfo");
                    // A missing PartnerInfo and one written as a self-closing element both fail
                    // with E1618; IsEmpty is true only for the self-closing form, not for an
                    // element that simply has no children.
                    if (partnerInfoXml == null || partnerInfoXml.IsEmpty)
                    {
                        this.EarlyExit(new Error("E1618", "Invalid Format. Field 'PartnerInfo' cannot be null or empty!"));
                    }

                    // The same two-step pattern repeats throughout: a failed check calls
                    // EarlyExit, which has already sent EndOfFile with the error, and this flag
                    // check then returns so nothing further is parsed or reported.
                    if (this.earlyExit)
                    {
                        return;
                    }

                    PartnerInfoType partnerInfo = new PartnerInfoType();

                    // AddressInfo and BankInfo are looked up inside PartnerInfo, not anywhere in
                    // the document.
                    XElement localXml = XmlTextHelper.GetXElement(partnerInfoXml, "AddressInfo");
                    if (localXml == null || localXml.IsEmpty)
                    {
                        this.EarlyExit(
                            new Error(
                                "E1620",
                                "Invalid Format. Field 'AddressInfo' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    // Only the presence of AddressInfo is enforced; each address field may be
                    // empty or missing without an error.
                    partnerInfo.AddressInfo = new AddressInfoType
                    {
                        Name = XmlTextHelper.GetXmlValue(localXml, "Name"),
                        Street = XmlTextHelper.GetXmlValue(localXml, "Street"),
                        PostCode = XmlTextHelper.GetXmlValue(localXml, "PostCode"),
                        City = XmlTextHelper.GetXmlValue(localXml, "City"),
                        Region = XmlTextHelper.GetXmlValue(localXml, "Region"),
                        Country = XmlTextHelper.GetXmlValue(localXml, "Country")
                    };

                    localXml = XmlTextHelper.GetXElement(partnerInfoXml, "BankInfo");
                    if (localXml == null || localXml.IsEmpty)
                    {
                        this.EarlyExit(
                            new Error(
                                "E1621",
                                "Invalid Format. Field 'BankInfo' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    // HostID is the only BankInfo value read, and it must hold non-whitespace text
                    // or the read stops with E1801.
                    partnerInfo.BankInfo = new BankInfoType
                    {
                        HostId = XmlTextHelper.GetXmlValue(localXml, "HostID")
                    };

                    if (partnerInfo.BankInfo.HostId.IsNullOrWhiteSpace())
                    {
                        this.EarlyExit(
                            new Error(
                                "E1801",
                                "Invalid Format. Field 'HostId' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    // AccountInfo is optional: when none is present, AccountInfos stays unset
                    // rather than becoming an empty list, and reading moves straight on to
                    // OrderInfo.
                    List<XElement> accountInfoXml = XmlTextHelper.GetXElements(partnerInfoXml, "AccountInfo");
                    if (accountInfoXml.HasData())
                    {
                        partnerInfo.AccountInfos = new List<AccountType>();
                        foreach (XElement item in accountInfoXml)
                        {
                            // A blank account ID stops the read with E1623 before any other part
                            // of this account is read.
                            AccountType accountInfo = new AccountType
                            {
                                Id = XmlTextHelper.GetXmlValue(item, string.Empty, "ID")
                            };

                            if (accountInfo.Id.IsNullOrWhiteSpace())
                            {
                                this.EarlyExit(
                                    new Error(
                                        "E1623",
                                        "Invalid Format. Note 'AccountInfo' attribute 'ID' cannot be null or empty!"));
                            }

                            if (this.earlyExit)
                            {
                                return;
                            }

                            // Currency and Description are optional and stored as found.
                            accountInfo.Currency = XmlTextHelper.GetXmlValue(item, string.Empty, "Currency");
                            accountInfo.Description = XmlTextHelper.GetXmlValue(item, "Description");

                            // At least one AccountNumber element is required (E1624), but its text
                            // is not checked for being non-empty.
                            List<XElement> sourceXml = XmlTextHelper.GetXElements(item, "AccountNumber");
                            if (!sourceXml.HasData())
                            {
                                this.EarlyExit(
                                    new Error(
                                        "E1624",
                                        "Invalid Format. Note 'AccountInfo' element 'AccountNumber' cannot be null or empty!"));
                            }

                            if (this.earlyExit)
                            {
                                return;
                            }

                            BoolResult boolResult;

                            // Only AccountNumber elements that carry an international attribute
                            // are used; one without it passes the E1624 check but is skipped here.
                            // A value that BoolTokenR parses as true fills AccountNumber, one
                            // parsed as false fills NationalAccountNumber, and with several
                            // elements of the same kind the last one wins.
                            foreach (XElement temp in sourceXml)
                            {
                                if (temp.HasAttributes
                                    && temp.Attribute("international") != null)
                                {
                                    // An international value that BoolTokenR cannot parse ends the
                                    // read with the error BoolTokenR returns.
                                    boolResult = FlatTextParser.BoolTokenR(
                                        "AccountNumber",
                                        temp.Attribute("international").Value);
                                    if (boolResult.HasError)
                                    {
                                        this.EarlyExit(boolResult.Error);
                                    }

                                    if (this.earlyExit)
                                    {
                                        return;
                                    }

                                    if (boolResult.Value)
                                    {
                                        accountInfo.AccountNumber = new AccountNumberType
                                        {
                                            International = true,
                                            Value = temp.Value
                                        };
                                    }
                                    else
                                    {
                                        accountInfo.NationalAccountNumber = new NationalAccountNumberType
                                        {
                                            Value = temp.Value
                                        };
                                    }
                                }
                            }

                            // Two opbligatory field for BankCode, only if either missing
                            List<string> missingList = new List<string>();

                            // Each bank code element that is absent is added to missingList, which
                            // is judged only after both kinds have been read.
                            sourceXml = XmlTextHelper.GetXElements(item, HTDResponseReader.BANKCODE);
                            if (!sourceXml.HasData())
                            {
                                missingList.Add(HTDResponseReader.BANKCODE);
                            }
                            else
                            {
                                foreach (XElement temp in sourceXml)
                                {
                                    // Unlike AccountNumber, a BankCode without an international
                                    // attribute is not skipped.
                                    if (temp.HasAttributes
                                        && temp.Attribute("international") != null)
                                    {
                                        boolResult = FlatTextParser.BoolTokenR(
                                            HTDResponseReader.BANKCODE,
                                            temp
                                                .Attribute("international")
                                                .Value);
                                        if (boolResult.HasError)
                                        {
                                            this.EarlyExit(boolResult.Error);
                                        }

                                        if (this.earlyExit)
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // Without the attribute the element counts as national, so
                                        // the branch below fills NationalBankCode.
                                        boolResult = new BoolResult
                                        {
                                            Value = false
                                        };
                                    }

                                    if (boolResult.Value)
                                    {
                                        accountInfo.BankCode = new BankCodeType
                                        {
                                            International = true,
                                            Value = temp.Value
                                        };
                                    }
                                    else
                                    {
                                        // A national BankCode keeps its Prefix value; with several
                                        // BankCode elements, later ones overwrite earlier ones of
                                        // the same kind.
                                        accountInfo.NationalBankCode = new NationalBankCodeType
                                        {
                                            Prefix = XmlTextHelper.GetXmlValue(temp, string.Empty, "Prefix"),
                                            Value = temp.Value
                                        };
                                    }
                                }
                            }

                            // NationalBankCode elements are read after BankCode, so any one
                            // present replaces a national code built above, together with its
                            // Prefix.
                            sourceXml = XmlTextHelper.GetXElements(item, HTDResponseReader.NATIONALBANKCODE);
                            if (!sourceXml.HasData())
                            {
                                missingList.Add(HTDResponseReader.NATIONALBANKCODE);
                            }
                            else
                            {
                                foreach (XElement temp in sourceXml)
                                {
                                    accountInfo.NationalBankCode =
                                        new NationalBankCodeType
                                        {
                                            Format = XmlTextHelper.GetXmlValue(temp, string.Empty, "format", "other"),
                                            Value = temp.Value
                                        };
                                }

                            }

                            // AccountHolder and UsageOrderTypes are read whether or not a
                            // NationalBankCode element exists.
                            accountInfo.AccountHolder = XmlTextHelper.GetXmlValue(item, "AccountHolder");

                            // UsageOrderTypes is optional. When present, its text is split on
                            // single spaces into AllowedOrderTypes, so doubled spaces leave empty
                            // entries: "A  B" gives "A", "", "B", unlike GetListOfStrings.
                            localXml = XmlTextHelper.GetXElement(item, "UsageOrderTypes");
                            if (localXml != null)
                            {
                                string usageOrderTypes = XmlTextHelper.GetXmlValue(localXml, string.Empty, string.Empty, string.Empty);
                                accountInfo.AllowedOrderTypes = usageOrderTypes.Split(' ').ToList();
                            }

                            // Check are the one or other missing than it is fin, the reqquired version is missing.
                            if (missingList.Count == 2)
                            {
                                // missingList reaches 2 only when neither BankCode nor
                                // NationalBankCode exists, and either one alone is enough. On this
                                // path the explicit return replaces the flag check used elsewhere.
                                this.EarlyExit(
                                    new Error(
                                        "E1625",
                                        "Invalid Format. The following elements cannot be null or empty: "
                                        + string.Join(",", missingList)));
                                return;
                            }

                            // AccountInfos was created above whenever this loop runs, so this Add
                            // never meets a null list.
                            partnerInfo.AccountInfos.Add(accountInfo);
                        }
                    }

                    // accountInfoXml is reused here for the OrderInfo elements; at least one must
                    // exist (E1622).
                    accountInfoXml = XmlTextHelper.GetXElements(partnerInfoXml, "OrderInfo");
                    if (!accountInfoXml.HasData())
                    {
                        this.EarlyExit(
                            new Error(
                                "E1622",
                                "Invalid Format. Field 'OrderInfo' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    partnerInfo.OrderInfos = new List<AuthOrderInfoType>();
                    int? numSigRequired = null;
                    foreach (XElement temp in accountInfoXml)
                    {
                        // numSigRequired is reset for each OrderInfo so a value never carries
                        // over; missing or non-integer text leaves it null, e.g. "2" gives 2 and
                        // "two" gives null.
                        numSigRequired = null;
                        if (int.TryParse(XmlTextHelper.GetXmlValue(temp, "NumSigRequired"), out int tmp))
                        {
                            numSigRequired = tmp;
                        }

                        // FileFormat, OrderFormat and the country code are optional; OrderType,
                        // TransferType and Description are checked next in that order, and each
                        // failure ends the read with its own code.
                        AuthOrderInfoType orderInfo = new AuthOrderInfoType
                        {
                            OrderType = XmlTextHelper.GetXmlValue(temp, "OrderType"),
                            FileFormat = XmlTextHelper.GetXmlValue(temp, "FileFormat"),
                            FileFormatCountryCode = XmlTextHelper.GetXmlValue(temp, "FileFormat", "CountryCode"),
                            TransferType = XmlTextHelper.GetXmlValue(temp, "TransferType"),
                            OrderFormat = XmlTextHelper.GetXmlValue(temp, "OrderFormat"),
                            Description = XmlTextHelper.GetXmlValue(temp, "Description"),
                            NumSigRequired = numSigRequired
                        };

                        if (orderInfo.OrderType.IsNullOrWhiteSpace())
                        {
                            this.EarlyExit(
                                new Error(
                                    "E1626",
                                    "Invalid Format. Note 'OrderInfo' element 'OrderType' cannot be null or empty!"));
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        if (orderInfo.TransferType.IsNullOrWhiteSpace())
                        {
                            this.EarlyExit(
                                new Error(
                                    "E1627",
                                    "Invalid Format. Note 'OrderInfo' element 'TransferType' cannot be null or empty!"));
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        if (orderInfo.Description.IsNullOrWhiteSpace())
                        {
                            this.EarlyExit(
                                new Error(
                                    "E1628",
                                    "Invalid Format. Note 'OrderInfo' element 'Description' cannot be null or empty!"));
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        partnerInfo.OrderInfos.Add(orderInfo);
                    }

                    // Partnerinfo found -> call back
                    try
                    {
                        // PartnerInfo goes to the sink before UserInfo is checked, so a file with
                        // a bad UserInfo still delivers its partner data and then an error through
                        // EndOfFile. Any sink exception is wrapped so the outer catch can tell it
                        // apart from a parsing failure.
                        this.callbacks.PartnerInfo(partnerInfo);
                    }
                    catch (Exception cbEx)
                    {
                        throw new CallbackException(cbEx);
                    }

                    // UserInfo is searched for in the whole document string, not inside
                    // PartnerInfo.
                    localXml = XmlTextHelper.GetXElement(xmlString, "UserInfo");
                    if (localXml == null || localXml.IsEmpty)
                    {
                        this.EarlyExit(new Error("E1619", "Invalid Format. Field 'UserInfo' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    UserInfoType userInfo = new UserInfoType
                    {
                        UserId = XmlTextHelper.GetXmlValue(localXml, "UserID")
                    };

                    if (userInfo.UserId.IsNullOrWhiteSpace())
                    {
                        this.EarlyExit(
                            new Error(
                                "E1629",
                                "Invalid Format. Field 'UserId' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    // The Status value read with UserID must parse as a short: missing text, "abc"
                    // or "40000" (above 32767) all give E1630. This path returns directly after
                    // EarlyExit.
                    if (!short.TryParse(XmlTextHelper.GetXmlValue(localXml, "UserID", "Status"), out short status))
                    {
                        this.EarlyExit(
                            new Error(
                                "E1630",
                                "Invalid Format. Field 'UserId/Status' cannot be null or empty!"));

                        return;
                    }

                    userInfo.UserIdStatus = status;

                    // Name is optional.
                    userInfo.Name = XmlTextHelper.GetXmlValue(localXml, "Name");

                    // At least one Permission element is required (E1631); each one becomes a
                    // UserPermissionType.
                    accountInfoXml = XmlTextHelper.GetXElements(localXml, "Permission");
                    if (!accountInfoXml.HasData())
                    {
                        this.EarlyExit(
                            new Error(
                                "E1631",
                                "Invalid Format. Field 'Permission' cannot be null or empty!"));
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    userInfo.Permission = new List<UserPermissionType>();
                    foreach (XElement temp in accountInfoXml)
                    {
                        // OrderTypes goes through GetListOfStrings, so missing or blank text gives
                        // null rather than an empty list.
                        UserPermissionType permission = new UserPermissionType
                        {
                            AuthorisationLevel = XmlTextHelper.GetXmlValue(temp, string.Empty, "AuthorisationLevel"),
                            FileFormat = XmlTextHelper.GetXmlValue(temp, "FileFormat"),
                            FileFormatCountryCode = XmlTextHelper.GetXmlValue(temp, "FileFormat", "CountryCode"),
                            AccountId = XmlTextHelper.GetXmlValue(temp, "AccountID"),
                            OrderTypes = this.GetListOfStrings(XmlTextHelper.GetXmlValue(temp, "OrderTypes"))
                        };

                        // MaxAmount is optional and is dropped without an error when it does not
                        // parse; MaxAmountCurrency is set only together with a parsed amount.
                        string tempValue = XmlTextHelper.GetXmlValue(temp, "MaxAmount");
                        if (!tempValue.IsNullOrWhiteSpace())
                        {
                            // XML numbers are parsed with the invariant culture, so the result
                            // does not depend on the machine.
                            if (decimal.TryParse(tempValue, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal tmp))
                            {
                                // NumberStyles.Number allows a sign, a '.' decimal point and ','
                                // group separators, so "1,250.50" gives 1250.50, while "1.250,50"
                                // fails and leaves both amount fields unset.
                                permission.MaxAmount = tmp;

                                permission.MaxAmountCurrency = XmlTextHelper.GetXmlValue(temp, "MaxAmount", "Currency");
                            }
                        }

                        userInfo.Permission.Add(permission);
                    }

                    // UserInfo found -> call back
                    try
                    {
                        // UserInfo is the last sink call before the finally block sends
                        // EndOfFile(null).
                        this.callbacks.UserInfo(userInfo);
                    }
                    catch (Exception cbEx)
                    {
                        throw new CallbackException(cbEx);
                    }
                }
            }
            catch (CallbackException cbEx)
            {
                // Setting the flag keeps the finally block from sending EndOfFile(null) after a
                // sink failure; the caller gets a plain Exception whose inner exception is the
                // sink's own.
                this.earlyExit = true;

                throw new Exception("Error processing data", cbEx.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Any other failure, such as malformed XML or an exception inside a helper, is
                    // reported as E9999 through EndOfFile and not rethrown; only a failure of that
                    // EndOfFile call escapes, through the catch below.
                    this.EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException cbEx)
                {
                    this.earlyExit = true;

                    throw new Exception("Error processing data", cbEx.Inner);
                }

                return;
            }
            finally
            {
                // Runs on every exit path, including the early returns; EndOfFile(null) marks a
                // successful read and is sent only when no error has gone out before.
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile(null);
                }

                if (rewind)
                {
                    // The stream is rewound whatever the outcome, after EndOfFile, so the caller
                    // can read it again.
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Earlies the exit.
        /// </summary>
        /// <param name="err">The err.</param>
        private void EarlyExit(Error err)
        {
            // The flag is set before the sink is called, so even if EndOfFile throws, the finally
            // block does not call it a second time.
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<Error>
                {
                    err
                });
            }
            catch (Exception callEx)
            {
                // Wrapping lets ReadStream's first catch rethrow the sink's exception instead of
                // reporting it as E9999 through the same failing sink.
                throw new CallbackException(callEx);
            }
        }

        /// <summary>
        /// Gets the list of strings.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>List of string</returns>
        private List<string> GetListOfStrings(string value)
        {
            // Null, empty or whitespace-only text gives null, not an empty list.
            if (value.IsNullOrWhiteSpace())
            {
                return null;
            }

            try
            {
                // Empty entries are removed, so "A  B " gives "A" and "B".
                return value.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Element names shared by the lookups, the BoolTokenR calls and the E1625 message.
        /// </summary>
        private const string BANKCODE = "BankCode";
        private const string NATIONALBANKCODE = "NationalBankCode";

        private readonly IPartnerUserFileCallbacks callbacks;
        /// <summary>
        /// True once an error has been sent to EndOfFile or a sink call has failed; it controls the
        /// early returns and whether finally sends EndOfFile(null).
        /// </summary>
        private bool earlyExit;

        #endregion
    }
}
