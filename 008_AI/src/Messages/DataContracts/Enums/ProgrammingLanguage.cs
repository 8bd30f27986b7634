/*
 * Lists the languages a project can be scanned as, with helpers that sort them into groups.
 */
namespace Messages.DataContracts.Enums
{
    public enum ProgrammingLanguage
    {
        All,
        CSHarp,
        VBNET,
        Asp,
        Java,
        PHP,
        Python,
        Ruby,
        CApp,
        CPP,
        TSQL,
        Plpgsql,
        NodeJs,
        BASH,
        GoLang,
        Dart
    }

    public static class ProgrammingLanguageExtensions
    {
        /// <summary>
        /// TSQL and Plpgsql are the SQL languages; CSHarp, VBNET and Asp count as .NET. All and
        /// every other value give false for both checks.
        /// </summary>
        public static bool IsSqlLanguage(this ProgrammingLanguage language) =>
            language == ProgrammingLanguage.TSQL || language == ProgrammingLanguage.Plpgsql;

        public static bool IsDotNetLanguage(this ProgrammingLanguage language) =>
            language == ProgrammingLanguage.CSHarp || language == ProgrammingLanguage.VBNET || language == ProgrammingLanguage.Asp;
    }
}
