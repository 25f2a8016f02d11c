/*
 * The result codes of the account, void and friend servers; LocalizationManager shows code n as
 * LOC_ERROR_CODE_n.
 */
public class SwErrorCode
{
	public const int SUCCESS = 0;
	public const int GLOBAL_ACCOUNT_NOT_VERIFIED = 1;
	public const int LOGIN_VERSION_MISMATCH = 101;
	public const int LOGIN_PASSWORD_INCORRECT = 102;
	public const int ACCOUNT_EMAIL_EXIST = 103;
	public const int ACCOUNT_EMAIL_INVALID = 104;
	public const int ACCOUNT_NAME_EXIST = 105;
	public const int ACCOUNT_NAME_INVALID = 106;
	public const int ACCOUNT_PASSWORD_INVALID = 107;
	public const int RENAME_NAME_EXIST = 108;
	public const int RENAME_NAME_INVALID = 109;
	public const int VOID_UNKNOWN_ERROR = 301;
}
