namespace Messages.DataContracts.Validation
{
    public enum ProjectNameValidationResult
    {
        Correct,
        ProjectNameEmpty,
        InvalidFormat,
        ProjectNameTooLong
    }

    public static class ProjectValidator
    {
        private const int MaxNameLength = 255;

        /// <summary>
        /// A name must not be empty, must have no leading or trailing spaces and may hold up to 255
        /// characters.
        /// </summary>
        public static ProjectNameValidationResult ValidateName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return ProjectNameValidationResult.ProjectNameEmpty;
            if (name.Trim() != name)
                return ProjectNameValidationResult.InvalidFormat;
            if (name.Length > MaxNameLength)
                return ProjectNameValidationResult.ProjectNameTooLong;
            return ProjectNameValidationResult.Correct;
        }
    }
}
