/*
 * Its values 0 to 4 are the codes CustomerSalutation stores as Int16: 0 is Unknown and 4 is
 * English.
 */
namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    public enum Languages
    {
        Unknown,
        German,
        French,
        Italian,
        English
    }
}
