/*
 * XML-serialized record of a product's id, its int code, and its registered data directories with
 * versions.
 */
using System.ComponentModel;

namespace ZalroRix.Shared.Core.Init
{
    public class InstallRegistryEntry
	{
        [DefaultValue(0)]
        public int ProductCode { get; set; }

        [DefaultValue(0L)]
        public long ProductId { get; set; }

        public SerializableDictionary<string, string> DataRoot { get; set; }
    }
}
