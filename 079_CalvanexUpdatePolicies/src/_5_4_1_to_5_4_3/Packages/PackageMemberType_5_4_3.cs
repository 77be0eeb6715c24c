namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    /// <summary>
    /// Представляет тип члена пакета.
    /// </summary>
    public enum PackageMemberType_5_4_3
    {
        Directory = 1,
        File = 2
    }
}
