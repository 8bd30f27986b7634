/*
 * Turns scan error code strings into localized text of three kinds: a description, a tooltip and a
 * message. Each lookup picks an LK key in a string switch and reads it through the GetValue
 * extension, which converts the key with ToMappedString before calling ILocalization.GetValue. The
 * description and message lookups throw ArgumentException for unlisted codes, while the tooltip
 * lookup falls back to the unknown-error tooltip. The message lookup returns an empty string,
 * without reading the localization, for every listed code that has no message key. A new code must
 * therefore be added to both the description and message switches, or those calls throw.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace AI.Localization
{
    /// <summary>
    /// Holds only extension methods and keeps no state, so each call depends solely on its
    /// arguments and on the localization it is invoked on.
    /// </summary>
    public static class LocalizationExtension
    {
        /// <summary>
        /// Converts the key to its cached name first, so the string-based ILocalization.GetValue
        /// receives LK.SCAN_ERRORS__TEXT__PROXY_ERROR_DESCRIPTION as the text
        /// "SCAN_ERRORS__TEXT__PROXY_ERROR_DESCRIPTION". AggressiveInlining only asks the JIT to
        /// inline this thin forwarder and changes no behavior. A value not returned by
        /// Enum.GetValues, such as an integer cast to LK, is absent from the map, so ToMappedString
        /// throws KeyNotFoundException before the localization is reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GetValue(this ILocalization localization, LK key) =>
            localization.GetValue(key.ToMappedString());

        /// <summary>
        /// Performs the same conversion as the overload above but passes an explicit culture, so
        /// the lookup need not use the localization's current culture. How the culture is honored
        /// is up to the ILocalization implementation; EmptyLocalization ignores it and returns the
        /// key name.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GetValue(this ILocalization localization, CultureInfo culture, LK key) =>
            localization.GetValue(culture, key.ToMappedString());

        /// <summary>
        /// Returns the description text for a scan error code. The code must equal a case label
        /// exactly, because string switch labels compare ordinally and case-sensitively. So
        /// "authFailed", or "AuthFailed" with a trailing space, throws ArgumentException instead of
        /// falling back. A null value also reaches the default branch and throws, and its message
        /// then shows two empty quotes. Every accepted code resolves to a key, which is read
        /// through the LK overload of GetValue.
        /// </summary>
        public static string GetScanErroDescriptionLocalization(this ILocalization localization, string value)
        {
            LK key = LK.Unknown;

            switch (value)
            {
                // Most description keys follow SCAN_ERRORS__TEXT__<code in upper snake
                // case>_ERROR_DESCRIPTION, without repeating ERROR when the code already ends in
                // Error. For example, AuthFailed gives AUTH_FAILED_ERROR_DESCRIPTION and
                // ComposerError gives COMPOSER_ERROR_DESCRIPTION. Each case must name a key that
                // exists in LK, or the code does not compile.
                case "AuthFailed":
                    key = LK.SCAN_ERRORS__TEXT__AUTH_FAILED_ERROR_DESCRIPTION;
                    break;
                case "CanNotCreateProjectError":
                    key = LK.SCAN_ERRORS__TEXT__CAN_NOT_CREATE_PROJECT_ERROR_DESCRIPTION;
                    break;
                case "CanNotCreateSolution":
                    key = LK.SCAN_ERRORS__TEXT__CAN_NOT_CREATE_SOLUTION_ERROR_DESCRIPTION;
                    break;
                case "ClassDeclarationCollision":
                    key = LK.SCAN_ERRORS__TEXT__CLASS_DECLARATION_COLLISION_ERROR_DESCRIPTION;
                    break;
                case "ComposerError":
                    key = LK.SCAN_ERRORS__TEXT__COMPOSER_ERROR_DESCRIPTION;
                    break;
                case "ConfigFormatError":
                    key = LK.SCAN_ERRORS__TEXT__CONFIG_FORMAT_ERROR_DESCRIPTION;
                    break;
                case "ConfigurationError":
                    key = LK.SCAN_ERRORS__TEXT__CONFIGURATION_ERROR_DESCRIPTION;
                    break;
                case "ConnectionError":
                    key = LK.SCAN_ERRORS__TEXT__CONNECTION_ERROR_DESCRIPTION;
                    break;
                case "ConnectionFailed":
                    key = LK.SCAN_ERRORS__TEXT__CONNECTION_FAILED_ERROR_DESCRIPTION;
                    break;
                case "ConnectionTimeout":
                    key = LK.SCAN_ERRORS__TEXT__CONNECTION_TIMEOUT_ERROR_DESCRIPTION;
                    break;
                case "ContinuationIncrementalScanInvalid":
                    key = LK.SCAN_ERRORS__TEXT__CONTINUATION_INCREMENTAL_SCAN_INVALID_ERROR_DESCRIPTION;
                    break;
                // CoreCrushedError, CustomRulesFormatError, FileNotFoundError, InvalidCache,
                // MsBuildToolsNotFoundError, NoResourceToScanInAppDir and
                // NotFoundUserPackageWithSpecifiedPrefix are the codes that also get non-empty
                // text from GetScanErrorMessageLocalization. Their description keys here are
                // separate from those message keys.
                case "CoreCrushedError":
                    key = LK.SCAN_ERRORS__TEXT__CORE_CRUSHED_ERROR_DESCRIPTION;
                    break;
                case "CoreNotFound":
                    key = LK.SCAN_ERRORS__TEXT__CORE_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "CoreRestartExhausted":
                    key = LK.SCAN_ERRORS__TEXT__CORE_RESTART_EXHAUSTED_ERROR_DESCRIPTION;
                    break;
                case "CustomRulesFormatError":
                    key = LK.SCAN_ERRORS__TEXT__CUSTOM_RULES_FORMAT_ERROR_DESCRIPTION;
                    break;
                case "DownloadLimitExceeded":
                    key = LK.SCAN_ERRORS__TEXT__DOWNLOAD_LIMIT_EXCEEDED_ERROR_DESCRIPTION;
                    break;
                case "EmergencyError":
                    key = LK.SCAN_ERRORS__TEXT__EMERGENCY_ERROR_DESCRIPTION;
                    break;
                case "EncodingError":
                    key = LK.SCAN_ERRORS__TEXT__ENCODING_ERROR_DESCRIPTION;
                    break;
                case "EntryPointScanError":
                    key = LK.SCAN_ERRORS__TEXT__ENTRY_POINT_SCAN_ERROR_DESCRIPTION;
                    break;
                case "ErrorWhileDecompiling":
                    key = LK.SCAN_ERRORS__TEXT__WHILE_DECOMPILING_ERROR_DESCRIPTION;
                    break;
                case "FileNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__FILE_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "FileNotFoundNetCoreError":
                    key = LK.SCAN_ERRORS__TEXT__FILE_NOT_FOUND_NET_CORE_ERROR_DESCRIPTION;
                    break;
                case "FileNotIncludedInAnyProject":
                    key = LK.SCAN_ERRORS__TEXT__FILE_NOT_INCLUDED_IN_ANY_PROJECT_ERROR_DESCRIPTION;
                    break;
                case "FileOperationError":
                    key = LK.SCAN_ERRORS__TEXT__FILE_OPERATION_ERROR_DESCRIPTION;
                    break;
                case "IncompatibleStartupParameters":
                    key = LK.SCAN_ERRORS__TEXT__INCOMPATIBLE_STARTUP_PARAMETERS_ERROR_DESCRIPTION;
                    break;
                case "IncorrectStartupParameter":
                    key = LK.SCAN_ERRORS__TEXT__INCORRECT_STARTUP_PARAMETER_ERROR_DESCRIPTION;
                    break;
                case "InsufficientMemory":
                    key = LK.SCAN_ERRORS__TEXT__INSUFFICIENT_MEMORY_ERROR_DESCRIPTION;
                    break;
                case "InvalidCache":
                    key = LK.SCAN_ERRORS__TEXT__INVALID_CACHE_ERROR_DESCRIPTION;
                    break;
                case "InvalidResultProtocolVersion":
                    key = LK.SCAN_ERRORS__TEXT__INVALID_RESULT_PROTOCOL_VERSION_ERROR_DESCRIPTION;
                    break;
                case "InvalidTarget":
                    key = LK.SCAN_ERRORS__TEXT__INVALID_TARGET_ERROR_DESCRIPTION;
                    break;
                case "JavaVersionError":
                    key = LK.SCAN_ERRORS__TEXT__JAVA_VERSION_ERROR_DESCRIPTION;
                    break;
                case "JdkNotFound":
                    key = LK.SCAN_ERRORS__TEXT__JDK_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "LanguageLevelError":
                    key = LK.SCAN_ERRORS__TEXT__LANGUAGE_LEVEL_ERROR_DESCRIPTION;
                    break;
                case "MavenError":
                    key = LK.SCAN_ERRORS__TEXT__MAVEN_ERROR_DESCRIPTION;
                    break;
                case "MissingLocation":
                    key = LK.SCAN_ERRORS__TEXT__MISSING_LOCATION_ERROR_DESCRIPTION;
                    break;
                case "ModeOptionsCollision":
                    key = LK.SCAN_ERRORS__TEXT__MODE_OPTIONS_COLLISION_ERROR_DESCRIPTION;
                    break;
                case "MsBuildToolsNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__MS_BUILD_TOOLS_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "MultipleSolutionsFoundError":
                    key = LK.SCAN_ERRORS__TEXT__MULTIPLE_SOLUTIONS_FOUND_ERROR_DESCRIPTION;
                    break;
                case "NonFileSystemReferenceError":
                    key = LK.SCAN_ERRORS__TEXT__NON_FILE_SYSTEM_REFERENCE_ERROR_DESCRIPTION;
                    break;
                case "NoResourceToScanInAppDir":
                    key = LK.SCAN_ERRORS__TEXT__NO_RESOURCE_TO_SCAN_IN_APP_DIR_ERROR_DESCRIPTION;
                    break;
                case "NotFoundDependency":
                    key = LK.SCAN_ERRORS__TEXT__NOT_FOUND_DEPENDENCY_ERROR_DESCRIPTION;
                    break;
                case "NotFoundPackage":
                    key = LK.SCAN_ERRORS__TEXT__NOT_FOUND_PACKAGE_ERROR_DESCRIPTION;
                    break;
                case "NotFoundUserPackageWithSpecifiedPrefix":
                    key = LK.SCAN_ERRORS__TEXT__NOT_FOUND_USER_PACKAGE_WITH_SPECIFIED_PREFIX_ERROR_DESCRIPTION;
                    break;
                case "NpmExecutionError":
                    key = LK.SCAN_ERRORS__TEXT__NPM_EXECUTION_ERROR_DESCRIPTION;
                    break;
                case "NugetExecutionError":
                    key = LK.SCAN_ERRORS__TEXT__NUGET_EXECUTION_ERROR_DESCRIPTION;
                    break;
                case "ParseParametersError":
                    key = LK.SCAN_ERRORS__TEXT__PARSE_PARAMETERS_ERROR_DESCRIPTION;
                    break;
                case "PatternError":
                    key = LK.SCAN_ERRORS__TEXT__PATTERN_ERROR_DESCRIPTION;
                    break;
                case "PrecheckBeforePreprocessing":
                    key = LK.SCAN_ERRORS__TEXT__PRECHECK_BEFORE_PREPROCESSING_ERROR_DESCRIPTION;
                    break;
                case "PreprocessingTimeoutError":
                    key = LK.SCAN_ERRORS__TEXT__PREPROCESSING_TIMEOUT_ERROR_DESCRIPTION;
                    break;
                case "ProjectFileNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__PROJECT_FILE_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "ProjectLoadingError":
                    key = LK.SCAN_ERRORS__TEXT__PROJECT_LOADING_ERROR_DESCRIPTION;
                    break;
                case "ProxyError":
                    key = LK.SCAN_ERRORS__TEXT__PROXY_ERROR_DESCRIPTION;
                    break;
                case "PythonError":
                    key = LK.SCAN_ERRORS__TEXT__PYTHON_ERROR_DESCRIPTION;
                    break;
                case "RedirectFailed":
                    key = LK.SCAN_ERRORS__TEXT__REDIRECT_FAILED_ERROR_DESCRIPTION;
                    break;
                case "RedirectFiltered":
                    key = LK.SCAN_ERRORS__TEXT__REDIRECT_FILTERED_ERROR_DESCRIPTION;
                    break;
                case "RedirectLimitExceeded":
                    key = LK.SCAN_ERRORS__TEXT__REDIRECT_LIMIT_EXCEEDED_ERROR_DESCRIPTION;
                    break;
                case "RequestFilteredNone":
                    key = LK.SCAN_ERRORS__TEXT__REQUEST_FILTERED_NONE_ERROR_DESCRIPTION;
                    break;
                // ScanTimeout and ScanTimeoutError are two spellings that resolve to the same
                // SCAN_TIMEOUT_ERROR_DESCRIPTION key, so callers see identical text for either.
                case "ScanTimeout":
                    key = LK.SCAN_ERRORS__TEXT__SCAN_TIMEOUT_ERROR_DESCRIPTION;
                    break;
                case "ScanTimeoutError":
                    key = LK.SCAN_ERRORS__TEXT__SCAN_TIMEOUT_ERROR_DESCRIPTION;
                    break;
                case "SolutionFileNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__SOLUTION_FILE_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "SolutionLoadingError":
                    key = LK.SCAN_ERRORS__TEXT__SOLUTION_LOADING_ERROR_DESCRIPTION;
                    break;
                case "SourceDirectoryNotFound":
                    key = LK.SCAN_ERRORS__TEXT__SOURCE_DIRECTORY_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "SyntaxError":
                    key = LK.SCAN_ERRORS__TEXT__SYNTAX_ERROR_DESCRIPTION;
                    break;
                case "UnknownRequestError":
                    key = LK.SCAN_ERRORS__TEXT__UNKNOWN_REQUEST_ERROR_DESCRIPTION;
                    break;
                case "UnpackNameCollision":
                    key = LK.SCAN_ERRORS__TEXT__UNPACK_NAME_COLLISION_ERROR_DESCRIPTION;
                    break;
                case "WebInfNotFound":
                    key = LK.SCAN_ERRORS__TEXT__WEB_INF_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "WebSiteDirectoryNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__WEB_SITE_DIRECTORY_NOT_FOUND_ERROR_DESCRIPTION;
                    break;
                case "YaraCompilationError":
                    key = LK.SCAN_ERRORS__TEXT__YARA_COMPILATION_ERROR_DESCRIPTION;
                    break;
                // UnknownError is an ordinary listed code here. Nothing falls back to it, so an
                // unrecognized code never receives this description.
                case "UnknownError":
                    key = LK.SCAN_ERRORS__TEXT__UNKNOWN_ERROR_DESCRIPTION;
                    break;
                // ScanAgentError has a description key but no tooltip case, so
                // GetScanErrorHelpTextLocalization returns the unknown-error tooltip for it.
                case "ScanAgentError":
                    key = LK.SCAN_ERRORS__TEXT__SCAN_AGENT_ERROR_DESCRIPTION;
                    break;
                // Unlisted codes stop here with ArgumentException before the localization is
                // consulted. A caller that can receive codes outside this list must catch the
                // exception or check the code first.
                default:
                    throw new ArgumentException($"Can't find localization for \"{value}\" error");
            }

            // For example, "ProxyError" selects LK.SCAN_ERRORS__TEXT__PROXY_ERROR_DESCRIPTION, and
            // ToMappedString turns it into "SCAN_ERRORS__TEXT__PROXY_ERROR_DESCRIPTION".
            // ILocalization.GetValue then resolves that name. With EmptyLocalization the result is
            // the name itself; what other implementations return is up to them.
            return localization.GetValue(key);
        }

        /// <summary>
        /// Returns the short help text shown as a tooltip for a scan error code. Unlike the
        /// description lookup, it never throws ArgumentException for an unknown code. Any unlisted
        /// value gets SCAN_ERRORS__TOOLTIP__UNKNOWN_ERROR, including null, an empty string, a
        /// differently cased code and ScanAgentError. A code missing from this switch therefore
        /// shows the generic tooltip instead of failing.
        /// </summary>
        public static string GetScanErrorHelpTextLocalization(this ILocalization localization, string value)
        {
            LK key = LK.Unknown;
            switch (value)
            {
                // Most tooltip keys follow SCAN_ERRORS__TOOLTIP__<code in upper snake case>_ERROR,
                // again without a doubled ERROR and with no _DESCRIPTION suffix. So AuthFailed
                // gives AUTH_FAILED_ERROR and ProxyError gives PROXY_ERROR.
                case "AuthFailed":
                    key = LK.SCAN_ERRORS__TOOLTIP__AUTH_FAILED_ERROR;
                    break;
                case "CanNotCreateProjectError":
                    key = LK.SCAN_ERRORS__TOOLTIP__CAN_NOT_CREATE_PROJECT_ERROR;
                    break;
                case "CanNotCreateSolution":
                    key = LK.SCAN_ERRORS__TOOLTIP__CAN_NOT_CREATE_SOLUTION_ERROR;
                    break;
                case "ClassDeclarationCollision":
                    key = LK.SCAN_ERRORS__TOOLTIP__CLASS_DECLARATION_COLLISION_ERROR;
                    break;
                case "ComposerError":
                    key = LK.SCAN_ERRORS__TOOLTIP__COMPOSER_ERROR;
                    break;
                case "ConfigFormatError":
                    key = LK.SCAN_ERRORS__TOOLTIP__CONFIG_FORMAT_ERROR;
                    break;
                case "ConfigurationError":
                    key = LK.SCAN_ERRORS__TOOLTIP__CONFIGURATION_ERROR;
                    break;
                case "ConnectionError":
                    key = LK.SCAN_ERRORS__TOOLTIP__CONNECTION_ERROR;
                    break;
                case "ConnectionFailed":
                    key = LK.SCAN_ERRORS__TOOLTIP__CONNECTION_FAILED_ERROR;
                    break;
                case "ConnectionTimeout":
                    key = LK.SCAN_ERRORS__TOOLTIP__CONNECTION_TIMEOUT_ERROR;
                    break;
                case "ContinuationIncrementalScanInvalid":
                    key = LK.SCAN_ERRORS__TOOLTIP__CONTINUATION_INCREMENTAL_SCAN_INVALID_ERROR;
                    break;
                case "CoreCrushedError":
                    key = LK.SCAN_ERRORS__TOOLTIP__CORE_CRUSHED_ERROR;
                    break;
                case "CoreNotFound":
                    key = LK.SCAN_ERRORS__TOOLTIP__CORE_NOT_FOUND_ERROR;
                    break;
                case "CoreRestartExhausted":
                    key = LK.SCAN_ERRORS__TOOLTIP__CORE_RESTART_EXHAUSTED_ERROR;
                    break;
                case "CustomRulesFormatError":
                    key = LK.SCAN_ERRORS__TOOLTIP__CUSTOM_RULES_FORMAT_ERROR;
                    break;
                case "DownloadLimitExceeded":
                    key = LK.SCAN_ERRORS__TOOLTIP__DOWNLOAD_LIMIT_EXCEEDED_ERROR;
                    break;
                case "EmergencyError":
                    key = LK.SCAN_ERRORS__TOOLTIP__EMERGENCY_ERROR;
                    break;
                case "EncodingError":
                    key = LK.SCAN_ERRORS__TOOLTIP__ENCODING_ERROR;
                    break;
                case "EntryPointScanError":
                    key = LK.SCAN_ERRORS__TOOLTIP__ENTRY_POINT_SCAN_ERROR;
                    break;
                case "ErrorWhileDecompiling":
                    key = LK.SCAN_ERRORS__TOOLTIP__WHILE_DECOMPILING_ERROR;
                    break;
                case "FileNotFoundError":
                    key = LK.SCAN_ERRORS__TOOLTIP__FILE_NOT_FOUND_ERROR;
                    break;
                case "FileNotFoundNetCoreError":
                    key = LK.SCAN_ERRORS__TOOLTIP__FILE_NOT_FOUND_NET_CORE_ERROR;
                    break;
                case "FileNotIncludedInAnyProject":
                    key = LK.SCAN_ERRORS__TOOLTIP__FILE_NOT_INCLUDED_IN_ANY_PROJECT_ERROR;
                    break;
                case "FileOperationError":
                    key = LK.SCAN_ERRORS__TOOLTIP__FILE_OPERATION_ERROR;
                    break;
                case "IncompatibleStartupParameters":
                    key = LK.SCAN_ERRORS__TOOLTIP__INCOMPATIBLE_STARTUP_PARAMETERS_ERROR;
                    break;
                case "IncorrectStartupParameter":
                    key = LK.SCAN_ERRORS__TOOLTIP__INCORRECT_STARTUP_PARAMETER_ERROR;
                    break;
                case "InsufficientMemory":
                    key = LK.SCAN_ERRORS__TOOLTIP__INSUFFICIENT_MEMORY_ERROR;
                    break;
                case "InvalidCache":
                    key = LK.SCAN_ERRORS__TOOLTIP__INVALID_CACHE_ERROR;
                    break;
                case "InvalidResultProtocolVersion":
                    key = LK.SCAN_ERRORS__TOOLTIP__INVALID_RESULT_PROTOCOL_VERSION_ERROR;
                    break;
                case "InvalidTarget":
                    key = LK.SCAN_ERRORS__TOOLTIP__INVALID_TARGET_ERROR;
                    break;
                case "JavaVersionError":
                    key = LK.SCAN_ERRORS__TOOLTIP__JAVA_VERSION_ERROR;
                    break;
                case "JdkNotFound":
                    key = LK.SCAN_ERRORS__TOOLTIP__JDK_NOT_FOUND_ERROR;
                    break;
                case "LanguageLevelError":
                    key = LK.SCAN_ERRORS__TOOLTIP__LANGUAGE_LEVEL_ERROR;
                    break;
                case "MavenError":
                    key = LK.SCAN_ERRORS__TOOLTIP__MAVEN_ERROR;
                    break;
                case "MissingLocation":
                    key = LK.SCAN_ERRORS__TOOLTIP__MISSING_LOCATION_ERROR;
                    break;
                case "ModeOptionsCollision":
                    key = LK.SCAN_ERRORS__TOOLTIP__MODE_OPTIONS_COLLISION_ERROR;
                    break;
                case "MsBuildToolsNotFoundError":
                    key = LK.SCAN_ERRORS__TOOLTIP__MS_BUILD_TOOLS_NOT_FOUND_ERROR;
                    break;
                case "MultipleSolutionsFoundError":
                    key = LK.SCAN_ERRORS__TOOLTIP__MULTIPLE_SOLUTIONS_FOUND_ERROR;
                    break;
                case "NonFileSystemReferenceError":
                    key = LK.SCAN_ERRORS__TOOLTIP__NON_FILE_SYSTEM_REFERENCE_ERROR;
                    break;
                case "NoResourceToScanInAppDir":
                    key = LK.SCAN_ERRORS__TOOLTIP__NO_RESOURCE_TO_SCAN_IN_APP_DIR_ERROR;
                    break;
                case "NotFoundDependency":
                    key = LK.SCAN_ERRORS__TOOLTIP__NOT_FOUND_DEPENDENCY_ERROR;
                    break;
                case "NotFoundPackage":
                    key = LK.SCAN_ERRORS__TOOLTIP__NOT_FOUND_PACKAGE_ERROR;
                    break;
                case "NotFoundUserPackageWithSpecifiedPrefix":
                    key = LK.SCAN_ERRORS__TOOLTIP__NOT_FOUND_USER_PACKAGE_WITH_SPECIFIED_PREFIX_ERROR;
                    break;
                case "NpmExecutionError":
                    key = LK.SCAN_ERRORS__TOOLTIP__NPM_EXECUTION_ERROR;
                    break;
                case "NugetExecutionError":
                    key = LK.SCAN_ERRORS__TOOLTIP__NUGET_EXECUTION_ERROR;
                    break;
                case "ParseParametersError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PARSE_PARAMETERS_ERROR;
                    break;
                case "PatternError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PATTERN_ERROR;
                    break;
                case "PrecheckBeforePreprocessing":
                    key = LK.SCAN_ERRORS__TOOLTIP__PRECHECK_BEFORE_PREPROCESSING_ERROR;
                    break;
                case "PreprocessingTimeoutError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PREPROCESSING_TIMEOUT_ERROR;
                    break;
                case "ProjectFileNotFoundError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PROJECT_FILE_NOT_FOUND_ERROR;
                    break;
                case "ProjectLoadingError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PROJECT_LOADING_ERROR;
                    break;
                case "ProxyError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PROXY_ERROR;
                    break;
                case "PythonError":
                    key = LK.SCAN_ERRORS__TOOLTIP__PYTHON_ERROR;
                    break;
                case "RedirectFailed":
                    key = LK.SCAN_ERRORS__TOOLTIP__REDIRECT_FAILED_ERROR;
                    break;
                case "RedirectFiltered":
                    key = LK.SCAN_ERRORS__TOOLTIP__REDIRECT_FILTERED_ERROR;
                    break;
                case "RedirectLimitExceeded":
                    key = LK.SCAN_ERRORS__TOOLTIP__REDIRECT_LIMIT_EXCEEDED_ERROR;
                    break;
                case "RequestFilteredNone":
                    key = LK.SCAN_ERRORS__TOOLTIP__REQUEST_FILTERED_NONE_ERROR;
                    break;
                // ScanTimeout and ScanTimeoutError share SCAN_TIMEOUT_ERROR, matching how the
                // description lookup pairs them.
                case "ScanTimeout":
                    key = LK.SCAN_ERRORS__TOOLTIP__SCAN_TIMEOUT_ERROR;
                    break;
                case "ScanTimeoutError":
                    key = LK.SCAN_ERRORS__TOOLTIP__SCAN_TIMEOUT_ERROR;
                    break;
                case "SolutionFileNotFoundError":
                    key = LK.SCAN_ERRORS__TOOLTIP__SOLUTION_FILE_NOT_FOUND_ERROR;
                    break;
                case "SolutionLoadingError":
                    key = LK.SCAN_ERRORS__TOOLTIP__SOLUTION_LOADING_ERROR;
                    break;
                case "SourceDirectoryNotFound":
                    key = LK.SCAN_ERRORS__TOOLTIP__SOURCE_DIRECTORY_NOT_FOUND_ERROR;
                    break;
                case "SyntaxError":
                    key = LK.SCAN_ERRORS__TOOLTIP__SYNTAX_ERROR;
                    break;
                case "UnknownRequestError":
                    key = LK.SCAN_ERRORS__TOOLTIP__UNKNOWN_REQUEST_ERROR;
                    break;
                case "UnpackNameCollision":
                    key = LK.SCAN_ERRORS__TOOLTIP__UNPACK_NAME_COLLISION_ERROR;
                    break;
                case "WebInfNotFound":
                    key = LK.SCAN_ERRORS__TOOLTIP__WEB_INF_NOT_FOUND_ERROR;
                    break;
                case "WebSiteDirectoryNotFoundError":
                    key = LK.SCAN_ERRORS__TOOLTIP__WEB_SITE_DIRECTORY_NOT_FOUND_ERROR;
                    break;
                case "YaraCompilationError":
                    key = LK.SCAN_ERRORS__TOOLTIP__YARA_COMPILATION_ERROR;
                    break;
                // The explicit UnknownError case and the default branch pick the same key, so
                // "UnknownError" gets the same text whichever branch it would take.
                case "UnknownError":
                    key = LK.SCAN_ERRORS__TOOLTIP__UNKNOWN_ERROR;
                    break;
                // This is the fallback for every unlisted value, ScanAgentError among them. A code
                // added to the description switch but not here still yields text, just the generic
                // unknown-error tooltip.
                default:
                    key = LK.SCAN_ERRORS__TOOLTIP__UNKNOWN_ERROR;
                    break;
            }
            // Every path reaches this call, so unlike the message lookup, the localization is
            // always consulted. A null localization therefore fails here with
            // NullReferenceException for any code.
            return localization.GetValue(key);
        }

        /// <summary>
        /// Returns an extra message for a scan error code, or an empty string when the code is
        /// known but has no message. Seven codes map to message keys. The other listed codes return
        /// string.Empty at once without reading the localization, and anything unlisted, null
        /// included, throws ArgumentException. The accepted codes are the same as in the
        /// description lookup, so both methods agree on which codes are valid.
        /// </summary>
        public static string GetScanErrorMessageLocalization(this ILocalization localization, string value)
        {
            LK key = LK.Unknown;
            switch (value)
            {
                // Message keys follow SCAN_ERRORS__TEXT__<code>_ERROR_MESSAGE. They share the TEXT
                // section with descriptions but end in _MESSAGE, so CustomRulesFormatError gives
                // CUSTOM_RULES_FORMAT_ERROR_MESSAGE next to its
                // CUSTOM_RULES_FORMAT_ERROR_DESCRIPTION.
                case "CustomRulesFormatError":
                    key = LK.SCAN_ERRORS__TEXT__CUSTOM_RULES_FORMAT_ERROR_MESSAGE;
                    break;
                case "FileNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__FILE_NOT_FOUND_ERROR_MESSAGE;
                    break;
                case "InvalidCache":
                    key = LK.SCAN_ERRORS__TEXT__INVALID_CACHE_ERROR_MESSAGE;
                    break;
                case "MsBuildToolsNotFoundError":
                    key = LK.SCAN_ERRORS__TEXT__MS_BUILD_TOOLS_NOT_FOUND_ERROR_MESSAGE;
                    break;
                case "NoResourceToScanInAppDir":
                    key = LK.SCAN_ERRORS__TEXT__NO_RESOURCE_TO_SCAN_IN_APP_DIR_ERROR_MESSAGE;
                    break;
                case "NotFoundUserPackageWithSpecifiedPrefix":
                    key = LK.SCAN_ERRORS__TEXT__NOT_FOUND_USER_PACKAGE_WITH_SPECIFIED_PREFIX_ERROR_MESSAGE;
                    break;
                // The order of case labels does not matter, because string labels match by value,
                // not by position.
                case "CoreCrushedError":
                    key = LK.SCAN_ERRORS__TEXT__CORE_CRUSHED_ERROR_MESSAGE;
                    break;

                // These codes are recognized but carry no message, and listing them here instead
                // of leaving them to default is what keeps them from throwing. To give one of them
                // a message, move its label into a keyed case of its own, since a C# switch allows
                // each label only once.
                case "AuthFailed":
                case "CanNotCreateProjectError":
                case "CanNotCreateSolution":
                case "ClassDeclarationCollision":
                case "ComposerError":
                case "ConfigFormatError":
                case "ConfigurationError":
                case "ConnectionError":
                case "ConnectionFailed":
                case "ConnectionTimeout":
                case "ContinuationIncrementalScanInvalid":
                case "CoreNotFound":
                case "CoreRestartExhausted":
                case "DownloadLimitExceeded":
                case "EmergencyError":
                case "EncodingError":
                case "EntryPointScanError":
                case "ErrorWhileDecompiling":
                case "FileNotFoundNetCoreError":
                case "FileNotIncludedInAnyProject":
                case "FileOperationError":
                case "IncompatibleStartupParameters":
                case "IncorrectStartupParameter":
                case "InsufficientMemory":
                case "InvalidResultProtocolVersion":
                case "InvalidTarget":
                case "JavaVersionError":
                case "JdkNotFound":
                case "LanguageLevelError":
                case "MavenError":
                case "MissingLocation":
                case "ModeOptionsCollision":
                case "MultipleSolutionsFoundError":
                case "NonFileSystemReferenceError":
                case "NotFoundDependency":
                case "NotFoundPackage":
                case "NpmExecutionError":
                case "NugetExecutionError":
                case "ParseParametersError":
                case "PatternError":
                case "PrecheckBeforePreprocessing":
                case "PreprocessingTimeoutError":
                case "ProjectFileNotFoundError":
                case "ProjectLoadingError":
                case "ProxyError":
                case "PythonError":
                case "RedirectFailed":
                case "RedirectFiltered":
                case "RedirectLimitExceeded":
                case "RequestFilteredNone":
                case "ScanTimeout":
                case "ScanTimeoutError":
                case "SolutionFileNotFoundError":
                case "SolutionLoadingError":
                case "SourceDirectoryNotFound":
                case "SyntaxError":
                case "UnknownRequestError":
                case "UnpackNameCollision":
                case "WebInfNotFound":
                case "WebSiteDirectoryNotFoundError":
                case "YaraCompilationError":
                case "UnknownError":
                case "ScanAgentError":
                    // Empty text is returned directly, so the localization is not used at all for
                    // these codes. For example, "ProxyError" yields an empty string even when the
                    // localization is null.
                    return string.Empty;

                // A code added to the description switch but missing from both groups above throws
                // here, even though its description resolves.
                default:
                    throw new ArgumentException($"Can't find localization for \"{value}\" error");
            }

            // Only the seven keyed codes reach this call. For example, "InvalidCache" reads
            // SCAN_ERRORS__TEXT__INVALID_CACHE_ERROR_MESSAGE through the LK overload.
            return localization.GetValue(key);
        }
    }
}
