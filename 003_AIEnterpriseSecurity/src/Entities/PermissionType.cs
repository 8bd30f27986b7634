/*
 * Permissions as single bits of an int, bits 0 through 18, so sets combine with bitwise OR. For
 * example, ViewProject (4) plus UpdateProject (512) gives 516, and None (0) means no permission at
 * all.
 */
namespace AI.Enterprise.Security.Entities;

using System;

[Flags]
public enum PermissionType : int
{
    None = 0,
    ManageIssueTrackerTicket = 1 << 0,
    ManagePermissions = 1 << 1,
    ViewProject = 1 << 2,
    CreateProject = 1 << 3,
    DeleteProject = 1 << 4,
    ChangeIssueStatus = 1 << 5,
    ManageScan = 1 << 6,
    ManageGlobalParams = 1 << 7,
    DeleteScanResult = 1 << 8,
    UpdateProject = 1 << 9,
    ManageUpdate = 1 << 10,
    ManageIssueTracker = 1 << 11,
    DiscardIssueWithoutComment = 1 << 12,
    ApproveIssueWithoutComment = 1 << 13,
    ManageIssueTrackerIntegration = 1 << 14,
    ManageLicense = 1 << 15,
    DeleteIssueTrackerTicket = 1 << 16,
    WorkWithScanScheduler = 1 << 17,
    ReadSettings = 1 << 18
}
