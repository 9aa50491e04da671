namespace XHelper.Avaloq
{
    /// <summary>
    /// Status codes for a login that waits for a further challenge answer; outside the HTTP and
    /// resultType ranges the other statuses use.
    /// </summary>
    public enum Avaloq_Result_Code_Int
    {
        ATokenChallenge = 1001,
        AMatrixChallenge = 1002
    }
}
