/*
 * Extension methods that turn the flat address columns of a PaymentRecord into an AddressBase
 * object for one of three parties: beneficiary, debitor or bank. All three methods share one
 * pattern. The party's AddressType field selects an InternationalAddress, an UnstructuredAddress
 * or a StructuredAddress. Only values that are not blank are copied, so whitespace-only columns
 * leave the target property at its default. A null record, or an address type outside these three
 * cases, yields null, so callers must handle a missing address.
 */
using System.Collections.Generic;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public static class PaymentRecordExtensions
    {
        #region ++++++ Events ++++++
        #endregion
        #region ++++++ Properties ++++++
        #endregion
        #region ++++++ Events ++++++
        #endregion
        #region ++++++ Methods ++++++
        /// <summary>
        /// Reads the Ben-prefixed columns; BenAddressType decides which column set is used and
        /// which concrete type is returned.
        /// </summary>
        public static AddressBase GetBeneficiaryAddress(this PaymentRecord record)
        {
            if (record != null)
            {
                switch (record.BenAddressType)
                {
                    // An international address uses the name, two free address lines and the
                    // country code.
                    case AddressType.International:
                        InternationalAddress ia = new InternationalAddress();

                        if (!string.IsNullOrWhiteSpace(record.BenName))
                            ia.Name = record.BenName;
                        if (!string.IsNullOrWhiteSpace(record.BenAdrLine1))
                            ia.AddressLine1 = record.BenAdrLine1;
                        if(!string.IsNullOrWhiteSpace(record.BenAdrLine2))
                            ia.AddressLine2 = record.BenAdrLine2;

                        if (!string.IsNullOrWhiteSpace(record.BenCtry))
                            ia.CountryCode = record.BenCtry;

                        return ia;
                    // The unstructured case ignores BenName and the AdrLine columns; only BenAddr1
                    // to BenAddr4 and BenCtry are read.
                    case AddressType.Unstructured:

                        List<string> lines = new List<string>();

                        // Blank lines are skipped, so the remaining lines move up. If only
                        // BenAddr1 and BenAddr3 are filled, the parser receives two lines and
                        // never sees the gap.
                        if (!string.IsNullOrWhiteSpace(record.BenAddr1))
                            lines.Add(record.BenAddr1);
                        if (!string.IsNullOrWhiteSpace(record.BenAddr2))
                            lines.Add(record.BenAddr2);
                        if (!string.IsNullOrWhiteSpace(record.BenAddr3))
                            lines.Add(record.BenAddr3);
                        if (!string.IsNullOrWhiteSpace(record.BenAddr4))
                            lines.Add(record.BenAddr4);

                        // The parser builds the UnstructuredAddress from the collected lines; the
                        // country code is set afterwards, so it overrides anything the parser
                        // derived.
                        UnstructuredAddress ua = UnstructuredAddressParser.Parse(lines);

                        if (!string.IsNullOrWhiteSpace(record.BenCtry))
                            ua.CountryCode = record.BenCtry;

                        return ua;

                    // The structured case uses separate street, building number, post code and
                    // town columns, and ignores every free-text address line.
                    case AddressType.Structured:
                        StructuredAddress sa = new StructuredAddress();

                        if (!string.IsNullOrWhiteSpace(record.BenName))
                            sa.Name = record.BenName;
                        if (!string.IsNullOrWhiteSpace(record.BenStrtNm))
                            sa.StreetName = record.BenStrtNm;
                        if (!string.IsNullOrWhiteSpace(record.BenBldgNb))
                            sa.BuildingNumber = record.BenBldgNb;
                        if (!string.IsNullOrWhiteSpace(record.BenPstCd))
                            sa.PostCode = record.BenPstCd;
                        if (!string.IsNullOrWhiteSpace(record.BenTwnNm))
                            sa.TownName = record.BenTwnNm;

                        if (!string.IsNullOrWhiteSpace(record.BenCtry))
                            sa.CountryCode = record.BenCtry;

                        return sa;

                    // Any address type outside the three handled cases leaves the switch and falls
                    // through to the null return below.
                    default:
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Works like GetBeneficiaryAddress but reads the Debitor-prefixed columns, with
        /// DebitorAddressType choosing the case.
        /// </summary>
        public static AddressBase GetDebitorAddress(this PaymentRecord record)
        {
            if (record != null)
            {
                switch (record.DebitorAddressType)
                {
                    case AddressType.International:
                        InternationalAddress ia = new InternationalAddress();

                        if (!string.IsNullOrWhiteSpace(record.DebitorName))
                            ia.Name = record.DebitorName;
                        if (!string.IsNullOrWhiteSpace(record.DebitorAdrLine1))
                            ia.AddressLine1 = record.DebitorAdrLine1;
                        if (!string.IsNullOrWhiteSpace(record.DebitorAdrLine2))
                            ia.AddressLine2 = record.DebitorAdrLine2;

                        if (!string.IsNullOrWhiteSpace(record.DebitorCtry))
                            ia.CountryCode = record.DebitorCtry;

                        return ia;
                    // As for the beneficiary, only the four DebitorAddr lines and DebitorCtry are
                    // read here, with blank lines dropped before parsing.
                    case AddressType.Unstructured:

                        List<string> lines = new List<string>();

                        if (!string.IsNullOrWhiteSpace(record.DebitorAddr1))
                            lines.Add(record.DebitorAddr1);
                        if (!string.IsNullOrWhiteSpace(record.DebitorAddr2))
                            lines.Add(record.DebitorAddr2);
                        if (!string.IsNullOrWhiteSpace(record.DebitorAddr3))
                            lines.Add(record.DebitorAddr3);
                        if (!string.IsNullOrWhiteSpace(record.DebitorAddr4))
                            lines.Add(record.DebitorAddr4);

                        UnstructuredAddress ua = UnstructuredAddressParser.Parse(lines);

                        if (!string.IsNullOrWhiteSpace(record.DebitorCtry))
                            ua.CountryCode = record.DebitorCtry;

                        return ua;

                    // Street, building number, post code, town and country are each copied only
                    // when not blank.
                    case AddressType.Structured:

                        StructuredAddress sa = new StructuredAddress();

                        if (!string.IsNullOrWhiteSpace(record.DebitorName))
                            sa.Name = record.DebitorName;
                        if (!string.IsNullOrWhiteSpace(record.DebitorStrtNm))
                            sa.StreetName = record.DebitorStrtNm;
                        if (!string.IsNullOrWhiteSpace(record.DebitorBldgNb))
                            sa.BuildingNumber = record.DebitorBldgNb;
                        if (!string.IsNullOrWhiteSpace(record.DebitorPstCd))
                            sa.PostCode = record.DebitorPstCd;
                        if (!string.IsNullOrWhiteSpace(record.DebitorTwnNm))
                            sa.TownName = record.DebitorTwnNm;

                        if (!string.IsNullOrWhiteSpace(record.DebitorCtry))
                            sa.CountryCode = record.DebitorCtry;

                        return sa;

                    default:
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Same mapping for the bank's columns; BankAddressType selects the case, and the bank name
        /// is used only by the international and structured forms.
        /// </summary>
        public static AddressBase GetBankAddress(this PaymentRecord record)
        {
            if (record != null)
            {
                switch (record.BankAddressType)
                {
                    case AddressType.International:
                        InternationalAddress ia = new InternationalAddress();

                        if (!string.IsNullOrWhiteSpace(record.BankName))
                            ia.Name = record.BankName;
                        if (!string.IsNullOrWhiteSpace(record.BankAdrLine1))
                            ia.AddressLine1 = record.BankAdrLine1;
                        if (!string.IsNullOrWhiteSpace(record.BankAdrLine2))
                            ia.AddressLine2 = record.BankAdrLine2;

                        if (!string.IsNullOrWhiteSpace(record.BankCtry))
                            ia.CountryCode = record.BankCtry;

                        return ia;
                    // Only BankAddr1 to BankAddr4 and BankCtry are read here; BankName is not
                    // added as a line.
                    case AddressType.Unstructured:
                        List<string> lines = new List<string>();

                        if (!string.IsNullOrWhiteSpace(record.BankAddr1))
                            lines.Add(record.BankAddr1);
                        if (!string.IsNullOrWhiteSpace(record.BankAddr2))
                            lines.Add(record.BankAddr2);
                        if (!string.IsNullOrWhiteSpace(record.BankAddr3))
                            lines.Add(record.BankAddr3);
                        if (!string.IsNullOrWhiteSpace(record.BankAddr4))
                            lines.Add(record.BankAddr4);

                        UnstructuredAddress ua = UnstructuredAddressParser.Parse(lines);

                        if (!string.IsNullOrWhiteSpace(record.BankCtry))
                            ua.CountryCode = record.BankCtry;

                        return ua;

                    // Every structured field stays unset when its column is blank, so a
                    // StructuredAddress may come back only partly filled.
                    case AddressType.Structured:
                        StructuredAddress sa = new StructuredAddress();

                        if (!string.IsNullOrWhiteSpace(record.BankName))
                            sa.Name = record.BankName;
                        if (!string.IsNullOrWhiteSpace(record.BankStrtNm))
                            sa.StreetName = record.BankStrtNm;
                        if (!string.IsNullOrWhiteSpace(record.BankBldgNb))
                            sa.BuildingNumber = record.BankBldgNb;
                        if (!string.IsNullOrWhiteSpace(record.BankPstCd))
                            sa.PostCode = record.BankPstCd;
                        if (!string.IsNullOrWhiteSpace(record.BankTwnNm))
                            sa.TownName = record.BankTwnNm;

                        if (!string.IsNullOrWhiteSpace(record.BankCtry))
                            sa.CountryCode = record.BankCtry;

                        return sa;

                    default:
                        break;
                }
            }

            return null;
        }
        #endregion
        #region ++++++ Eventhandling ++++++
        #endregion
    }
}
