/*
 * Interface languages stored in one byte, with Unknow as zero, the default value.
 */
namespace DuplicateFileDeleter.Helper
{
  public enum LanguageType : byte
	{
		Unknow,
		Arab,
		German,
		English,
		Spanish,
		French,	
		Japanese,
		Korean,	
		Portuguese,	
		Russian,	
		Chinese_Implified,	
		Chinese_Traditional,
		Italiano,
		Dutch,
		Swedish,
		Turkish,
		Czech,
	}
}
