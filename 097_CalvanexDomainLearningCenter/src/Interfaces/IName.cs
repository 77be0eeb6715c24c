namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// A person's name in three parts (the LDAP converter fills it from the directory's full name).
    /// </summary>
    public interface IName
    {
        string Surname { get; set; }

        string Name { get; set; }

        string GivenName { get; set; }
    }
}
