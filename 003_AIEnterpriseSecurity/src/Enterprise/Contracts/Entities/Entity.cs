namespace AI.Enterprise.Contracts.Entities
{
    /// <summary>
    /// Base of the stored entities; each declares its own Id.
    /// </summary>
    public abstract class Entity
    {
    }

    public interface IHasNameEntity
    {
        string Name { get; set; }
    }
}
