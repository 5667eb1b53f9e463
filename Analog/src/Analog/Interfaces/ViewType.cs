/*
 * Lists the kinds of view; SCRIPTING is the only value.
 */
namespace Analog.Interfaces
{
    public enum ViewType
    {
        SCRIPTING
    }
}
