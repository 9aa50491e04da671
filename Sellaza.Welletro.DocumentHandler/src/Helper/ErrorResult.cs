/*
 * Base for parse results: any non-null Error marks the result as failed.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;

namespace Sellaza.Welletro.DocumentHandler.Helper
{
    public class ErrorResult
    {
        public bool HasError => this.Error != null;

        public Error Error { get; set; }
    }
}
