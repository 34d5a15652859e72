namespace NoahDownLoader
{
    /// <summary>
    /// Texts of the exceptions the program throws.
    /// </summary>
    public static class ExceptionMessages
    {
        public const string ACCOUNT_LOOKUP_FAILURE = "The account of the SID could not be looked up.";
    }
}
