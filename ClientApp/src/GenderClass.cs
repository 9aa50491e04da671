/*
 * Pairs a gender key, "male" or "female", with its localized label; validation checks only the
 * key.
 */
namespace ClientApp
{
    public class GenderClass
    {
        string _gendertype;
        public string GenderType { get { return _gendertype; }  set { _gendertype = value; } }
        string _gendervalue;
        public string GenderValue { get { return _gendervalue; } set { _gendervalue = value; } }
        
    }
}
