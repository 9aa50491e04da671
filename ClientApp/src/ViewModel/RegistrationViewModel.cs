/*
 * Holds what a user enters on a club registration form (club data, contact person, main and
 * invoice address, identifier, login password, language, occupation and package) and checks it
 * before it is used. The caller fills the properties and the Selected… objects, then calls
 * Validate. Validate resets HasErrors, runs every rule and raises ErrorsChanged once for each
 * failing key. Bound views answer those events through GetErrors, which asks GetValidationMessage
 * for the localized text, but only while HasErrors is still true. ShowIdentifierError feeds an
 * identifier error code from the caller into the same path, and ErrorMessages and ErrorMessage
 * collect all messages at once.
 */
using ClientApp.LanguageResource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace ClientApp.ViewModel
{
    /// <summary>
    /// Implements INotifyDataErrorInfo only. The properties below store values without raising
    /// change notifications, so views learn of problems solely through ErrorsChanged and GetErrors.
    /// </summary>
    public class RegistrationViewModel : INotifyDataErrorInfo
    {
        #region Private properties

        private int _id;
        private int _contactid;
        private int _addressid;
        private string _clubName;
        private string _numberofmembers;
        private string _website;
        private string _firstName;
        private string _lastName;
        private string _salutation;
        private string _email;
        private string _mobile;
        private string _faxnumber;
        private string _message;
        private string _clubid;
        private string _clubfoundingyear;
        private string _street;
        private string _pobox;
        private string _careof;
        private string _zip;
        private string _location;
        private int _occupationid;
        private string _Occupation;
        private string _correspondencelanguage;
        private string _vouchercode;
        private int _countryid;
        private int _regionid;
        private int _invcountryid;
        private int _invregionid;
        private string _country;
        private string _invcountry;
        private string _region;
        private string _invregion;
        private string _password;
        private string _repeatpassword;
        private string _hashedid;
        private string _invstreet;
        private string _invpobox;
        private string _invcareof;
        private string _invzip;
        private string _invlocation;
        private string _identifier;
        private int _bookedpackage;
        /// <summary>
        /// Last non-empty code passed to ShowIdentifierError. GetValidationMessage maps it to a
        /// message.
        /// </summary>
        public string ErrorIdentifier;
        /// <summary>
        /// Identifier value at the moment ErrorIdentifier was recorded. The recorded code is shown
        /// only while Identifier still equals this value, so editing the identifier hides the
        /// message without either field being reset.
        /// </summary>
        public string ValueIdentifier;
        private ObservableCollection<CorrespondenceLanguageClass> _languages;
        private CorrespondenceLanguageClass _selectedlanguage;
        private ObservableCollection<ClubIDClass> _clubids;
        private ClubIDClass _selectedclubid;
        private List<ClubIDClass> _ClubIDClasses;
        private ClubIDClass _selectedmandateid;
        private List<ClubIDClass> _MandateIDClasses;
        private ObservableCollection<ClubIDClass> _mandateids;
        private int _fgclubid;
        private int _mandateid;
        /// <summary>
        /// Public field that also backs the CM_MANDATE_ID property, so it can be read or written
        /// directly as well.
        /// </summary>
        public string _CM_MANDATE_ID;
        private string _invoicestreetno;
        private string _streetno;
        /// <summary>
        /// Holds "Error" or null; every GetValidationMessage call writes it.
        /// </summary>
        private string _error;
        private string _bookedmodules;
        private string _gender;
        private int _linkedclubid;

        #endregion Private properties

        #region Constructor

        /// <summary>
        /// Use this property to do validations.
        /// </summary>
        public bool HasErrors { get; set; } = false;

        /// <summary>
        /// Initializing the object.
        /// </summary>
        public RegistrationViewModel()
        {
            // Every object whose members the validation code reads is created here. Validate and
            // GetValidationMessage dereference SelectedLanguage, OccupationPosition,
            // SelectedCountry, SelectedRegion, SelectedInvoiceCountry, SelectedInvoiceRegion and
            // SelectedPackage without null checks, so setting any of them to null later makes
            // those calls throw.
            SelectedLanguage = new CorrespondenceLanguageClass();
            // Four correspondence options, each pairing a culture code with a localized display
            // name. The LanguageCulture of whichever item ends up in SelectedLanguage is what the
            // "LanguageCulture" rule checks.
            Languages = new ObservableCollection<CorrespondenceLanguageClass>()
            {
                new CorrespondenceLanguageClass()
                {
                    LanguageCulture = "en",
                    Language = LanguageResource.LanguageResource.English
                },
                new CorrespondenceLanguageClass()
                {
                    LanguageCulture = "de",
                    Language = LanguageResource.LanguageResource.German
                },
                new CorrespondenceLanguageClass()
                {
                    LanguageCulture = "fr",
                    Language = LanguageResource.LanguageResource.French
                },
                new CorrespondenceLanguageClass()
                {
                    LanguageCulture = "it",
                    Language = LanguageResource.LanguageResource.Italian
                }
            };
            // Country and region selections are placeholders until the view assigns real items.
            // Validate still reads their CountryName and Id, so they must exist from the start.
            SelectedCountry = new Countries();
            SelectedRegion = new Countries();
            OccupationPosition = new OccupationClass();
            SelectedClubID = new ClubIDClass();
            SelectedPackage = new PackageViewModel();
            SelectedInvoiceCountry = new Countries();
            SelectedInvoiceRegion = new Countries();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The lookup collections and selections here are plain get/set pairs over their backing
        /// fields, with no notification or validation.
        /// </summary>
        public ObservableCollection<CorrespondenceLanguageClass> Languages { get => _languages; set => _languages = value; }

        public CorrespondenceLanguageClass SelectedLanguage { get => _selectedlanguage; set => _selectedlanguage = value; }

        public ObservableCollection<ClubIDClass> ClubIDs { get => _clubids; set => _clubids = value; }

        public ClubIDClass SelectedClubID { get => _selectedclubid; set => _selectedclubid = value; }

        public List<ClubIDClass> ClubIDList { get => _ClubIDClasses; set => _ClubIDClasses = value; }

        public ClubIDClass SelectedMandateID { get => _selectedmandateid; set => _selectedmandateid = value; }

        public List<ClubIDClass> MandateIDList { get => _MandateIDClasses; set => _MandateIDClasses = value; }

        public ObservableCollection<ClubIDClass> MandateIDs { get => _mandateids; set => _mandateids = value; }

        /// <summary>
        /// Like every scalar property below, the setter assigns only when the new value differs and
        /// raises no event.
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                if (!value.Equals(_id))
                {
                    _id = value;
                }
            }
        }

        public int ContactID { get => _contactid; set { if (!value.Equals(_contactid)) { _contactid = value; } } }

        public int FGClubId { get => _fgclubid; set { if (!value.Equals(_fgclubid)) { _fgclubid = value; } } }

        public int MandateId { get => _mandateid; set { if (!value.Equals(_mandateid)) { _mandateid = value; } } }

        /// <summary>
        /// String setters compare with the != operator, which compares contents. Assigning an equal
        /// string that is a different instance is therefore skipped.
        /// </summary>
        public string CM_MANDATE_ID
        {
            get { return _CM_MANDATE_ID; }
            set
            {
                if (value != _CM_MANDATE_ID)
                {
                    _CM_MANDATE_ID = value;
                }
            }
        }

        public int AddressID { get => _addressid; set { if (!value.Equals(_addressid)) { _addressid = value; } } }

        /// <summary>
        /// Required: Validate flags it when null, empty or whitespace-only.
        /// </summary>
        public string ClubName
        {
            get { return _clubName; }
            set
            {
                if (value != _clubName)
                {
                    _clubName = value;
                }
            }
        }

        public string InvoiceStreetNo
        {
            get { return _invoicestreetno; }
            set
            {
                if (value != _invoicestreetno)
                {
                    _invoicestreetno = value;
                }
            }
        }

        public string StreetNo
        {
            get { return _streetno; }
            set
            {
                if (value != _streetno)
                {
                    _streetno = value;
                }
            }
        }

        /// <summary>
        /// Kept as text; no rule in this class checks it.
        /// </summary>
        public string ClubId
        {
            get { return _clubid; }
            set
            {
                if (value != _clubid)
                {
                    _clubid = value;
                }
            }
        }

        /// <summary>
        /// Kept as text; ValidateFoundingYear parses it with the "yyyy" format.
        /// </summary>
        public string ClubFoundingYear
        {
            get { return _clubfoundingyear; }
            set
            {
                if (value != _clubfoundingyear)
                {
                    _clubfoundingyear = value;
                }
            }
        }

        public string Street
        {
            get { return _street; }
            set
            {
                if (value != _street)
                {
                    _street = value;
                }
            }
        }

        public string POBox
        {
            get { return _pobox; }
            set
            {
                if (value != _pobox)
                {
                    _pobox = value;
                }
            }
        }

        public string CareOf
        {
            get { return _careof; }
            set
            {
                if (value != _careof)
                {
                    _careof = value;
                }
            }
        }

        /// <summary>
        /// Required by Validate, as are Location, InvoiceZipCode and InvoiceLocation;
        /// whitespace-only counts as missing there.
        /// </summary>
        public string ZipCode
        {
            get { return _zip; }
            set
            {
                if (value != _zip)
                {
                    _zip = value;
                }
            }
        }

        public string Location
        {
            get { return _location; }
            set
            {
                if (value != _location)
                {
                    _location = value;
                }
            }
        }

        /// <summary>
        /// For the main address, Validate reads SelectedCountry.Id rather than this value.
        /// </summary>
        public int CountryId { get => _countryid; set { if (!value.Equals(_countryid)) { _countryid = value; } } }

        public int RegionId { get => _regionid; set { if (!value.Equals(_regionid)) { _regionid = value; } } }

        public int OccupationId { get => _occupationid; set { if (!value.Equals(_occupationid)) { _occupationid = value; } } }

        public string CorrespondenceLanguage
        {
            get { return _correspondencelanguage; }
            set
            {
                if (value != _correspondencelanguage)
                {
                    _correspondencelanguage = value;
                }
            }
        }

        public string HashedID
        {
            get { return _hashedid; }
            set
            {
                if (value != _hashedid)
                {
                    _hashedid = value;
                }
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                if (value != _country)
                {
                    _country = value;
                }
            }
        }

        public string Region
        {
            get { return _region; }
            set
            {
                if (value != _region)
                {
                    _region = value;
                }
            }
        }

        /// <summary>
        /// Optional text. When present it must consist only of digits, checked through IsAllDigits.
        /// </summary>
        public string Numberofmembers
        {
            get { return _numberofmembers; }
            set
            {
                if (value != _numberofmembers)
                {
                    _numberofmembers = value;
                }
            }
        }

        /// <summary>
        /// Optional. When non-empty it must match websiteRegex as a whole, ignoring case.
        /// </summary>
        public string Website
        {
            get { return _website; }
            set
            {
                if (value != _website)
                {
                    _website = value;
                }
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (value != _firstName)
                {
                    _firstName = value;
                }
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (value != _lastName)
                {
                    _lastName = value;
                }
            }
        }

        public string Salutation
        {
            get { return _salutation; }
            set
            {
                if (value != _salutation)
                {
                    _salutation = value;
                }
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (value != _email)
                {
                    _email = value;
                }
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                if (value != _message)
                {
                    _message = value;
                }
            }
        }

        public string Mobile
        {
            get { return _mobile; }
            set
            {
                if (value != _mobile)
                {
                    _mobile = value;
                }
            }
        }

        public string FaxNumber
        {
            get { return _faxnumber; }
            set
            {
                if (value != _faxnumber)
                {
                    _faxnumber = value;
                }
            }
        }

        public string Occupation
        {
            get { return _Occupation; }
            set
            {
                if (value != _Occupation)
                {
                    _Occupation = value;
                }
            }
        }

        /// <summary>
        /// Stored as entered. ValidatePassword and ValidateRepeatPassword read it directly.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                if (value != _password)
                {
                    _password = value;
                }
            }
        }

        public string RepeatPassword
        {
            get { return _repeatpassword; }
            set
            {
                if (value != _repeatpassword)
                {
                    _repeatpassword = value;
                }
            }
        }

        /// <summary>
        /// Written as a side effect of GetValidationMessage, so reading ErrorMessages or calling
        /// GetErrors also changes it.
        /// </summary>
        public string Error
        {
            get => _error;
            set
            {
                if (_error != value)
                {
                    _error = value;
                }
            }
        }

        public string InvoiceStreet
        {
            get { return _invstreet; }
            set
            {
                if (value != _invstreet)
                {
                    _invstreet = value;
                }
            }
        }

        public string InvoicePOBox
        {
            get { return _invpobox; }
            set
            {
                if (value != _invpobox)
                {
                    _invpobox = value;
                }
            }
        }

        public string InvoiceCareOf
        {
            get { return _invcareof; }
            set
            {
                if (value != _invcareof)
                {
                    _invcareof = value;
                }
            }
        }

        public string InvoiceZipCode
        {
            get { return _invzip; }
            set
            {
                if (value != _invzip)
                {
                    _invzip = value;
                }
            }
        }

        public string InvoiceLocation
        {
            get { return _invlocation; }
            set
            {
                if (value != _invlocation)
                {
                    _invlocation = value;
                }
            }
        }

        public string InvoiceCountry
        {
            get { return _invcountry; }
            set
            {
                if (value != _invcountry)
                {
                    _invcountry = value;
                }
            }
        }

        public string InvoiceRegion
        {
            get { return _invregion; }
            set
            {
                if (value != _invregion)
                {
                    _invregion = value;
                }
            }
        }

        /// <summary>
        /// Validate uses this id, not SelectedInvoiceCountry.Id, to decide whether an invoice
        /// country is chosen and whether an invoice region is required.
        /// </summary>
        public int InvoiceCountryId { get => _invcountryid; set { if (!value.Equals(_invcountryid)) { _invcountryid = value; } } }

        public int InvoiceRegionId { get => _invregionid; set { if (!value.Equals(_invregionid)) { _invregionid = value; } } }

        public string VoucherCode
        {
            get { return _vouchercode; }
            set
            {
                if (value != _vouchercode)
                {
                    _vouchercode = value;
                }
            }
        }

        public string BookedModules
        {
            get { return _bookedmodules; }
            set { if (value != _bookedmodules) { _bookedmodules = value; } }
        }

        public string Gender
        {
            get { return _gender; }
            set { if (value != _gender) { _gender = value; } }
        }

        /// <summary>
        /// Accepted either as a single run of word characters or as a website-style value; see
        /// ValidateIdentifier.
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            set { if (value != _identifier) { _identifier = value; } }
        }

        /// <summary>
        /// Validate treats zero or less as no package chosen. When neither connection probe
        /// succeeds, Validate overwrites it with 5.
        /// </summary>
        public int BookedPackage { get => _bookedpackage; set { if (!value.Equals(_bookedpackage)) { _bookedpackage = value; } } }

        public int LinkedClubId { get => _linkedclubid; set { if (!value.Equals(_linkedclubid)) { _linkedclubid = value; } } }
        #endregion Public Properties

        #region Private methods

        /// <summary>
        /// Returns true when the first \b\w+\b match spans the whole Identifier (a single word),
        /// and otherwise only when the whole string matches websiteRegex. Example: "club_42"
        /// matches itself and passes. For "my club" the first match is "my", so the value falls
        /// through to the website pattern and fails because of the space. A null Identifier makes
        /// Regex.Match throw before the empty check, and the catch returns false.
        /// </summary>
        private bool ValidateIdentifier()
        {
            try
            {
                Regex regex = new Regex(@"\b\w+\b");
                Match match = regex.Match(Identifier);

                if (!string.IsNullOrEmpty(Identifier))
                {
                    if (match.Value.Equals(Identifier))
                        return true;
                    else return (Regex.IsMatch(Identifier, websiteRegex, RegexOptions.IgnoreCase));
                }
                else return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Passes only if every rule holds: a digit, an uppercase and a lowercase ASCII letter,
        /// length 8 to 25, no character three times in a row, and no three-character run found by
        /// isValid. Null or empty returns false, and so does any exception.
        /// </summary>
        private bool ValidatePassword()
        {
            try
            {
                if (!string.IsNullOrEmpty(Password))
                {
                    Regex digitregex = new Regex("[0-9]+");
                    Regex uppercaseregex = new Regex("[A-Z]+");
                    Regex lowercaseregex = new Regex("[a-z]+");
                    Regex specialCharacters = new Regex(@"[:;<>|=,_~!?&%@#$£€°^*§()+[\]\.\- ]+");
                    bool thirdPasswordRule = true;
                    bool fourthPasswordConsecutive = true;
                    bool thirdPasswordSequential = true;
                    bool forthPassword = true;

                    bool hasdigit = digitregex.IsMatch(Password);
                    bool hasupperCase = uppercaseregex.IsMatch(Password);
                    bool haslowerCase = lowercaseregex.IsMatch(Password);

                    // forthPassword changes only when the password contains no ASCII letter or
                    // digit; it then requires a character from the special set. Any password with
                    // a letter or digit keeps it true.
                    Regex nonWordCharacters = new Regex("[a-zA-Z0-9]");
                    if (!nonWordCharacters.IsMatch(Password))
                    {
                        forthPassword = specialCharacters.IsMatch(Password);
                    }
                    // Length bounds: 7 fails, 8 passes, 25 passes, 26 fails.
                    if (Password.Length < 8 || !(Password.Length < 26))
                        thirdPasswordRule = false;
                    thirdPasswordSequential = isValid(Password);
                    // Visits each index that still has two characters after it. Once the flag
                    // turns false, the & guard stops further updates, so it is never reset.
                    for (int i = 0; i < Password.Length; i++)
                    {
                        if (i < Password.Length - 2 & fourthPasswordConsecutive)
                        {
                            // False only when Password[i], Password[i + 1] and Password[i + 2] are
                            // all equal. "aab" and "aba" pass; "Paaa1" fails at index 1.
                            fourthPasswordConsecutive = ((Password[i] != Password[i + 1])) || !(Password[i] == Password[i + 2]);
                        }
                    }
                    // Worked case: "Secure7Pwd" has a digit, both letter cases, length 10, no
                    // triple and no run, so it passes. "Secure7Pwdxyz" fails only because "xyz"
                    // appears in the sequence string.
                    if (hasdigit & hasupperCase & haslowerCase & forthPassword & thirdPasswordRule & fourthPasswordConsecutive & thirdPasswordSequential)
                        return true;
                    else
                        return false;
                }
                else return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Slides a three-character window over ascending-then-descending runs of uppercase
        /// letters, lowercase letters and digits. It returns false as soon as any window occurs in
        /// password, so "abc", "cba", "XYZ" and "987" are rejected. Because the runs are joined,
        /// windows across the joins such as "YZY", "Aab" and "a01" are rejected too. The search is
        /// case-sensitive, so "aBc" passes. A null password throws.
        /// </summary>
        public bool isValid(string password)
        {
            string subStr = "ABCDEFGHIJKLMNOPQRSTUVWXYZYXWVUTSRQPONMLKJIHGFEDCBAabcdefghijklmnopqrstuvwxyzyxwvutsrqponmlkjihgfedcba0123456789876543210";
            // Stops at Length - 2 so that every Substring(i, 3) stays inside the string.
            for (int i = 0; i < subStr.Length - 2; i++)
            {
                string subString = subStr.Substring(i, 3);
                int foundAt = password.IndexOf(subString);
                if (foundAt != -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Three outcomes. When both values are filled, it returns true only if they are equal
        /// (case-sensitive). When Password is empty, it returns true whatever RepeatPassword holds;
        /// the missing password is reported under the Password key instead. When Password is filled
        /// but RepeatPassword is empty, it returns false.
        /// </summary>
        private bool ValidateRepeatPassword()
        {
            try
            {
                if (!string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(RepeatPassword))
                {
                    return RepeatPassword.Equals(Password);
                }
                else if (string.IsNullOrEmpty(Password))
                {
                    return true;
                }
                else return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// An empty or null Website is accepted because the field is optional. Any other value must
        /// match websiteRegex from start to end.
        /// </summary>
        private bool ValidateWebsite()
        {
            try
            {
                if (!string.IsNullOrEmpty(Website))
                {
                    return (Regex.IsMatch(Website, websiteRegex, RegexOptions.IgnoreCase));
                }
                else return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// An empty value is accepted. Otherwise ParseExact with "yyyy" yields the first of January
        /// of that year, and text it cannot parse throws and is caught as false. The year must be
        /// at least 1800, and that first of January must lie before today. So "1799" fails, "1850"
        /// passes, and the current year passes on every day except its first.
        /// </summary>
        private bool ValidateFoundingYear()
        {
            try
            {
                if (!string.IsNullOrEmpty(ClubFoundingYear))
                {
                    DateTime foundingYear = DateTime.ParseExact(ClubFoundingYear, "yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    if (Convert.ToInt32(ClubFoundingYear) < 1800 || foundingYear >= DateTime.Today)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        #endregion Private methods

        #region HasErrors

        /// <summary>
        /// Property to show error message if Identifier has errors when finding from Database.
        /// </summary>
        public bool ShowIdentifierError(string errorIdentifier)
        {
            // Resets HasErrors first, so calling this after Validate replaces Validate's result. A
            // null or empty code leaves HasErrors false, raises nothing and returns true.
            HasErrors = false;

            if (!string.IsNullOrEmpty(errorIdentifier))
            {
                HasErrors = true;
                // Recording the current Identifier together with the code lets
                // GetValidationMessage drop the message once the user types a different
                // identifier.
                ErrorIdentifier = errorIdentifier;
                ValueIdentifier = Identifier;
                // Raising ErrorsChanged for Identifier makes bound views call GetErrors, which now
                // sees HasErrors true and returns the mapped message.
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(Identifier)));
            }

            if (!HasErrors)
                return true;
            else return false;
        }

        /// <summary>
        /// Method to do validations on different properties.
        /// </summary>
        public bool Validate()
        {
            // Clears HasErrors, then runs every check without stopping at the first failure, so
            // one call can raise ErrorsChanged for several keys. The return value is the inverse
            // of HasErrors at the end.
            HasErrors = false;

            if (string.IsNullOrWhiteSpace(ClubName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(ClubName)));
            }

            if (!ValidateIdentifier())
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(Identifier)));
            }

            // nameof on a member access yields only the last name, here "LanguageCulture". That is
            // the key GetValidationMessage expects; the same holds for "OccupationName" and
            // "CountryName" below.
            if (string.IsNullOrEmpty(SelectedLanguage.LanguageCulture))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(SelectedLanguage.LanguageCulture)));
            }

            if (string.IsNullOrEmpty(OccupationPosition.OccupationName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(OccupationPosition.OccupationName)));
            }

            if (!ValidatePassword())
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(Password)));
            }

            if (!ValidateRepeatPassword())
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(RepeatPassword)));
            }

            if (!ValidateWebsite())
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(Website)));
            }

            if (!ValidateFoundingYear())
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(ClubFoundingYear)));
            }

            // An empty member count is allowed. A non-empty one must be all digits, so "25" passes
            // while "25 " and "-3" fail.
            if (!string.IsNullOrEmpty(Numberofmembers) && !IsAllDigits(Numberofmembers))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(Numberofmembers)));
            }

            if (string.IsNullOrWhiteSpace(ZipCode))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(ZipCode)));
            }

            if (string.IsNullOrWhiteSpace(InvoiceZipCode))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(InvoiceZipCode)));
            }

            if (string.IsNullOrWhiteSpace(Location))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(Location)));
            }

            if (string.IsNullOrWhiteSpace(InvoiceLocation))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(InvoiceLocation)));
            }

            // The country, region and invoice checks below all report under "CountryName". A view
            // bound to that key receives one event for each failing check.
            if (string.IsNullOrEmpty(SelectedCountry.CountryName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(SelectedCountry.CountryName)));
            }

            // Countries with Id 4 or less also require SelectedRegion to carry a name. For
            // example, Id 2 without a region fails, while Id 7 needs no region.
            if (SelectedCountry.Id <= 4)
            {
                if (string.IsNullOrEmpty(SelectedRegion.CountryName))
                {
                    HasErrors = true;
                    ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(SelectedCountry.CountryName)));
                }
            }

            // A value of 0 or less fails here. Because it is also 4 or less, it then triggers the
            // invoice-region check as well.
            if (InvoiceCountryId <= 0)
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(SelectedCountry.CountryName)));
            }

            if (InvoiceCountryId <= 4)
            {
                if (string.IsNullOrEmpty(SelectedInvoiceRegion.CountryName))
                {
                    HasErrors = true;
                    ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(SelectedCountry.CountryName)));
                }
            }

            // A missing package is an error only when one of the connection probes succeeds. When
            // both fail, BookedPackage becomes 5 and no error is raised for it. Either way,
            // Validate performs up to two synchronous web requests at this point.
            if (BookedPackage <= 0)
            {
                if (CheckForInternetConnection())
                {
                    HasErrors = true;
                    ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(BookedPackage)));
                }
                else BookedPackage = 5;
            }

            if (HasErrors)
                return false;
            else return true;
        }

        /// <summary>
        /// Returns true if a stream can be opened to the address in this app setting. Any
        /// exception, including one caused by a missing setting, falls back to the second probe.
        /// The stream is disposed at once, because only whether it opens matters.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                string webaddress = ConfigurationManager.AppSettings["LanreLorIntermediateServer:DomainUrl"];
                using (var client = new WebClient())
                using (client.OpenRead(webaddress))
                {
                    return true;
                }
            }
            catch
            {
                return CheckforInterConnectionEx();
            }
        }

        /// <summary>
        /// Second probe against a public site; any failure here yields false.
        /// </summary>
        private static bool CheckforInterConnectionEx()
        {
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead("https://google.com"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        #endregion HasErrors

        #region Countries Dropdown Bootom

        /// <summary>
        /// Properties for Country autocompletion comboboxes
        /// </summary>
        private List<Countries> _countries;
        /// <summary>
        /// Backing fields for the lookup data. Of these, only the Selected… objects are read by the
        /// validation code in this class.
        /// </summary>
        private ObservableCollection<Countries> _countriescollection;
        private Countries _Countrylist;

        private List<Countries> _regions;

        private ObservableCollection<Countries> _regionscollection;
        private Countries _regionlist;

        /// <summary>
        /// Properties for Country autocompletion comboboxes for Invoice Address
        /// </summary>
        private List<Countries> _invoiceCountries;
        private ObservableCollection<Countries> _invoiceCountriescollection;
        private Countries _InvoiceCountrylist;

        private List<Countries> _invoiceRegions;

        private ObservableCollection<Countries> _invoiceRegionscollection;
        private Countries _InvoiceRegionlist;

        public List<Countries> Countrylist { get => _countries; set => _countries = value; }

        public ObservableCollection<Countries> CountriesCollection { get => _countriescollection; set => _countriescollection = value; }

        /// <summary>
        /// Validate reads its CountryName and Id, and GetValidationMessage its CountryName; it must
        /// not be null.
        /// </summary>
        public Countries SelectedCountry { get => _Countrylist; set => _Countrylist = value; }

        public List<Countries> RegionsList { get => _regions; set => _regions = value; }

        public ObservableCollection<Countries> RegionCollection { get => _regionscollection; set => _regionscollection = value; }

        /// <summary>
        /// The region type reuses Countries, so the region name is read from CountryName.
        /// </summary>
        public Countries SelectedRegion { get => _regionlist; set => _regionlist = value; }

        public List<Countries> InvoiceCountrylist { get => _invoiceCountries; set => _invoiceCountries = value; }

        public ObservableCollection<Countries> InvoiceCountriesCollection { get => _invoiceCountriescollection; set => _invoiceCountriescollection = value; }

        /// <summary>
        /// Read only by GetValidationMessage; Validate relies on InvoiceCountryId instead.
        /// </summary>
        public Countries SelectedInvoiceCountry { get => _InvoiceCountrylist; set => _InvoiceCountrylist = value; }

        public List<Countries> InvoiceRegionsList { get => _invoiceRegions; set => _invoiceRegions = value; }

        public ObservableCollection<Countries> InvoiceRegionCollection { get => _invoiceRegionscollection; set => _invoiceRegionscollection = value; }

        /// <summary>
        /// Validate requires its CountryName when InvoiceCountryId is 4 or less.
        /// </summary>
        public Countries SelectedInvoiceRegion { get => _InvoiceRegionlist; set => _InvoiceRegionlist = value; }
        #endregion Countries Dropdown Bootom

        #region Occupation Dropdown Bootom

        /// <summary>
        /// Properties for Occupation autocompletion comboboxes
        /// </summary>
        private List<OccupationClass> _occupationlist;

        private ObservableCollection<OccupationClass> _occupationcollection;
        private ListCollectionView _occupationgrouping;
        private OccupationClass _occupationposition;

        public List<OccupationClass> OccupationList { get => _occupationlist; set => _occupationlist = value; }

        public ObservableCollection<OccupationClass> OccupationCollection { get => _occupationcollection; set => _occupationcollection = value; }

        public ListCollectionView OccupationGrouping { get => _occupationgrouping; set => _occupationgrouping = value; }

        /// <summary>
        /// Validate and GetValidationMessage require OccupationName to be non-empty; it must not be
        /// null.
        /// </summary>
        public OccupationClass OccupationPosition { get => _occupationposition; set => _occupationposition = value; }
        #endregion Occupation Dropdown Bootom

        #region Packages Dropdown Bootom

        /// <summary>
        /// Properties for Module autocompletion comboboxes
        /// </summary>
        private ObservableCollection<PackageViewModel> _modulecollection;

        private ObservableCollection<PackageViewModel> _packagecollection;
        private PackageViewModel _selectedPackage;
        private List<PackageViewModel> _packageList;

        public ObservableCollection<PackageViewModel> ModuleCollection { get => _modulecollection; set => _modulecollection = value; }
        public ObservableCollection<PackageViewModel> PackageCollection { get => _packagecollection; set => _packagecollection = value; }
        /// <summary>
        /// Read only by the "Name" key of GetValidationMessage; Validate checks BookedPackage
        /// instead.
        /// </summary>
        public PackageViewModel SelectedPackage { get => _selectedPackage; set => _selectedPackage = value; }
        public List<PackageViewModel> PackageList { get => _packageList; set => _packageList = value; }

        #endregion Packages Dropdown Bootom

        #region "Observable Error Collections"
        /// <summary>
        /// Joins every entry of ErrorMessages with no separator. Passing fields contribute empty
        /// strings. Each read rebuilds the collection and reruns all checks.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                StringBuilder stringBuildBuilder = new StringBuilder();
                foreach (var item in ErrorMessages)
                    stringBuildBuilder.Append(item);
                return stringBuildBuilder.ToString();
            }
        }
        /// <summary>
        /// Builds a fresh collection on every read, with one entry per key in this fixed order,
        /// regardless of HasErrors. "CountryName" appears four times, and since
        /// GetValidationMessage evaluates all four country and region blocks for that key, those
        /// four entries are always identical. The "Name" and "BookedPackage" keys are not included.
        /// </summary>
        public ObservableCollection<string> ErrorMessages
        {
            get
            {
                ObservableCollection<string> observable = new ObservableCollection<string>();
                observable.Add(GetValidationMessage("ClubName"));
                observable.Add(GetValidationMessage("Identifier"));
                observable.Add(GetValidationMessage("LanguageCulture"));
                observable.Add(GetValidationMessage("OccupationName"));
                observable.Add(GetValidationMessage("Password"));
                observable.Add(GetValidationMessage("RepeatPassword"));
                observable.Add(GetValidationMessage("Website"));
                observable.Add(GetValidationMessage("ClubFoundingYear"));
                observable.Add(GetValidationMessage("Numberofmembers"));
                observable.Add(GetValidationMessage("ZipCode"));
                observable.Add(GetValidationMessage("Location"));
                observable.Add(GetValidationMessage("CountryName"));
                observable.Add(GetValidationMessage("CountryName"));
                observable.Add(GetValidationMessage("InvoiceZipCode"));
                observable.Add(GetValidationMessage("InvoiceLocation"));
                observable.Add(GetValidationMessage("CountryName"));
                observable.Add(GetValidationMessage("CountryName"));
                return observable;
            }
        }
        #endregion "Observable Error Collections"

        #region "Validation"

        /// <summary>
        /// Returns the localized message for one key, or an empty string when the field passes or
        /// the key is unknown. The checks are separate ifs rather than a chain, so a key that
        /// enters several blocks keeps the text of the last one that fails. Keys are property
        /// names, except LanguageCulture, OccupationName, CountryName and Name, which name members
        /// of the selected objects; these match what Validate passes through nameof.
        /// </summary>
        public string GetValidationMessage(string columnName)
        {
            string errMessage = string.Empty;
            if (columnName == "ClubName")
            {
                if (string.IsNullOrEmpty(ClubName))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorClubName;
                }
            }
            // Precedence for the identifier: missing, then malformed, then a code recorded by
            // ShowIdentifierError that still applies to the current value.
            if (columnName == "Identifier")
            {
                if (string.IsNullOrEmpty(Identifier))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorIdentifierRequired;
                }
                else if (!ValidateIdentifier())
                {
                    errMessage = LanguageResource.LanguageResource.ErrorIdentifierInvalid;
                }
                else if (!string.IsNullOrEmpty(ErrorIdentifier) && Identifier == ValueIdentifier)
                {
                    // Known codes map to specific messages. Any other non-empty code falls back to
                    // the generic invalid-identifier message.
                    switch (ErrorIdentifier)
                    {
                        case "only_alphabets_and_numbers": errMessage = LanguageResource.LanguageResource.ErrorIdentifierAlphaNumeric; break;
                        case "restricted_keyword_in_identifier": errMessage = LanguageResource.LanguageResource.ErrorIdentifierRestricted; break;
                        case "client_exists_in_lanrelor": errMessage = LanguageResource.LanguageResource.ErrorIdentifierExists; break;
                        case "client_already_added": errMessage = LanguageResource.LanguageResource.ErrorIdentifierAdded; break;
                        default: errMessage = LanguageResource.LanguageResource.ErrorIdentifierInvalid; break;
                    }
                }
            }
            if (columnName == "LanguageCulture")
            {
                if (string.IsNullOrEmpty(SelectedLanguage.LanguageCulture))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorCorrespondenceLanguage;
                }
            }
            if (columnName == "OccupationName")
            {
                if (string.IsNullOrEmpty(OccupationPosition.OccupationName))
                {
                    errMessage = LanguageResource.LanguageResource.ErroOccupation;
                }
            }
            if (columnName == "Password")
            {
                if (string.IsNullOrEmpty(Password))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorPasswordRequired;
                }
                else if (!ValidatePassword())
                {
                    errMessage = LanguageResource.LanguageResource.ErrorPasswordInvalid;
                }
            }
            if (columnName == "RepeatPassword")
            {
                // A mismatch is reported only once a password exists. A null RepeatPassword counts
                // as different from any non-empty Password.
                if (!string.IsNullOrEmpty(Password) && Password != RepeatPassword)
                {
                    errMessage = LanguageResource.LanguageResource.ErrorPasswordMismatch;
                }
            }
            if (columnName == "Website")
            {
                if (!ValidateWebsite())
                {
                    errMessage = LanguageResource.LanguageResource.ErrorWebsiteInvalid;
                }
            }
            if (columnName == "ClubFoundingYear")
            {
                if (!ValidateFoundingYear())
                {
                    errMessage = LanguageResource.LanguageResource.ErroClubFoundingYear;
                }
            }
            if (columnName == "ZipCode")
            {
                if (string.IsNullOrEmpty(ZipCode))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorZipCode;
                }
            }
            if (columnName == "Location")
            {
                if (string.IsNullOrEmpty(Location))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorLocation;
                }
            }
            // Four blocks share the "CountryName" key and run in order: main country, main region,
            // invoice country, invoice region. The last failing one wins, so a missing invoice
            // region shows the region message even when the main country is also missing. Unlike
            // Validate, these region checks do not depend on the country Id.
            if (columnName == "CountryName")
            {
                if (string.IsNullOrEmpty(SelectedCountry.CountryName))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorCountry;
                }
            }
            if (columnName == "CountryName")
            {
                if (string.IsNullOrEmpty(SelectedRegion.CountryName))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorRegion;
                }
            }
            if (columnName == "InvoiceZipCode")
            {
                if (string.IsNullOrEmpty(InvoiceZipCode))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorZipCode;
                }
            }
            if (columnName == "InvoiceLocation")
            {
                if (string.IsNullOrEmpty(InvoiceLocation))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorLocation;
                }
            }
            if (columnName == "CountryName")
            {
                if (string.IsNullOrEmpty(SelectedInvoiceCountry.CountryName))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorCountry;
                }
            }
            if (columnName == "CountryName")
            {
                if (string.IsNullOrEmpty(SelectedInvoiceRegion.CountryName))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorRegion;
                }
            }
            // "Name" and "BookedPackage" both produce the package message. Validate raises only
            // "BookedPackage".
            if (columnName == "Name")
            {
                if (string.IsNullOrEmpty(SelectedPackage.Name))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorPackage;
                }
            }
            if (columnName == "BookedPackage")
            {
                if (BookedPackage <= 0)
                {
                    errMessage = LanguageResource.LanguageResource.ErrorPackage;
                }
            }
            // This check runs only for the member count key.
            if (columnName == "Numberofmembers" && !string.IsNullOrEmpty(Numberofmembers))
            {
                if (!IsAllDigits(Numberofmembers))
                {
                    errMessage = LanguageResource.LanguageResource.ErrorNumberOfContactsInvalid;
                }
            }
            if (errMessage == null)
            {
                Error = null;
            }
            else Error = "Error";
            return errMessage;
        }
        #endregion "Validation"

        #region "Property Validation"
        private string websiteRegex = @"^((ftp|http|https):\/\/)?(www.)?(?!.*(ftp|http|https|www.))[a-zA-Z0-9_-]+(\.[a-zA-Z]+)+((\/)[\w#]+)*(\/\w+\?[a-zA-Z0-9_]+=\w+(&[a-zA-Z0-9_]+=\w+)*)?$";
        #endregion "Property Validation"
        #region "DataErrorinfo"
        /// <summary>
        /// Raised only by Validate and ShowIdentifierError, once per failing key. Nothing in this
        /// class raises it when a field becomes valid again.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        #endregion
        /// <summary>
        /// Returns null for an empty property name and whenever HasErrors is false. Otherwise it
        /// returns a one-item list for a failing field and an empty list when that field is valid.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (
            string.IsNullOrEmpty(propertyName)
            || !HasErrors)
                return null;
            // The message is recomputed from the current values rather than taken from the last
            // Validate run, so edits made since then are reflected.
            var validationMessage = GetValidationMessage(propertyName);
            if (string.IsNullOrEmpty(validationMessage))
                return new List<string>();
            return new List<string>() { validationMessage };
        }

        /// <summary>
        /// All returns true for an empty string, so callers test for empty first. char.IsDigit
        /// accepts any Unicode decimal digit, not only 0 to 9.
        /// </summary>
        private bool IsAllDigits(string s) => s.All(char.IsDigit);
    }
}
