/*
 * Defines constant integer exit codes for command-line parsing outcomes: zero means success, one
 * requests help, two to four report failures.
 */
using CommandLine;

namespace AI.ScanAgent.Common
{
    /// <summary>
    /// Provides parser exit codes.
    /// </summary>
    public static class ParserExitCodes
    {
        public const int Ok = 0;
        public const int HelpRequested = 1;
        public const int MissedOptionValue = 2;
        public const int InvalidArgument = 3;
        public const int UnknownError = 4;
    }
}
