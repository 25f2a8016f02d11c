/// <summary>
/// Languages numbered by position, with DEFAULT at 0 ahead of ENGLISH at 1.
/// </summary>
public enum EUserLanguage
{
	DEFAULT,
	ENGLISH,
	CHINESE_SIMPLIFIED,
	FRENCH,
	GERMAN,
	SPANISH,
	CHINESE_TRADITIONAL,
	KOREAN,
	JAPANESE,
	RUSSIAN,
	EUserLanguage_Count,
	LANGUAGE_DEFAULT = DEFAULT
}
