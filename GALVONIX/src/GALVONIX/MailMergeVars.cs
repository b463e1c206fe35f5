/*
 * Defines exactly two mail-merge variable names: SessionCode and TimeRemaining.
 */
namespace GALVONIX
{
    public enum MailMergeVars
    {
        SessionCode,
        TimeRemaining
    }
}
