namespace ValsaLin.OutlookAddin
{
    /// <summary>
    /// The ribbon's strings, whose resource file was left out: each string's value is its own name.
    /// </summary>
    internal static class Resources
    {
        internal static string MessageBoxExecutionErrorMessage => nameof(MessageBoxExecutionErrorMessage);
        internal static string ExecutionMessageBoxTitle => nameof(ExecutionMessageBoxTitle);
        internal static string MessageBoxInitializationErrorMessage => nameof(MessageBoxInitializationErrorMessage);
        internal static string MessageBoxGeneralErrorMessage => nameof(MessageBoxGeneralErrorMessage);
        internal static string MessageBoxConfigurationErrorMessage => nameof(MessageBoxConfigurationErrorMessage);
        internal static string PR_SMTP_ADDRESS => nameof(PR_SMTP_ADDRESS);
        internal static string LogginIn => nameof(LogginIn);
        internal static string LoginSuccessfull => nameof(LoginSuccessfull);
        internal static string FailedToLogin => nameof(FailedToLogin);
        internal static string LockedActDatabaseError => nameof(LockedActDatabaseError);
        internal static string UnNamedRibbonButton => nameof(UnNamedRibbonButton);
        internal static string NoContactFound => nameof(NoContactFound);
        internal static string AlbertReportsSocketException => nameof(AlbertReportsSocketException);
        internal static string ActBehaving => nameof(ActBehaving);
        internal static string ActLocalhgtwkz => nameof(ActLocalhgtwkz);
        internal static string DllActActive6pe => nameof(DllActActive6pe);
    }
}
