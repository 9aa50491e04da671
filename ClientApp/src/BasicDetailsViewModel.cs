/*
 * Holds the editable basic details of a club and its main contact, together with the option lists
 * a form binds to, and validates them through INotifyDataErrorInfo. Most fields are plain text or
 * id properties, while gender, salutation, language, country, region and occupation are judged
 * through the selected option objects. Validate runs every check, sets HasErrors and raises
 * ErrorsChanged for each failing check with a field key. GetErrors answers only once HasErrors is
 * true, turning a key into one localized message through GetValidationMessage. ErrorMessages and
 * ErrorMessage rebuild all messages on every read, and the copy constructor clones another
 * instance and rewrites desired_date into round-trip form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Data;
using Resources = ClientApp.LanguageResource.LanguageResource;

namespace ClientApp
{
    public class BasicDetailsViewModel : INotifyDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only from Validate, once for each failing check, with a key that
        /// GetValidationMessage understands, such as "Mobile" or "CountryName", so the view can ask
        /// GetErrors for that key.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #region Notify propety changed implementation

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var PropertyChange = PropertyChanged;
        }
        #endregion;

        int _id;
        int _contactid;
        int _addressid;
        string _hashedid;
        string _clubName;
        string _numberofmembers;
        string _website;
        string _firstName;
        string _lastName;
        string _salutation;
        string _gender;
        string _email;
        string _mobile;
        string _message;
        string _clubid;
        string _clubfoundingyear;
        string _street;
        string _pobox;
        string _careof;
        string _zip;
        string _location;
        int _occupationid;
        string _Occupation;
        string _correspondencelanguage;
        int _countryid;
        int _regionid;
        string _country;
        string _region;
        int workflowstatusid = 0;
        string _cm_mandate_id;

        /// <summary>
        /// Held as text; ValidateDesiredDate reads it as an en-GB day/month/year date, and the copy
        /// constructor stores it in ISO 8601 round-trip form.
        /// </summary>
        public string _desired_date;
        public string _desired_time;

        public string DispMemberPath { get { return _DispMemberPath; } set { _DispMemberPath = value; } }
        public string desired_date { get { return _desired_date; } set { _desired_date = value; } }
        public string desired_time { get { return _desired_time; } set { _desired_time = value; } }

        public int WorkflowStatusId { get { return workflowstatusid; } set { if (value != workflowstatusid) { workflowstatusid = value; } } }

        public string cm_mandate_id { get { return _cm_mandate_id; } set { _cm_mandate_id = value; } }
        public int Id { get { return _id; } set { if (value != _id) { _id = value; } } }
        public string HashedID { get { return _hashedid; } set { if (value != _hashedid) { _hashedid = value; } } }
        /// <summary>
        /// Backed by _hashecmclubdid, declared at the end of the class with a null start value; the
        /// copy constructor does not carry it over.
        /// </summary>
        public string HashedCmClubID { get { return _hashecmclubdid; } set { if (value != _hashecmclubdid) { _hashecmclubdid = value; } } }
        public int ContactID { get { return _contactid; } set { if (value != _contactid) { _contactid = value; } } }
        public int AddressID { get { return _addressid; } set { if (value != _addressid) { _addressid = value; } } }
        public string ClubName { get { return _clubName; } set { if (value != _clubName) { _clubName = value; } } }
        public string ClubId { get { return _clubid; } set { if (value != _clubid) { _clubid = value; } } }
        public string ClubFoundingYear { get { return _clubfoundingyear; } set { if (value != _clubfoundingyear) { _clubfoundingyear = value; } } }
        public string Street { get { return _street; } set { if (value != _street) { _street = value; } } }
        public string POBox { get { return _pobox; } set { if (value != _pobox) { _pobox = value; } } }
        public string CareOf { get { return _careof; } set { if (value != _careof) { _careof = value; } } }
        public string ZipCode { get { return _zip; } set { if (value != _zip) { _zip = value; } } }
        public string Location { get { return _location; } set { if (value != _location) { _location = value; } } }        

        public int CountryId { get { return _countryid; } set { if (value != _countryid) { _countryid = value; } } }
        public int RegionId { get { return _regionid; } set { if (value != _regionid) { _regionid = value; } } }

        public int OccupationId { get { return _occupationid; } set { if (value != _occupationid) { _occupationid = value; } } }
        public string CorrespondenceLanguage { get { return _correspondencelanguage; } set { if (value != _correspondencelanguage) { _correspondencelanguage = value; } } }
        public string Country { get { return _country; } set { if (value != _country) { _country = value; } } }
        public string Region { get { return _region; } set { if (value != _region) { _region = value; } } }
        
        public string Numberofmembers { get { return _numberofmembers; } set { if (value != _numberofmembers) { _numberofmembers = value; } } }

        public string Website { get { return _website; } set { if (value != _website) { _website = value; } } }
        public string FirstName { get { return _firstName; } set { if (value != _firstName) { _firstName = value; } } }
        public string LastName { get { return _lastName; } set { if (value != _lastName) { _lastName = value; } } }

        public string Salutation { get { return _salutation; } set { if (value != _salutation) { _salutation = value; } } }
        public string Gender { get { return _gender; } set { if (value != _gender) { _gender = value; } } }

        public string Email { get { return _email; } set { if (value != _email) { _email = value; } } }

        public string Message { get { return _message; } set { if (value != _message) { _message = value; } } }

        public string Mobile { get { return _mobile; } set { if (value != _mobile) { _mobile = value; } } }

        public string Occupation { get { return _Occupation; } set { if (value != _Occupation) { _Occupation = value; } } }

        
        string _error;

        /// <summary>
        /// Written as a side effect of every GetValidationMessage call, so after ErrorMessages is
        /// read it reflects the last key asked for, which is "desired_date".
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

        private string emailRegex = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
        
        private string websiteRegex = @"^((ftp|http|https):\/\/)?(www.)?(?!.*(ftp|http|https|www.))[a-zA-Z0-9_-]+(\.[a-zA-Z]+)+((\/)[\w#]+)*(\/\w+\?[a-zA-Z0-9_]+=\w+(&[a-zA-Z0-9_]+=\w+)*)?$";
        
        /// <summary>
        /// Carries an end anchor but no start anchor, so Match in ValidateMobile succeeds when a
        /// trailing part of the text fits; the banned-character and length checks there run before
        /// it.
        /// </summary>
        private string mobileRegex = @"[+]*[(]{0,1}[0-9]{1,4}[)]{0,1}[-\s\.\0-9]*$";

        #region Error Message Functionality

        /// <summary>
        /// Stays false until Validate runs, and Validate resets it on each call; while it is false
        /// GetErrors returns null, so bound fields show no errors before the first Validate.
        /// </summary>
        public bool HasErrors { get; set; } = false;

        /// <summary>
        /// Fills the option lists with fixed keys and localized display text, and sets each
        /// Selected* property to an empty object so the checks can read its members without a null
        /// test; those empty objects fail validation until the view assigns a real item.
        /// </summary>
        public BasicDetailsViewModel()
        {
            SelectedLanguage = new CorrespondenceLanguageClass();
            // The culture codes en, de, fr and it are the stored keys; Language is the display
            // text taken from the language resources.
            Languages = new ObservableCollection<CorrespondenceLanguageClass>()
            {
                new CorrespondenceLanguageClass() { LanguageCulture = "en", Language = Resources.English },
                new CorrespondenceLanguageClass() { LanguageCulture = "de" , Language = Resources.German },
                new CorrespondenceLanguageClass() { LanguageCulture = "fr" , Language = Resources.French },
                new CorrespondenceLanguageClass() { LanguageCulture = "it" , Language = Resources.Italian },

            };

            // GenderType "male" or "female" is the key Validate checks; GenderValue is only the
            // shown label.
            SelectedGender = new GenderClass();
            GenderList = new ObservableCollection<GenderClass>()
            {
                new GenderClass(){ GenderType = "male", GenderValue = Resources.Male},
                new GenderClass(){ GenderType = "female" ,GenderValue = Resources.Female},
            };

            SelectedCountry = new Countries();
            OccupationPosition = new OccupationClass();
            SelectedRegion = new Countries();

            SelectedSalutation = new SalutaionClass();

            // SalutationType is the key GetValidationMessage checks, while Validate checks
            // SalutationValue, the localized label.
            SalutationList = new ObservableCollection<SalutaionClass>()
            {
                new SalutaionClass(){ SalutationType = "formal", SalutationValue = Resources.Formal},
                new SalutaionClass(){ SalutationType = "informal",SalutationValue = Resources.Informal},
            };
        }


        /// <summary>
        /// Rebuilds the same option lists and empty selections as the parameterless constructor,
        /// then copies values from viewModel, which must not be null.
        /// </summary>
        public BasicDetailsViewModel(BasicDetailsViewModel viewModel)
        {
            SelectedLanguage = new CorrespondenceLanguageClass();
            Languages = new ObservableCollection<CorrespondenceLanguageClass>()
            {
                new CorrespondenceLanguageClass() { LanguageCulture = "en", Language = Resources.English },
                new CorrespondenceLanguageClass() { LanguageCulture = "de" , Language = Resources.German },
                new CorrespondenceLanguageClass() { LanguageCulture = "fr" , Language = Resources.French },
                new CorrespondenceLanguageClass() { LanguageCulture = "it" , Language = Resources.Italian },

            };

            SelectedGender = new GenderClass();
            GenderList = new ObservableCollection<GenderClass>()
            {
                new GenderClass(){ GenderType = "male", GenderValue = Resources.Male},
                new GenderClass(){ GenderType = "female" ,GenderValue = Resources.Female},
            };

            SelectedCountry = new Countries();
            OccupationPosition = new OccupationClass();
            SelectedRegion = new Countries();

            SelectedSalutation = new SalutaionClass();

            SalutationList = new ObservableCollection<SalutaionClass>()
            {
                new SalutaionClass(){ SalutationType = "formal", SalutationValue = Resources.Formal},
                new SalutaionClass(){ SalutationType = "informal",SalutationValue = Resources.Informal},
            };

            // Only these scalar values are carried over; the Selected* objects are the new empty
            // ones above, so a copy starts with nothing selected until the view sets them.
            Id = viewModel.Id;
            ContactID = viewModel.ContactID;
            AddressID = viewModel.AddressID;
            HashedID = viewModel.HashedID;
            ClubName = viewModel.ClubName;
            Numberofmembers = viewModel.Numberofmembers;
            Website = viewModel.Website;
            FirstName = viewModel.FirstName;
            LastName = viewModel.LastName;
            Salutation = viewModel.Salutation;
            Gender = viewModel.Gender;
            Email = viewModel.Email;
            Mobile = viewModel.Mobile;
            Message = viewModel.Message;
            ClubId = viewModel.ClubId;
            ClubFoundingYear = viewModel.ClubFoundingYear;
            Street = viewModel.Street;
            POBox = viewModel.POBox;
            CareOf = viewModel.CareOf;
            ZipCode = viewModel.ZipCode;
            Location = viewModel.Location;
            OccupationId = viewModel.OccupationId;
            Occupation = viewModel.Occupation;
            CorrespondenceLanguage = viewModel.CorrespondenceLanguage;
            CountryId = viewModel.CountryId;
            RegionId = viewModel.RegionId;
            Country = viewModel.Country;
            Region = viewModel.Region;
            WorkflowStatusId = viewModel.WorkflowStatusId;      
            cm_mandate_id = viewModel.cm_mandate_id;
            // A non-empty date is read day-first in en-GB and written with "O", so "05/03/2030"
            // becomes "2030-03-05T00:00:00.0000000"; null or empty passes through unchanged, and
            // text that cannot be parsed throws FormatException out of the constructor.
            CultureInfo culDateGBs = new CultureInfo("en-GB");
            desired_date = string.IsNullOrEmpty(viewModel.desired_date)
                ? viewModel.desired_date
                : DateTime.Parse(viewModel.desired_date, culDateGBs, DateTimeStyles.None).ToString("O");
            desired_time = viewModel.desired_time;
}
        public bool Validate()
        {
            // Cleared first so that a record corrected since the last call can pass.
            HasErrors = false;

            // Every check runs even after an earlier one fails, so the view hears about all
            // failing fields in one pass.
            if (string.IsNullOrWhiteSpace(ClubName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("ClubName"));
            }

            // ValidateMobile returns false for an empty value, which makes the mobile number
            // required.
            if ( !ValidateMobile() )
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("Mobile"));
            }

            if (string.IsNullOrWhiteSpace(ZipCode))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("ZipCode"));
            }

            if (string.IsNullOrWhiteSpace(Location))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("Location"));
            }

            // ValidateEmail also returns false when empty, so an email address is required.
            if ( !ValidateEmail() ) 
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("Email"));
            }
            // Unlike mobile and email, an empty desired date counts as valid.
            if (!ValidateDesiredDate() )
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("desired_date"));
            }
            

            if (!ValidateWebsite()) 
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("Website"));
            }

            if (string.IsNullOrWhiteSpace(FirstName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("FirstName"));
            }

            if (string.IsNullOrWhiteSpace(LastName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("LastName"));
            }

            // This and the later checks read SelectedGender, SelectedCountry, SelectedRegion,
            // SelectedLanguage, OccupationPosition and SelectedSalutation directly, so Validate
            // throws NullReferenceException if any of them has been set to null.
            if (string.IsNullOrWhiteSpace(SelectedGender.GenderType))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("GenderType"));
            }

            if (!ValidateFoundingYear())
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("ClubFoundingYear"));
            }

            if (string.IsNullOrEmpty(SelectedCountry.CountryName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("CountryName"));
            }

            // Countries with Id up to 4 also need a region; a fresh Countries has Id 0, so an
            // unselected country asks for a region too. Both failures use the key "CountryName".
            if (SelectedCountry.Id <= 4)
            {
                if (string.IsNullOrEmpty(SelectedRegion.CountryName))
                {
                    HasErrors = true;
                    ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("CountryName"));
                }
            }

            if (string.IsNullOrEmpty(SelectedLanguage.LanguageCulture))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("LanguageCulture"));
            }

            if (string.IsNullOrEmpty(OccupationPosition.OccupationName))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("OccupationName"));
            }

            if (string.IsNullOrEmpty(SelectedSalutation.SalutationValue))
            {
                HasErrors = true;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("SalutationValue"));
            }
            // Member count is optional; "120" passes, while "12a" or "-5" fails.
            if (!string.IsNullOrEmpty(Numberofmembers))
            {
                if (!IsAllDigits(Numberofmembers))
                {
                    HasErrors = true;
                    ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs("Numberofmembers"));
                }
            }

            if (HasErrors)
                return false;

            return true;
        }

        /// <summary>
        /// char.IsDigit accepts any Unicode decimal digit, not only 0-9, and All returns true for
        /// an empty string, so callers test for empty first.
        /// </summary>
        bool IsAllDigits(string s) => s.All(char.IsDigit);

        /// <summary>
        /// An empty year is accepted. "1950" passes; "1799" parses but is under 1800; next year
        /// parses to 1 January of that year, which is after today, so it fails. Text that is not a
        /// year makes ParseExact throw and returns false.
        /// </summary>
        bool ValidateFoundingYear()
        {
            try
            {
                if (!string.IsNullOrEmpty(ClubFoundingYear))
                {
                    DateTime parsedDate = DateTime.ParseExact(ClubFoundingYear, "yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    if (Convert.ToInt32(ClubFoundingYear) < 1800 || parsedDate >= DateTime.Today)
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

        /// <summary>
        /// Empty input returns false, which makes the number required. For example "+41 79 123 45
        /// 67" has no banned character, is 12 characters long without spaces and then goes to the
        /// regex.
        /// </summary>
        bool ValidateMobile()
        {
            try
            {
                if (!string.IsNullOrEmpty(Mobile))
                {
                    if (Mobile.Contains('!') || Mobile.Contains('@') || Mobile.Contains('#') || Mobile.Contains('$') 
                        || Mobile.Contains('%') || Mobile.Contains('^') || Mobile.Contains('&') || Mobile.Contains('_') 
                        || Mobile.Contains('*'))
                        return false;

                    // Only spaces are removed before counting, so dots, dashes and brackets count
                    // toward the 5 to 20 limit; "12 34 5" counts as 5 and passes this step, "123"
                    // fails.
                    if (Mobile.Replace(" ", "").Length >= 5 && Mobile.Replace(" ", "").Length <= 20)
                    {
                        var regexobj = new Regex(mobileRegex);
                        return regexobj.Match(Mobile).Success;
                    }
                    else
                        return false;

                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// The website is optional: empty returns true, otherwise the whole text must match
        /// websiteRegex case-insensitively.
        /// </summary>
        bool ValidateWebsite()
        {
            try
            {
                if (!string.IsNullOrEmpty(Website))
                {
                    return Regex.IsMatch(Website, websiteRegex, RegexOptions.IgnoreCase);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// "05/03/2030" is read day-first as 5 March; only the date part is compared, so today is
        /// still valid, and only earlier days or unreadable text return false.
        /// </summary>
        public bool ValidateDesiredDate()
        {
            // If desired date is empty date is valid
            if (String.IsNullOrEmpty(desired_date))
                return true;

            // Convert to date
            try
            {
                var culture = new CultureInfo("en-GB");
                var desired = DateTime.Parse(desired_date, culture, DateTimeStyles.None);

                // If date is smaller than today, date is not valid
                if (desired.Date < DateTime.Now.Date)
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        public bool ValidateEmail()
        {
            try
            {
                if (!string.IsNullOrEmpty(Email))
                {
                    return Regex.IsMatch(Email?.Trim(), emailRegex, RegexOptions.IgnoreCase);
                }
                return false;

            }
            catch (Exception ex)
            {
                return false;
            }


        }

       /// <summary>
       /// Maps one key to its localized message, or an empty string when the value is fine or the
       /// key is unknown. Each block compares columnName on its own, so when two blocks share a key
       /// the later one wins. Besides returning the message it sets Error.
       /// </summary>
       public string GetValidationMessage(string columnName)
       {
         string message = string.Empty;

        if (columnName == "ClubName")
        {
            if (string.IsNullOrEmpty(ClubName))
            {
                message = Resources.ErrorClubName;
            }
        }
        if (columnName == "Email")
        {
            if (string.IsNullOrEmpty(Email))
            {
                message = Resources.ErrorEmailRequired;
            }
            else if (!Regex.IsMatch(Email, emailRegex, RegexOptions.IgnoreCase))
            {
                message = Resources.ErrorEmailInvalid;
            }
        }

            // Needs exactly the layout dd/MM/yyyy, so "05/03/2030" is 5 March 2030 and gives ""
            // when not in the past; any other layout throws and is reported as invalid.
            if (columnName == "desired_date")
            {
                try
                {
                    if (String.IsNullOrEmpty(desired_date))
                    {
                        message = "";
                    }
                    else
                    {                        
                        if (DateTime.ParseExact(desired_date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Date < DateTime.Now.Date)
                            message = Resources.ErrorDateInvalid;
                        else
                            message = "";
                    }
                }
                catch
                {
                    message = Resources.ErrorDateInvalid;
                }
            }

            if (columnName == "ZipCode")
            {
                if (string.IsNullOrEmpty(ZipCode))
                {
                    message = Resources.ErrorZipCode;
                }
            }
            if (columnName == "Location")
            {
                if (string.IsNullOrEmpty(Location))
                {
                    message = Resources.ErrorLocation;
                }
            }
            // Returns a single space for an empty or valid website, and the invalid-website text
            // only when the regex fails.
            if (columnName == "Website")
        {
            if (string.IsNullOrEmpty(Website))
            {
                message = " ";
            }
            else if (!Regex.IsMatch(Website, websiteRegex, RegexOptions.IgnoreCase))
            {
                message = Resources.ErrorWebsiteInvalid;
            }
            else
            {
                message = " ";
            }
        }
        // Tells a missing number apart from a malformed one, since ValidateMobile alone returns
        // false for both.
        if (columnName == "Mobile")
        {
            if (string.IsNullOrEmpty(Mobile))
            {
                message = Resources.ErrorMobileRequired;
            }
            else if (!ValidateMobile())
            {
                message = Resources.ErrorMobileInvalid;
            }
        }
        if (columnName == "FirstName")
        {
            if (string.IsNullOrEmpty(FirstName))
            {
                message = Resources.ErroFirstName;
            }
        }
        if (columnName == "LastName")
        {
            if (string.IsNullOrEmpty(LastName))
            {
                message = Resources.ErrorLastName;
            }
        }
        if (columnName == "GenderType")
        {
            if (string.IsNullOrEmpty(SelectedGender.GenderType))
            {
                message = Resources.ErrorGender;
            }
        }
        // Reuses ValidateFoundingYear, so an empty year gives no message.
        if (columnName == "ClubFoundingYear")
        {
            if (!ValidateFoundingYear())
            {
                message = Resources.ErroClubFoundingYear;
            }
        }

        if (columnName == "OccupationName")
        {
            if (string.IsNullOrEmpty(OccupationPosition.OccupationName))
            {
                message = Resources.ErroOccupation;
            }
        }
        if (columnName == "CountryName")
        {
            if (string.IsNullOrEmpty(SelectedCountry.CountryName))
            {
                message = Resources.ErrorCountry;
            }
        }
        // Runs after the block above, so when the country's Id is 4 or less and no region is
        // chosen, the region message replaces the country message.
        if (columnName == "CountryName")
        {
            if (SelectedCountry.Id <= 4)
            {
                if (string.IsNullOrEmpty(SelectedRegion.CountryName))
                {
                    message = Resources.ErrorRegion;
                }
            }
        }

        if (columnName == "LanguageCulture")
        {
            if (string.IsNullOrEmpty(SelectedLanguage.LanguageCulture))
            {
                message = Resources.ErrorCorrespondenceLanguage;
            }
        }

        if (columnName == "SalutationType")
        {
            if (string.IsNullOrEmpty(SelectedSalutation.SalutationType))
            {
                message = Resources.ErrorSalutation;
            }
        }

        if (columnName == "Numberofmembers")
        {
            if (!string.IsNullOrEmpty(Numberofmembers))
            {
                if (!IsAllDigits(Numberofmembers))
                message = Resources.ErrorNumberOfContactsInvalid;
            }
        }


        // Error becomes the literal "Error" for any non-null message, empty strings included.
        if (message is null)
        {
            Error = null;
        }
       
        else
        {
            Error = "Error";
        }
            return message;
       }


        /// <summary>
        /// Returns null for an empty key or while HasErrors is false; otherwise a one-item list
        /// holding whatever GetValidationMessage returns for that key.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName) || !HasErrors)
                return null;

            var validationMessage = GetValidationMessage(propertyName);
            var errors = new List<string>();
            errors.Add(validationMessage);

            return errors;
        }

        /// <summary>
        /// Joins the messages from ErrorMessages in their list order with no separator between
        /// them.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                StringBuilder errorMessage = new StringBuilder();
                foreach (string item in ErrorMessages)
                    errorMessage.Append(item);
                return errorMessage.ToString();
            }
        }

        /// <summary>
        /// Builds a new collection on each read and calls GetValidationMessage for each key in a
        /// fixed order, so the order here sets the order of the text in ErrorMessage.
        /// </summary>
        public ObservableCollection<string> ErrorMessages
        {
            get
            {
                var errorMessages = new ObservableCollection<string>();

                errorMessages.Add(GetValidationMessage("ClubName"));
                errorMessages.Add(GetValidationMessage("Email"));
                errorMessages.Add(GetValidationMessage("Mobile"));
                errorMessages.Add(GetValidationMessage("Website"));
                errorMessages.Add(GetValidationMessage("FirstName"));
                errorMessages.Add(GetValidationMessage("LastName"));
                errorMessages.Add(GetValidationMessage("GenderType"));
                errorMessages.Add(GetValidationMessage("SalutationType"));
                errorMessages.Add(GetValidationMessage("ClubFoundingYear"));
                errorMessages.Add(GetValidationMessage("OccupationName"));
                errorMessages.Add(GetValidationMessage("CountryName"));
                errorMessages.Add(GetValidationMessage("CountryName"));
                errorMessages.Add(GetValidationMessage("ZipCode"));
                errorMessages.Add(GetValidationMessage("Location"));
                errorMessages.Add(GetValidationMessage("LanguageCulture"));
                errorMessages.Add(GetValidationMessage("desired_date"));
                return errorMessages;
            }

        }

        #endregion

        /// <summary>
        /// These option lists start null; neither constructor fills them.
        /// </summary>
        List<Countries> _regions;
        ObservableCollection<Countries> _regionscollection;
        public List<Countries> RegionsList { get { return _regions; } set { _regions = value; } }
        public ObservableCollection<Countries> RegionCollection { get { return _regionscollection; } set { _regionscollection = value; } }

        /// <summary>
        /// Holds the chosen region as a Countries item; Validate reads its CountryName when the
        /// country Id is 4 or less.
        /// </summary>
        Countries _regionlist;
        public Countries SelectedRegion { get { return _regionlist; } set { _regionlist = value; } }

        List<Countries> _countries;
        ObservableCollection<Countries> _countriescollection;
        public List<Countries> Countrylist { get { return _countries; } set { _countries = value; } }

        public ObservableCollection<Countries> CountriesCollection { get { return _countriescollection; } set { _countriescollection = value; } }

        Countries _Countrylist;
        public Countries SelectedCountry { get { return _Countrylist; } set { _Countrylist = value; } }


        List<OccupationClass> _occupationlist;
        ObservableCollection<OccupationClass> _occupationcollection;
        /// <summary>
        /// A ListCollectionView, the WPF view type that can sort and group a list; it starts null
        /// here.
        /// </summary>
        ListCollectionView _occupationgrouping;
        OccupationClass _occupationposition;

        public List<OccupationClass> OccupationList { get { return _occupationlist; } set { _occupationlist = value; } }

        public ObservableCollection<OccupationClass> OccupationCollection { get { return _occupationcollection; } set { _occupationcollection = value; } }

        public ListCollectionView OccupationGrouping { get { return _occupationgrouping; } set { _occupationgrouping = value; } }

        public OccupationClass OccupationPosition { get { return _occupationposition; } set { _occupationposition = value; } }

        ObservableCollection<GenderClass> _genderlist;
        GenderClass _selectedgender;

        public ObservableCollection<GenderClass> GenderList { get { return _genderlist; } set { _genderlist = value; } }

        public GenderClass SelectedGender { get { return _selectedgender; } set { _selectedgender = value; } }

        ObservableCollection<SalutaionClass> _salutationlist;
        SalutaionClass _selectedsalutation;

        public ObservableCollection<SalutaionClass> SalutationList { get { return _salutationlist; } set { _salutationlist = value; } }
        public SalutaionClass SelectedSalutation { get { return _selectedsalutation; } set { _selectedsalutation = value; } }

       

        ObservableCollection<CorrespondenceLanguageClass> _languages;
        CorrespondenceLanguageClass _selectedlanguage;
        public ObservableCollection<CorrespondenceLanguageClass> Languages { get { return _languages; } set { _languages = value; } }
        public CorrespondenceLanguageClass SelectedLanguage { get { return _selectedlanguage; } set { _selectedlanguage = value; } }

        /// <summary>
        /// Backs DispMemberPath, which is only stored and returned.
        /// </summary>
        private string _DispMemberPath;
        private string _hashecmclubdid = null;
    }

}
