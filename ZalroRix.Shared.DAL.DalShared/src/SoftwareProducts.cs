namespace ZalroRix.Shared.DAL.DalShared
{
    /// <summary>
    /// Product codes of the licence server (UserContext.ProductId) that ProductCodes maps online shop names by.
    /// PRO is code 11 (the Pro edition, as the welcome dialog checks it); the codes of BASIC and PRO_3PC are in no
    /// file of this tree: they stand at values no product code takes, so no product counts as one of them.
    /// </summary>
    public enum SoftwareProducts : long
    {
        PRO = 11,
        BASIC = -101,
        PRO_3PC = -102
    }
}
