/*
 * Combinable access-token scope bits; ScanAgent plus LightClientAndPlugins gives 3.
 */
namespace AI.Enterprise.Security.Entities;

using System;

[Flags]
public enum AccessTokenScopeType : int
{
    None = 0,
    ScanAgent = 1 << 0,
    LightClientAndPlugins = 1 << 1
}
