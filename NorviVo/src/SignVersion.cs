namespace NorviVo
{
    /// <summary>
    /// EBICS signature versions of the electronic signature (EU).
    /// </summary>
    internal enum SignVersion
    {
        A005,
        A006
    }
}
