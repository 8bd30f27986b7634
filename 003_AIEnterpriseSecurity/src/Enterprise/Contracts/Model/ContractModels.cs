namespace AI.Enterprise.Contracts.Model
{
    /// <summary>
    /// The result of a sign-in, as the authorization client returns it.
    /// </summary>
    public class AuthResultModel
    {
    }

    /// <summary>
    /// A project in short form.
    /// </summary>
    public class ProjectLight
    {
    }

    /// <summary>
    /// The figures of one scan of a project.
    /// </summary>
    public class ScanStatistic
    {
    }
}
