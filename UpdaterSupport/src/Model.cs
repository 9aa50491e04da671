/*
 * Declares an empty Model class with no members or behavior.
 */
namespace UpdaterSupport
{
    public class Model
    {
    }
}
