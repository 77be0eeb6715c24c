namespace Calvanex.Exceptions
{
    /// <summary>
    /// The codes a CalvanexHttpException shows on the error page.
    /// </summary>
    public enum ReturnCodes
    {
        CommonError = 500,
    }
}
