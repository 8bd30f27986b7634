using System;

namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// The kinds of scan a project runs; one bit each, so they combine.
    /// </summary>
    [Flags]
    public enum ScanAppType
    {
        None = 0,
        Web = 1 << 0,
        ApiScanner = 1 << 1,
        VisualStudio = 1 << 2,
        CheckmarxWebAgent = 1 << 3,
        DependenciesScanner = 1 << 4,
        PathMapping = 1 << 5
    }
}
