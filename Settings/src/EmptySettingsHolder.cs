/*
 * Declares an internal class in Settings with no members or behaviour.
 */
namespace Settings
{
    class EmptySettingsHolder
    {
    }
}
