/*
 * Bundles a project with statistics for its last and previous scans and a read-only collection of
 * permission types.
 */
using System.Collections.Generic;

using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;

namespace AI.Enterprise.Security
{
    public class ProjectWithExtendedInfo
    {
        public ProjectLight Project { get; set; }
        public ScanStatistic LastScan { get; set; }
        public ScanStatistic PrevScan { get; set; }
        public IReadOnlyCollection<PermissionType> Permissions { get; set; }
    }
}
