/*
 * Pairs a salutation key, "formal" or "informal", with its localized label for the salutation
 * list.
 */
namespace ClientApp
{
    public class SalutaionClass
    {
        string _salutationtype;
         public string SalutationType { get { return _salutationtype; } set { _salutationtype = value; } }
        string __salutationvalue;
        public string SalutationValue { get { return __salutationvalue; } set { __salutationvalue = value; } }
    }
}
