/*
 * Hands out one shared Cryptographer that is built from fixed constructor arguments on the first
 * read of Instance and reused on every later read.
 */
using Sellaza.Welletro.Common.Database;
using Cryptographer = Sellaza.Welletro.Common.Service.Cryptographer;

namespace Sellaza.Welletro.Valnerel.Data
{
    class CryptographerFactory
    {
        static Cryptographer instance = null;
        public static Cryptographer Instance {
            get {
                if (instance == null)
                {
                    // Runs only while the field is still null, so later reads return this same
                    // object.
                    instance = new Cryptographer("<PASSPHRASE>", "<SALT>", 1000);
                }
                return instance;
            }
        }
    }
}
