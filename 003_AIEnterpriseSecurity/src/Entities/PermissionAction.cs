/*
 * Byte-sized permission change kinds: Add is 0, Remove 1, Update 2.
 */
namespace AI.Enterprise.Security.Entities;

public enum PermissionAction : byte
{
    Add,
    Remove,
    Update
}
