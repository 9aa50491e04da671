/*
 * Holds one settable Name string and has a parameterless constructor.
 */
namespace DataAccess.SQLite.Common.Model
{
    public class SchemaDataModel
    {
        public string Name { get; set; }

        public SchemaDataModel()
        {
        }
    }
}
