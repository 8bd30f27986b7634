/*
 * How deep the black-box scan goes: not at all, or deep.
 */
namespace Messages.DataContracts.Enums
{
    public enum BlackBoxScanLevel
    {
        None,
        Deep
    }
}
