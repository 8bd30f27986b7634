/*
 * Byte-backed enum with two members, All (0) and Any (1).
 */
namespace AI.Enterprise.Security.ClientContracts
{
    public enum ComparisonType : byte
    {
        All,
        Any
    }
}
